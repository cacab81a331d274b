/*
 * Runs a pick-up-intel interaction. When the Player enters the trigger before the intel is taken,
 * a gather button appears, and leaving hides it. Pressing the button calls getIntel, which marks
 * the intel gathered, hides the intel object, relabels the button and hides it two seconds later.
 * instance refers to the most recently started copy.
 */
using UnityEngine;
using UnityEngine.UI;

public class GatherIntel : MonoBehaviour {
    public static GatherIntel instance;
    public bool isIntelGathered;
	public GameObject intelGatherButton;
	public GameObject intel; 

    private SoundManager m;
	
	void Start ()
	{
        m = FindObjectOfType(typeof(SoundManager)) as SoundManager;
        instance = this;
        isIntelGathered = false;
		GetComponent<BoxCollider>().enabled = false;
		if(intelGatherButton.activeSelf)
            intelGatherButton.SetActive(false);
			
	}
	
	void Update ()
	{
		
	}
	
	void OnTriggerEnter (Collider col)
	{
		if(col.tag == "Player" && !isIntelGathered)
		{
			intelGatherButton.gameObject.SetActive(true);
		}
	}
	void OnTriggerExit (Collider col)
	{
		if(col.tag == "Player")
		{
			intelGatherButton.gameObject.SetActive(false);
		}
	}
	public void getIntel()
	{
		
        m.buttonClick();
        intelGatherButton.transform.GetChild(0).gameObject.GetComponent<Text>().text = "Intel Secured Find a Way out";
        isIntelGathered = true;
		intel.SetActive(false);
        Invoke("hideText", 2f);

	}

	private void hideText()
	{
        intelGatherButton.SetActive(false);

    }
}
