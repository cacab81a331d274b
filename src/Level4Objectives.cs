/*
 * Shows this level's one objective in an animated panel and flags the level clear when the linked
 * area is reached. Update turns the area event into a change, then opens the panel, runs
 * AssignText and schedules Disable four seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level4Objectives : MonoBehaviour {

	public Text objDisplay;
	public Animator anim;
	private int obj;
	public bool changed;
	public bool objective1;
	public AreaReachedScript area;
	private SoundManager m;
	public Text objText;

	public string[] objsDescription = { "General Shaka is dealing in chemical weapons codenamed 'Nova-6'. Find 'Nova 6'" };

	void Start () {

		m = (SoundManager)FindObjectOfType(typeof(SoundManager));

		obj = 0;
		Disable ();
		
	}

	void Update () {
		if (!objective1) {

			if(area.areaReached){
				objective1 = true;
				// obj 1 equals the length of the one-entry array, so AssignText sets levelClear
				// instead of showing text.
				obj = 1;
				changed = true;
			}
		}

		if (changed) {

			changed = false;
			
			anim.SetBool("open/close",true);
			AssignText();
			// Dropping any pending close restarts the four-second timer.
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
