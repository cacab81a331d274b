/*
 * Runs a timed bombing stage followed by an escape. A 90-second countdown is shown in timer and
 * five BombPlanting sites are checked every frame. If time runs out with bombs left, the game is
 * flagged over through the static InGameCanvasMenuManager.gameOver. Once all five are planted, the
 * exit area is shown and the timer's parent is hidden. Reaching the area sets obj 2, past both
 * descriptions, so AssignText sets levelClear.
 */
using UnityEngine;
using UnityEngine.UI;
public class Level18Objectives : MonoBehaviour
{
    public Text objDisplay;
    public Animator anim;
    private int obj;
    public bool changed;
    public bool objective1;
    public bool objective2;
    public bool objective3;
    public bool objective4;
    public bool objective5;
    public int remainingBombs = 5;
    public BombPlanting b1, b2, b3, b4, b5;
    public GameObject[] theBombs;
    private SoundManager m;

    /// <summary>
    /// Counts down by Time.deltaTime each frame with no lower bound.
    /// </summary>
    private float timeLeft = 90.0f;

    public AreaReachedScript area;
    public string[] objsDescription = { "Plant the bombs in 90 seconds", "Find a way out" };
    public Text objText;
    public Text timer;
    // Use this for initialization
    void Start()
    {
        m = FindObjectOfType(typeof(SoundManager)) as SoundManager;
        obj = 0;
        remainingBombs = 5;
        timer.text = string.Empty;
        // When the timer object is already active, Start returns here, so the SetActive and
        // Disable calls below are skipped on that path.
        if (timer.gameObject.activeSelf)
        {
            return;
        }
        timer.gameObject.SetActive(true);
        Disable();
    }

    // Update is called once per frame
    void Update()
    {
        timeLeft -= Time.deltaTime;
        // Rounded for display: 42.6 seconds shows "43", and after expiry the value continues into
        // negative numbers.
        timer.text = string.Empty + Mathf.Round(timeLeft);
        // Set again on every frame after expiry while bombs remain; once all five are planted, the
        // condition no longer holds.
        if (timeLeft < 0 && remainingBombs != 0)
        {
            InGameCanvasMenuManager.gameOver = true;
        }
        if (!objective1)
        {
            if (b1.bombplanted)
            {
                objective1 = true;
                changed = true;
                remainingBombs -= 1;
            }
        }
        if (!objective2)
        {
            if (b2.bombplanted)
            {
                objective2 = true;
                changed = true;
                remainingBombs -= 1;
            }
        }
        if (!objective3)
        {
            if (b3.bombplanted)
            {
                objective3 = true;
                changed = true;
                remainingBombs -= 1;
            }
        }
        if (!objective4)
        {
            if (b4.bombplanted)
            {
                objective4 = true;
                changed = true;
                remainingBombs -= 1;
            }
        }
        if (!objective5)
        {
            if (b5.bombplanted)
            {
                objective5 = true;
                changed = true;
                remainingBombs -= 1;
                // Only the fifth site moves obj to 1, the "Find a way out" entry used once no
                // bombs remain.
                obj = 1;
            }
        }
        // Runs on every frame after the last bomb; the obj != 2 test limits completion to a single
        // change.
        if (remainingBombs == 0)
        {
            area.gameObject.SetActive(true);
            timer.gameObject.transform.parent.gameObject.SetActive(false);
            if (area.areaReached && obj != 2)
            {
                changed = true;
                obj = 2;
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
        // Any planted bomb switches the panel to the computed message: 3 left gives "Plant the
        // remaining 3 Bombs".
        if (remainingBombs > 0 && (objective1 || objective2 || objective3 || objective4 || objective5))
        {
            objDisplay.text = "Plant the remaining " + remainingBombs + " Bomb" + ((remainingBombs > 1) ? "s" : string.Empty);
        }
        else if (obj < objsDescription.Length)
        {
            objDisplay.text = objsDescription[obj];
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
        if (!(objective1 || objective2 || objective3 || objective4 || objective5))
        {
            // Before any planting, this shows objective 0, "Plant the bombs in 90 seconds".
            objText.text = objsDescription[obj];
        }
        else
        {
            objText.text = objDisplay.text;
        }

        objText.gameObject.SetActive(true);
        Invoke("hideText", 2);
    }

    void hideText()
    {
        objText.gameObject.SetActive(false);
    }
}
