/*
 * Counts three bomb sites. Each BombPlanting is checked every frame, and the first time its
 * bombplanted flag is seen, remainingBombs drops by one and the panel refreshes. The panel text is
 * built from the count. When the count reaches zero, AssignText sets levelClear on
 * InGameCanvasMenuManager instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level14Objectives : MonoBehaviour
{
    public Text objDisplay;
    public Animator anim;
    private int obj;
    public BombPlanting b1, b2, b3;
    public bool objective1, objective2, objective3, changed = true;

    /// <summary>
    /// Reset to 3 in Start, overriding any Inspector value.
    /// </summary>
    public int remainingBombs = 3;
    private SoundManager m;
    public Text objText;

    // Use this for initialization
    void Start()
    {
        m = FindObjectOfType(typeof(SoundManager)) as SoundManager;
        remainingBombs = 3;
        obj = 0;
        Disable();
    }

    // Update is called once per frame
    void Update()
    {
        // The three checks are independent ifs, so several bombs found in the same frame are all
        // counted and produce a single panel refresh.
        if (!objective1)
        {
            if (b1.bombplanted)
            {
                changed = true;
                remainingBombs -= 1;
                // Latching the flag keeps one bomb from being counted twice.
                objective1 = true;
            }
        }
        if (!objective2)
        {
            if (b2.bombplanted)
            {
                changed = true;
                remainingBombs -= 1;
                objective2 = true;
            }
        }
        if (!objective3)
        {
            if (b3.bombplanted)
            {
                changed = true;
                remainingBombs -= 1;
                objective3 = true;
            }
        }
        if (changed)
        {
            changed = false;
            anim.SetBool("open/close", true);
            AssignText();
            CancelInvoke("Disable");
            Invoke("Disable", 4);
        }
    }

    public void Disable()
    {
        anim.SetBool("open/close", false);
    }
    void AssignText()
    {
        m.buttonClick();
        if (remainingBombs > 0)
        {
            if (remainingBombs == 3)
            {
                objDisplay.text = "Plant 3 Bombs at Each Reactor";
            }
            else
            {
                // For example, 2 gives "Plant Remaining 2 Bombs" and 1 gives "Plant Remaining 1
                // Bomb".
                objDisplay.text = "Plant Remaining " + remainingBombs + " Bomb" + ((remainingBombs > 1) ? "s" : string.Empty);
            }
        }
        else
        {
            InGameCanvasMenuManager manager = (InGameCanvasMenuManager)FindObjectOfType(typeof(InGameCanvasMenuManager));
            manager.levelClear = true;
        }
    }

    public void getText()
    {
        m.buttonClick();
        // Repeats whatever the panel last showed rather than a fixed description.
        objText.text = objDisplay.text;
        objText.gameObject.SetActive(true);
        Invoke("hideText", 2);
    }

    void hideText()
    {
        objText.gameObject.SetActive(false);
    }
}
