/*
 * Displays the single escape objective in an animated panel and ends the level once the assigned
 * area reports it was reached. Each change opens the panel, updates its text or clears the level,
 * and closes it four seconds later; getText flashes the objective for two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level5Objectives : MonoBehaviour {

	public Text objDisplay;
	public Animator anim;
	private int obj;
	public bool changed;
	public bool objective1;
	public AreaReachedScript area;
	private SoundManager m;
	public Text objText;

	public string[] objsDescription = { "Find a way out" };

	void Start () {

		m = (SoundManager)FindObjectOfType(typeof(SoundManager));

		obj = 0;
		Disable ();
		
	}

	void Update () {
		if (!objective1) {

			if(area.areaReached){
				objective1 = true;
				// Index 1 is past the one description, which routes AssignText to levelClear.
				obj = 1;
				changed = true;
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

		// Mathf.Min keeps the index at 0 after completion.
		objText.text = objsDescription [Mathf.Min (obj, objsDescription.Length - 1)];
		objText.gameObject.SetActive (true);
		Invoke ("hideText", 2);
	}

	void hideText(){

		objText.gameObject.SetActive (false);
	}
}
