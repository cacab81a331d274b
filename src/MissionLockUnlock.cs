/*
 * Styles one mission button by comparing the number in its first child's Text with the saved
 * LevelsUnlocked count. Higher numbers lock the button and hide the label, lower ones show as
 * unlocked, and the equal one is current with its blink animation on.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionLockUnlock : MonoBehaviour {
	Text text;
	int Unlocked;
	public Sprite Locked;
	public Sprite unLocked;
	public Sprite Current;
	Button button;
	Image im;
	Animator animBlink;
	// Use this for initialization
	void Start () {
		im = GetComponent <Image>();
		button = GetComponent<Button>();
		text = transform.GetChild (0).GetComponent<Text> ();
		animBlink = GetComponent<Animator> ();
		Unlocked = 1;
		// With no saved key, only mission 1 is current.
		if (!PlayerPrefs.HasKey ("LevelsUnlocked")) {
			PlayerPrefs.SetInt ("LevelsUnlocked", 1);
		} else {
			Unlocked = PlayerPrefs.GetInt ("LevelsUnlocked");
		}
		if (int.Parse (text.text) > Unlocked) {
			button.interactable = false;
			text.gameObject.SetActive (false);
			im.sprite = Locked;
			animBlink.enabled = false;
		} else if (int.Parse (text.text) < Unlocked) {
			button.interactable = true;
			text.gameObject.SetActive (true);
			im.sprite = unLocked;
			animBlink.enabled = false;
		} else {
			button.interactable = true;
			text.gameObject.SetActive (true);
			im.sprite = Current;
			animBlink.enabled = true;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
