/*
 * Drives two objectives: clear all objects tagged Enemy, then gather intel and reach the exit
 * area, which clears the level. Clearing the enemies unlocks the intel through the GatherIntel
 * singleton; once isIntelGathered is true the area is shown. Each change opens the panel, sets its
 * text and closes it after four seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level8Objectives : MonoBehaviour {

	public Text objDisplay;
	public Animator anim;
	private int obj;
	public bool changed;
	public bool objective1;
	public bool objective2;
	public Text objText;
	public AreaReachedScript area;
	private SoundManager m;
	
	public string[] objsDescription = { "Infiltrate the enemy headquater",
		"Search for Intel"
	};
	
	void Start () {
		
		m = (SoundManager)FindObjectOfType(typeof(SoundManager));

		obj = 0;
		// Hides the popup text at start if it was left active in the scene.
		if (objText.gameObject.activeInHierarchy)
			objText.gameObject.SetActive (false);
		Disable ();
	
	}
	
	void Update () {
		if (!objective1) {
			
			if(GameObject.FindGameObjectWithTag("Enemy")==null){
				obj = 1;
				changed = true;
				objective1 = true;

				// Enabling the intel's collider and object here makes them appear only after the
				// enemies are gone.
				GatherIntel.instance.GetComponent<BoxCollider>().enabled = true;
				GatherIntel.instance.intel.gameObject.SetActive(true);
			}
		}

		if (!objective2) {
			
			if(GatherIntel.instance.isIntelGathered){
				
				area.gameObject.SetActive(true);
				
				if(area.areaReached){
					// obj 2 is past both descriptions, so AssignText sets levelClear.
					obj = 2;
					objective2 = true;
					changed = true;
				}
				
			}
			
		}
		
		if (changed) {
			
			changed = false;
			
			anim.SetBool("open/close",true);
			AssignText();
			CancelInvoke("Disable");
			Invoke("Disable",4);
		}
	}
	
	public void Disable(){
		
		anim.SetBool("open/close",false);
	}
	
	private void AssignText(){
		m.buttonClick ();
		if (obj < objsDescription.Length)
			objDisplay.text = objsDescription [obj];
		else{
			InGameCanvasMenuManager manager = (InGameCanvasMenuManager)FindObjectOfType(typeof(InGameCanvasMenuManager));
			manager.levelClear = true;
		}
	}

	public void getText(){

		m.buttonClick ();

		objText.text = objsDescription [Mathf.Min (obj, objsDescription.Length - 1)];
		objText.gameObject.SetActive (true);
		Invoke ("hideText", 2);
	}
	
	void hideText(){

		objText.gameObject.SetActive (false);
	}
}
