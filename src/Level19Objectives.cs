/*
 * Runs a four-stage sequence in order. The BombPlanting found at Start must report a planted bomb,
 * the tank's SeekSteer component must be disabled, every Enemy-tagged object must be gone, and
 * then destReach must be reached. obj advances from 0 to 4 with the stages and chooses the panel
 * text; obj 4 is past the last description and sets levelClear. Separately, a disabled GateScript
 * sets the static InGameCanvasMenuManager.gameOver on every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level19Objectives : MonoBehaviour
{
    public Text objDisplay;
    public Animator anim;
    private int obj;
    public bool changed;
    private SoundManager m;
    private BombPlanting bPlanting;
    public SeekSteer tank;
    public bool obj1complete, obj2complete, obj3complete;
    public GameObject destReach;
    public MainGateBehavior GateScript;
    public string[] objsDescription = { "Plant the Bomb at Designated Position", "Detonate the Tank to Stop the Convoy from Reaching Destination", "Kill all Enemies", "Retrieve WarHeads" };
    public Text objText;
    // Use this for initialization
    void Start()
    {
        m = FindObjectOfType(typeof(SoundManager)) as SoundManager;
        Disable();
        // Only the one BombPlanting returned here is tracked.
        bPlanting = FindObjectOfType(typeof(BombPlanting)) as BombPlanting;
        obj1complete = false;
        obj2complete = false;
        destReach.SetActive(false);
        obj = 0;
        // The RewardVideoAds component on this object stays off until the tank stage is done.
        GetComponent<RewardVideoAds>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!GateScript.enabled)
        {
            InGameCanvasMenuManager.gameOver = true;
        }
        if (!obj1complete)
        {
            if (bPlanting.bombplanted)
            {
                obj1complete = true;
                obj = 1;
                changed = true;
            }
        }
        else if (!obj2complete)
        {
            // The tank counts as stopped once its SeekSteer component is disabled.
            if (!tank.enabled)
            {
                obj2complete = true;
                GetComponent<RewardVideoAds>().enabled = true;
                obj = 2;
                changed = true;
            }
        }
        else if (!obj3complete)
        {
            if (GameObject.FindWithTag("Enemy") == null)
            {
                // Activating destReach and showing "Retrieve WarHeads" happens once; the
                // areaReached check below runs in that same frame and on every later one.
                if (!destReach.activeSelf)
                {
                    destReach.SetActive(true);
                    obj = 3;
                    changed = true;
                }
                // If the area already reports reached on the activation frame, obj goes from 3 to
                // 4 in that frame and only the level-clear path of AssignText runs.
                if (destReach.GetComponent<AreaReachedScript>().areaReached)
                {
                    obj3complete = true;
                    changed = true;
                    obj = 4;
                }
            }
        }
        else
        {
            // Logs on every frame after all stages are done.
            Debug.Log("You Win");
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
        // Clamped so obj 4 shows "Retrieve WarHeads".
        objText.text = objsDescription[Mathf.Min(obj, objsDescription.Length - 1)];
        objText.gameObject.SetActive(true);
        Invoke("hideText", 2);
    }

    void hideText()
    {
        objText.gameObject.SetActive(false);
    }

}
