/*
 * Offers pickups to the player. Entering a trigger tagged Medic, Ammo or Grenades shows the prompt
 * and a pickup button with the matching sprite and remembers that object; leaving hides them.
 * giveMedic then adds the item to the counts held by InGameCanvasMenuManager, saves the count in
 * PlayerPrefs, hides the pickup, and shows a message that hideText clears two seconds later. Start
 * publishes the instance through a static field.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHelp : MonoBehaviour {

	public static PlayerHelp instance_playerhelp;
	public GameObject getHealthText;
	private SoundManager m;
	public GameObject MedicButton;
	/// <summary>
	/// This is the last pickup entered. It is not cleared on exit, so giveMedic reads whatever was
	/// touched most recently.
	/// </summary>
	private GameObject collidedObj;
	public InGameCanvasMenuManager MedicCountText;
	public Sprite medic;
	public Sprite magazine;
	public Sprite grenades;

	// Use this for initialization
	void Start () {

		instance_playerhelp = this;
		m = (SoundManager)FindObjectOfType(typeof(SoundManager));


		getHealthText.gameObject.transform.GetChild (0).GetComponent<Text> ().text = string.Empty;
		MedicButton.SetActive (false);
		
	}


	void Update () {
	}

	void OnTriggerEnter(Collider col){

		if (col.tag == "Medic") {
			getHealthText.gameObject.SetActive (true);
			MedicButton.SetActive(true);
			// One button serves all three pickup kinds; only its sprite changes.
			MedicButton.gameObject.GetComponent<Button>().GetComponent<Image>().sprite = medic;
		 	collidedObj = col.gameObject;
		}
		else if (col.tag == "Ammo") {
			getHealthText.gameObject.SetActive (true);
			MedicButton.SetActive(true);
			MedicButton.gameObject.GetComponent<Button>().GetComponent<Image>().sprite = magazine;

			collidedObj = col.gameObject;
		}
		else if (col.tag == "Grenades") {
			getHealthText.gameObject.SetActive (true);
			MedicButton.SetActive(true);
			MedicButton.gameObject.GetComponent<Button>().GetComponent<Image>().sprite = grenades;
			
			collidedObj = col.gameObject;
		}
	}

	void OnTriggerExit(Collider col){
		if (col.tag == "Medic" || col.tag == "Ammo" || col.tag == "Grenades") {
			getHealthText.gameObject.SetActive(false);
			MedicButton.SetActive(false);
		}
	}

	public void giveMedic(){

		m.buttonClick ();

		if (collidedObj.tag == "Medic") {
						MedicCountText.numberOfMedicKitAvailable++;
						MedicButton.SetActive (false);
						PlayerPrefs.SetInt ("MedicAmount", MedicCountText.numberOfMedicKitAvailable);
			collidedObj.SetActive(false);
			getHealthText.gameObject.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "Medic Collected";
			Invoke("hideText",2);
				} else if (collidedObj.tag == "Ammo") {
						// Each ammo pickup adds 30 rounds, so 60 becomes 90, and the new total is
						// saved under MagzineAmount; grenades add 3 the same way.
						MedicCountText.numberOfMagzineAvailable += 30;
						PlayerPrefs.SetInt ("MagzineAmount", MedicCountText.numberOfMagzineAvailable);
						MedicButton.SetActive (false);
			collidedObj.SetActive(false);
			getHealthText.gameObject.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "Ammo Collected";
			Invoke("hideText",2);
				} else if (collidedObj.tag == "Grenades") {
						MedicCountText.GrenadeAmountAvailable += 3;
						PlayerPrefs.SetInt ("GrenadeAmount", MedicCountText.GrenadeAmountAvailable);
						MedicButton.SetActive (false);
			collidedObj.SetActive(false);
			getHealthText.gameObject.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "Grenades Collected";
			Invoke("hideText",2);
				}
	}

	void hideText(){
		// This both clears the message and hides the prompt, so nothing stays on screen until the
		// next trigger.
		getHealthText.gameObject.transform.GetChild (0).gameObject.GetComponent<Text> ().text = string.Empty;
		
		if (getHealthText.activeInHierarchy) {
			getHealthText.gameObject.SetActive(false);
		}
	}


}
