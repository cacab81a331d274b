/*
 * Chains three trigger areas so that only the area for the current objective is active. When its
 * areaReached is seen, it is switched off and the next one is switched on. obj steps from 0 to 3
 * alongside and selects the panel text from objsDescription. obj 3 is past the last entry, so
 * AssignText sets levelClear. Each step plays a click, opens the panel and closes it four seconds
 * later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level16Objectives : MonoBehaviour
{
    public Text objDisplay;
    public Animator anim;
    private int obj;
    private SoundManager m;
    /// <summary>
    /// True so the first description appears on the first frame.
    /// </summary>
    public bool changed = true;
    public bool objective1;
    public bool objective2;
    public bool objective3;
    public AreaReachedScript area1, area2, area3;
    public string[] objsDescription = { "Find WarHeads", "WarHeads are missing. Access Server room to find its location", "WarHeads on its way to another location. Escape the Place" };
    public Text objText;
    // Use this for initialization
    void Start()
    {
        m = FindObjectOfType(typeof(SoundManager)) as SoundManager;
        obj = 0;
        Disable();
        // Only area1 starts active; the others are revealed in order.
        area1.gameObject.SetActive(true);
        area2.gameObject.SetActive(false);
        area3.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (!objective1)
        {
            if (area1.areaReached)
            {
                objective1 = true;
                obj = 1;
                // Turning area1 off and area2 on leaves exactly one target active.
                area1.gameObject.SetActive(false);
                area2.gameObject.SetActive(true);
                changed = true;
            }
        }
        else if (!objective2)
        {
            if (area2.areaReached)
            {
                objective2 = true;
                obj = 2;
                area2.gameObject.SetActive(false);
                area3.gameObject.SetActive(true);
                changed = true;
            }
        }
        else if (!objective3)
        {
            // The last stage hides area3 and sets obj 3, which ends the level through AssignText.
            if (area3.areaReached)
            {
                objective3 = true;
                obj = 3;
                area3.gameObject.SetActive(false);
                changed = true;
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
        // obj 3 is clamped to index 2, the escape description.
        objText.text = objsDescription[Mathf.Min(obj, objsDescription.Length - 1)];
        objText.gameObject.SetActive(true);
        Invoke("hideText", 2);
    }

    void hideText()
    {
        objText.gameObject.SetActive(false);
    }

}
