/*
 * Runs two objectives in order: clear every object tagged Enemy, then reach the gate area, which
 * clears the level. Each change opens the panel, lets AssignText show the next description or set
 * levelClear, and closes it four seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level9Objectives : MonoBehaviour {

	public Text objDisplay;
	public Animator anim;
	private int obj;
	public bool changed;
	public bool objective1;
	public bool objective2;
	public AreaReachedScript area;
	private SoundManager m;
	public Text objText;
	
	public string[] objsDescription = { "Eliminate all the enemies",
		"Reach the Gate"
	};
	
	void Start () {
		
		m = (SoundManager)FindObjectOfType(typeof(SoundManager));

		obj = 0;
		
		Disable ();
	}
	
	void Update () {
		if (!objective1) {
			
			if(GameObject.FindGameObjectWithTag("Enemy")==null){
				objective1 = true;
				obj = 1;
				changed = true;
			}

		}

		else if (!objective2) {
			
			if(area.areaReached){
				objective2 = true;
				// Example: obj 2 equals the array length 2, so AssignText sets levelClear.
				obj = 2;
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

		objText.text = objsDescription [Mathf.Min (obj, objsDescription.Length - 1)];
		objText.gameObject.SetActive (true);
		Invoke ("hideText", 2);
	}
	
	void hideText(){

		objText.gameObject.SetActive (false);

	}
}
