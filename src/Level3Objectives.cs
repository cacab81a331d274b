/*
 * Sequences clearing the hospital and gathering intel. When no Enemy-tagged object remains, the
 * GatherIntel singleton's BoxCollider and intel object are enabled. Once its isIntelGathered is
 * true, area is activated, and reaching it completes the level. obj 2 is past the last
 * description, so AssignText sets levelClear. changed starts false, so the panel first opens when
 * the enemies are cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level3Objectives : MonoBehaviour
{
    public Text objDisplay;
    public Animator anim;
    private int obj;
    public bool changed;
    public bool objective1;
    public bool objective2;
    public AreaReachedScript area;
    private SoundManager m;
    public string[] objsDescription = { "Clear the Hospital", "Search for intel" };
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
            if (GameObject.FindGameObjectWithTag("Enemy") == null)
            { 
                obj = 1;
                objective1 = true;
                changed = true;
                // Needs GatherIntel.instance to exist and carry a BoxCollider.
                GatherIntel.instance.GetComponent<BoxCollider>().enabled = true;
                GatherIntel.instance.intel.gameObject.SetActive(true);
            }
        }
        else if (!objective2)
        {
            if (GatherIntel.instance.isIntelGathered)
            {
                // Set active on every frame after the intel is gathered; the second objective
                // needs both the intel and the area.
                area.gameObject.SetActive(true);
                if (area.areaReached)
                {
                    objective2 = true;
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
        // Clamped so obj 2 shows the intel description.
        objText.text = objsDescription[Mathf.Min(obj, objsDescription.Length - 1)];
        objText.gameObject.SetActive(true);
        Invoke("hideText", 2);
    }

    void hideText()
    {
        objText.gameObject.SetActive(false);
    }
}
