/*
 * Shows objective text in an animated panel and marks the level clear once the watched area is
 * reached. Update raises changed, which opens the panel, refreshes the text and schedules Disable
 * to close it after 4 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HospitalSceneObjectives : MonoBehaviour {
	public Text objDisplay;
	public Animator anim;
	int obj;
	public bool changed;
	public bool objective1;
	public AreaReachedScript area;
	SoundManager m;
	public string[] objsDescription ={"Eliminate all the enemies."
										} ;
		// Use this for initialization
	void Start () {
		m = (SoundManager)FindObjectOfType(typeof(SoundManager));
		obj = 0;
		Disable ();
	}
	
	// Update is called once per frame
	void Update () {
		// With one description, obj becomes 1, past the end, so AssignText sets levelClear instead
		// of showing text.
		if (!objective1 && area.areaReached) {
			objective1 = true;
			obj = 1;
			changed = true;
		}
		if (changed) {
			changed = false;
			anim.SetBool ("open/close", true);
			AssignText ();
			CancelInvoke ("Disable");
			Invoke ("Disable", 4f);
		}
	}
	public void Disable() {
		anim.SetBool ("open/close", false);
	}
	void AssignText(){
		m.buttonClick ();
		if (obj < objsDescription.Length) {
			objDisplay.text = objsDescription [obj];
		} else {
			InGameCanvasMenuManager manager = (InGameCanvasMenuManager)FindObjectOfType (typeof(InGameCanvasMenuManager));
			manager.levelClear = true;	
		}
	}
}
