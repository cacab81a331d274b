/*
 * Swings a door open once, when an object tagged Player or Enemy enters its trigger, and marks the
 * paired door as moved so that its own trigger no longer opens it.
 */
using UnityEngine;

public class NormalDoorOpen : MonoBehaviour {

	public bool InverseDirection;
	public NormalDoorOpen otherDoor;
	public bool moved;
	private bool moving;
	private float angle;
	private AudioClip DoorOpenSound;


	// Use this for initialization
	void Start () {

		SoundManager s = (SoundManager)FindObjectOfType(typeof(SoundManager));
		DoorOpenSound = s.normalDoorOpen;

		moved = false;
		angle = 0;
	}
	
	void FixedUpdate () {

		if (moving) {

			int dir = 0;

			if (InverseDirection) {
					dir = -1;
				} else {
					dir = 1;
				}
		
			// Turns the parent 2 degrees per step about its own vertical axis; after 45 steps it
			// reaches 90 and stops.
			if (angle < 90) {
				Transform obj = transform.parent;
				obj.RotateAround (obj.position, Vector3.up, dir*2);
				angle += 2;
			} else {
				moving = false;
			}
		}
		
		
	}
	
	void OnTriggerEnter(Collider coll){
		if(!moved){
			if (coll.gameObject.tag == "Player" || coll.gameObject.tag == "Enemy") {
				moving = true;
				this.transform.parent.GetComponent<AudioSource>().PlayOneShot(DoorOpenSound);
				moved = true;
				otherDoor.moved = true;
			}
		}
	}
	
}
