/*
 * Tracks two objectives. Once no Enemy-tagged object remains, the objective door's Animator is
 * turned on and area is activated; reaching that area completes the second objective. obj chooses
 * the panel text, and obj 2 (past the last entry) sets levelClear on InGameCanvasMenuManager. Each
 * change plays a click, opens the panel and closes it four seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level2Objectives : MonoBehaviour
{
    public Text objDisplay;
    public Animator anim;
    private int obj;
    public bool changed;
    public bool objective1;
    public bool objective2;
    public AreaReachedScript area;
    private SoundManager m;
    public GameObject objectiveDoor;
    public string[] objsDescription = { "Eliminate All Enemies", "Find path to the hospital" };
    public Text objText;
    // Use this for initialization
    void Start()
    {
        m = FindObjectOfType(typeof(SoundManager)) as SoundManager;
        obj = 0;
        // Starts the popup hidden; getText shows it for two seconds at a time.
        if (objText.gameObject.activeSelf)
        {
            objText.gameObject.SetActive(false);
        }
        // Disabling the door's Animator holds it still until the enemies are cleared;
        // objectiveDoor needs an Animator component.
        objectiveDoor.gameObject.GetComponent<Animator>().enabled = false;
        Disable();
    }

    // Update is called once per frame
    void Update()
    {
        if (!objective1)
        {
            if (GameObject.FindWithTag("Enemy") == null)
            {
                objective1 = true;
                obj = 1;
                area.gameObject.SetActive(true);
                changed = true;
                objectiveDoor.gameObject.GetComponent<Animator>().enabled = true;
            }
        }
        else if (!objective2)
        {
            // Checked only after the first objective, because of the else-if.
            if (area.areaReached)
            {
                objective2 = true;
                obj = 2;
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
        // Clamped so obj 2 shows the hospital description.
        objText.text = objsDescription[Mathf.Min(obj, objsDescription.Length - 1)];
        objText.gameObject.SetActive(true);
        Invoke("hideText", 2);
    }

    void hideText()
    {
        objText.gameObject.SetActive(false);
    }

}
