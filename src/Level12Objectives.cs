/*
 * Checks two objectives in order, enemies cleared and then an area reached, and shows progress on
 * an animated panel using objsDescription[obj]. Each advance plays a click, opens the panel,
 * updates the text and schedules Disable after four seconds. When obj passes the last entry,
 * AssignText sets levelClear.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level12Objectives : MonoBehaviour
{
    public Text objDisplay;
    public Animator anim;
    private int obj;
    private SoundManager m;
    /// <summary>
    /// True so the first frame shows objective 0.
    /// </summary>
    public bool changed = true;
    public bool Objective1;
    public bool Objective2;
    public AreaReachedScript area;
    public string[] objsDescription = { "Eliminate All Enemies", "Find the Server Room" };
    public Text objText;
    // Use this for initialization
    void Start()
    {
        // Hidden until the enemies are cleared.
        area.gameObject.SetActive(false);
        m = FindObjectOfType(typeof(SoundManager)) as SoundManager;
        obj = 0;
        Disable();
    }

    // Update is called once per frame
    void Update()
    {
        if (!Objective1)
        {
            if (GameObject.FindWithTag("Enemy") == null)
            {
                Objective1 = true;
                obj = 1;
                area.gameObject.SetActive(true);
                changed = true;
            }
        }
        else if (!Objective2)
        {
            // If the area has been switched off while the second objective is pending, it is
            // turned back on first. areaReached is only checked on a later frame, while the area
            // is active.
            if (!area.gameObject.activeSelf)
            {
                area.gameObject.SetActive(true);
            }
            else
            {
                if (area.areaReached)
                {
                    Objective2 = true;
                    obj = 2;
                    changed = true;
                }
            }
        }
        if (changed)
        {
            changed = false;
            anim.SetBool("open/close", true);
            AssignText();
            // Restarts the four-second close timer.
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
        // obj 2 equals the array length here, so the level is cleared.
        if (obj < objsDescription.Length)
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
        // Clamped so obj 2 shows the last description.
        objText.text = objsDescription[Mathf.Min(obj, objsDescription.Length - 1)];
        objText.gameObject.SetActive(true);
        Invoke("hideText", 2);
    }

    void hideText()
    {
        objText.gameObject.SetActive(false);
    }

}
