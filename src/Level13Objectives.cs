/*
 * Drives a single objective. Once area reports areaReached, obj moves to 1, which is past the only
 * description, so AssignText sets levelClear on InGameCanvasMenuManager. The panel shows the
 * description on the first frame and closes four seconds after each change.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level13Objectives : MonoBehaviour
{
    public Text objDisplay;
    public Animator anim;
    private int obj;
    private SoundManager m;
    /// <summary>
    /// True so the first Update shows the description.
    /// </summary>
    public bool changed = true;
    public bool objective1;
    public AreaReachedScript area;
    public string[] objsDescription = { "Infiltrate the Nuclear Reactor Zone" };
    public Text objText;
    // Use this for initialization
    void Start()
    {
        m = FindObjectOfType(typeof(SoundManager)) as SoundManager;
        obj = 0;
        Disable();
    }

    // Update is called once per frame
    void Update()
    {
        if (!objective1)
        {
            // Checked every frame until reached; objective1 then latches so this block runs only
            // once.
            if (area.areaReached)
            {
                objective1 = true;
                obj = 1;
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
        // With one description, Min always selects index 0.
        objText.text = objsDescription[Mathf.Min(obj, objsDescription.Length - 1)];
        objText.gameObject.SetActive(true);
        Invoke("hideText", 2);
    }

    void hideText()
    {
        objText.gameObject.SetActive(false);
    }
}
