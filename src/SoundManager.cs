/*
 * Plays background music chosen by the active scene and holds the shared audio clips that other
 * components fetch from it. Start picks menu or mission music, starts it on this object's
 * AudioSource, and sets the global volume from a stored preference. PlayOneShot and buttonClick
 * rely on that source, so they work only after Start has run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour {

	public AudioClip ak74GunShot;
	public AudioClip ak47GunShot;
	public AudioClip m4a1GunShot;
	public AudioClip smgGunShot;
	public AudioClip grenadeExplosion;
	public AudioClip oilTankExplosion;
	public AudioClip bombExplosion;
	public AudioClip tankFiring;
	public AudioClip normalDoorOpen;
	public AudioClip ClipRemoving;
	public AudioClip ClipAttaching;
	public AudioClip GunCocking;
	public AudioClip SlidingDoorBegin;
	public AudioClip SlidingDoorEnd;
	public AudioClip heyThereSound;
	AudioSource source;
	public AudioClip LevelClearSound;
	public AudioClip GameOverSound;
	public AudioClip xpLevel;
	public AudioClip MainMenuBg;
	public AudioClip MissionsBg;
	public AudioClip ButtonClickSound;
	public AudioClip footstep;

	// Use this for initialization
	void Start () {
		source = GetComponent<AudioSource> ();

		// Build index 0 gets the main menu track; every other scene gets the missions track.
		if (SceneManager.GetActiveScene ().buildIndex == 0) {
			source.clip = MainMenuBg;
		} else {
			source.clip = MissionsBg;
		}
		source.Play ();

		// The stored value is read as a 0 to 100 integer, so 75 becomes 0.75; a missing key reads
		// 0, which mutes all audio.
		AudioListener.volume = PlayerPrefs.GetInt ("Volume") / 100f;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

	public void PlayOneShot(AudioClip clip)
	{
		source.PlayOneShot (clip);
	}

	public void buttonClick()
	{
		source.PlayOneShot (ButtonClickSound);
	}
}
