/*
 * Opens a sliding tunnel door while a "Player"- or "Enemy"-tagged collider is in the trigger and
 * closes it when one leaves. It drives the animator's "Open/Close" bool and plays start and end
 * sounds from the scene's SoundManager on this object's AudioSource.
 */
using UnityEngine;

public class TunnelDoor : MonoBehaviour {

	public Animator tunnelDoorAnimator;
	public bool person;
	public SoundManager soundManager;
	public AudioSource source;

	// Use this for initialization
	void Start () {
		soundManager = FindObjectOfType (typeof(SoundManager)) as SoundManager;
		source = GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void AnimationEnd()
	{
	}
	void OnTriggerEnter(Collider coll)
	{

		if (coll.gameObject.tag == "Player" || coll.gameObject.tag == "Enemy") {
			if(!tunnelDoorAnimator.GetBool("Open/Close"))
			{
				tunnelDoorAnimator.SetBool ("Open/Close", true);

			}
			person =true;

			// The opening sound plays on every tagged entry, even if the door is already open.
			source.PlayOneShot(soundManager.SlidingDoorBegin);
			

		}

	}

	void OnTriggerExit(Collider coll)
	{
		
		// Any tagged exit closes the door, even if another tagged collider is still inside;
		// OnTriggerStay from that collider then sets it open again.
		if (coll.gameObject.tag == "Player" || coll.gameObject.tag == "Enemy") {
			
			if(tunnelDoorAnimator.GetBool("Open/Close"))
			{
				tunnelDoorAnimator.SetBool ("Open/Close", false);
			}
			person = false;

			source.PlayOneShot(soundManager.SlidingDoorEnd);

		}

	}
	void OnTriggerStay(Collider coll)
	{

		if (coll.gameObject.tag == "Player" || coll.gameObject.tag == "Enemy") {
			if(!tunnelDoorAnimator.GetBool("Open/Close"))
			{
				tunnelDoorAnimator.SetBool ("Open/Close", true);
				
			}
			person =true;
			
			
			
		}
		
	}

}
