/*
 * Handles two objectives. Clearing every Enemy-tagged object unlocks two doors and activates area;
 * reaching that area completes the second objective. obj indexes objsDescription for the animated
 * panel, and obj 2 (past the last entry) makes AssignText set levelClear. changed starts false, so
 * the panel first opens when the enemies are cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level1Objectives : MonoBehaviour
{
    public Text objDisplay;
    public Animator anim;
    private int obj;
    public bool changed;
    public bool objective1;
    public bool objective2;
    public AreaReachedScript area;
    public string[] objsDescription = { "Eliminate all enemies", "Find the path to underground tunnels" };
    public NormalDoorOpen[] doors;
    public Text objText;
    private SoundManager m;

    // Use this for initialization
    void Start()
    {
        m = FindObjectOfType(typeof(SoundManager)) as SoundManager;
        obj = 0;
        // Hides any objective popup left active in the scene, so it appears only through getText.
        if (objText.gameObject.activeSelf)
        {
            objText.gameObject.SetActive(false);
        }
        Disable();
        // Needs at least two door entries; they stay disabled until the first objective completes.
        if (doors != null)
        {
            doors[0].enabled = false;
            doors[1].enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!objective1)
        {
            if (GameObject.FindGameObjectWithTag("Enemy") == null)
            {
                objective1 = true;
                area.gameObject.SetActive(true);
                obj = 1;
                doors[0].enabled = true;
                doors[1].enabled = true;
                changed = true;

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
            // Restarts the four-second close timer so a second change keeps the panel open for the
            // full time.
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
        // Clamped so obj 2 shows the tunnel description.
        objText.text = objsDescription[Mathf.Min(obj, objsDescription.Length - 1)];
        objText.gameObject.SetActive(true);
        Invoke("hideText", 2);
    }

    void hideText()
    {
        objText.gameObject.SetActive(false);
    }
}
