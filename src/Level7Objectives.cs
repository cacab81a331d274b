/*
 * Tracks one objective: once no object tagged Enemy is left, the exit area is switched on, and
 * reaching it clears the level. Changes open the panel, run AssignText and close it four seconds
 * later; getText shows the objective text for two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level7Objectives : MonoBehaviour {

	public Text objDisplay;
	public Animator anim;
	private int obj;
	public bool changed;
	public bool objective1;
	public AreaReachedScript area;
	private SoundManager m;
	public Text objText;
		
	public string[] objsDescription = { "Clear the City by Eliminating the Enemies" };
	
	void Start () {
		
		m = (SoundManager)FindObjectOfType(typeof(SoundManager));

		obj = 0;

		Disable ();
		
	}

	void Update () {
		if (!objective1) {
			
			if(GameObject.FindGameObjectWithTag("Enemy")==null){


				// This runs on every frame once the enemy search returns null, and areaReached is
				// read only from then on.
				area.gameObject.SetActive(true);

				if(area.areaReached){
					// obj 1 is past the single description, which makes AssignText set levelClear.
					obj = 1;
					objective1 = true;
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
