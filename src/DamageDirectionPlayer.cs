/*
 * Points an on-screen indicator toward where the player was last damaged. Start finds the menu
 * manager and makes its DamageDirection image transparent. On a frame where damageDone is set,
 * Update clears the flag, shows the image at full opacity and turns it toward directionDamage. On
 * every other frame it fades the image back toward transparent.
 */
using UnityEngine;
using UnityEngine.UI;
public class DamageDirectionPlayer : MonoBehaviour {

	public bool damageDone;
	public Vector3 directionDamage;
	public GameObject dummyDamageDirection;
	public InGameCanvasMenuManager manager;
	public int damageCount;
	// Use this for initialization
	void Start () {
		damageCount = 1;
		manager = FindObjectOfType(typeof(InGameCanvasMenuManager)) as InGameCanvasMenuManager; 
		Color opacity = manager.DamageDirection.color;
		opacity.a = 0;
		manager.DamageDirection.color = opacity;
	}
	
	// Update is called once per frame
	void Update () {
		if (damageDone) {
			damageDone = false;
			Color opacity = manager.DamageDirection.color;
			opacity.a = 1;
			manager.DamageDirection.color = opacity;
			// Converting to local space makes the angle relative to the player's facing, and 57.3
			// turns radians into degrees. For example, r = (1,0,1) gives 45, so v = 135, while r =
			// (-1,0,0) gives 270.
			Vector3 r = this.transform.InverseTransformDirection(directionDamage);
			float v = 0;
			if(r.x>0){
				if(r.z>0){
					v = Mathf.Atan2(Mathf.Abs(r.z), Mathf.Abs(r.x)) * 57.3f;
					v = 90 + v;
				}
				else if(r.z<=0){ 
					v = Mathf.Atan2(Mathf.Abs(r.z), Mathf.Abs(r.x)) * 57.3f;
					v = 90 - v;
				}
			}
			else if(r.x<=0){
				if(r.z>0){ 
					v = Mathf.Atan2(Mathf.Abs(r.z), Mathf.Abs(r.x)) * 57.3f;
					v = 270 - v;
				}
				else if(r.z<=0){ 
					v = Mathf.Atan2(Mathf.Abs(r.z), Mathf.Abs(r.x)) * 57.3f;
					v = 270 + v;
				}
			}
			manager.DamageDirection.transform.rotation = Quaternion.Euler(new Vector3(0,0,v));
		}
		else{
			Color opacity = manager.DamageDirection.color;
			// Each frame moves alpha a Time.deltaTime fraction of the way to zero, so the fade
			// slows as it nears transparent.
			opacity.a = Mathf.Lerp(manager.DamageDirection.color.a,0,Time.deltaTime);
			manager.DamageDirection.color = opacity;
		}
	}
}
