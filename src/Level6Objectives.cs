/*
 * Runs three steps: kill every object tagged Enemy, plant bombs at two tanks, then clear the
 * level. Both bombs stay hidden until the enemy check passes, and each BombPlanting that reports
 * bombplanted lowers remainingBombs. Any change opens the panel, lets AssignText pick the message
 * from remainingBombs and obj, and closes it after four seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level6Objectives : MonoBehaviour {

	public Text objDisplay;
	public Animator anim;
	private int obj;
	public bool changed;
	public bool objective1;
	public bool objective2;
	public bool objective3;
	private SoundManager m;

	public Text objText;

	public int remainingBombs = 2;


	public BombPlanting b1;
	public BombPlanting b2;
	public GameObject[] theBombs;

	public string[] objsDescription = { "Eliminate the enemies"};
	
	void Start () {

		m = (SoundManager)FindObjectOfType(typeof(SoundManager));

		obj = 0;
		theBombs [0].gameObject.SetActive (false);
		theBombs [1].gameObject.SetActive (false);
		remainingBombs = 2;
		Disable ();
		
	}

	void Update () {
		if (!objective1) {
			
			if(GameObject.FindGameObjectWithTag("Enemy")==null){
				objective1 = true;
				obj = 1;
				changed = true;
				theBombs [0].gameObject.SetActive (true);
				theBombs [1].gameObject.SetActive (true);
			}
		}

		if (!objective2) {

			if(b1.bombplanted){
				objective2 = true;
				changed = true;
				// The objective2 and objective3 guards make each bomb count only once.
				remainingBombs--;
			}
		}
		if (!objective3) {
			if(b2.bombplanted){
				objective3 = true;
				changed = true;
				remainingBombs--;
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
		// Example: after the enemies fall, remainingBombs is 2 and the text asks for both bombs;
		// after one plant it reads "Plant the remaining 1 Bomb"; at 0, obj 1 is not below the
		// array length 1, so levelClear is set.
		if (remainingBombs > 0 && objective1) {

			if(remainingBombs == 2 && objective1)
				objDisplay.text = "Plant a bomb at each tank";
			else
				objDisplay.text  = "Plant the remaining "+remainingBombs+" Bomb"+ (remainingBombs>1?"s":string.Empty);



		} else if (obj < objsDescription.Length) {
						objDisplay.text = objsDescription [obj];
				} else {
						
						InGameCanvasMenuManager manager = (InGameCanvasMenuManager)FindObjectOfType (typeof(InGameCanvasMenuManager));
						manager.levelClear = true;
				}
	}

	public void getText(){

		m.buttonClick ();

		// After objective1, obj is 1 and has no description, so the panel's current text is
		// reused.
		objText.text = objective1 ? objDisplay.text : objsDescription [obj];
		objText.gameObject.SetActive (true);
		Invoke ("hideText", 2);
	}

	void hideText(){

		objText.gameObject.SetActive (false);
	}
}
