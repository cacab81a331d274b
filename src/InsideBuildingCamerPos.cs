/*
 * Trigger that copies its enter flag into the entering Player's insideBuilding, so one collider
 * marks entry and another marks exit.
 */
using UnityEngine;

public class InsideBuildingCamerPos : MonoBehaviour {
	public bool enter;
	// Use this for initialization
	void Start () {
	}
	void Update () {	
	}
	void OnTriggerEnter (Collider col){
		if (col.tag == "Player") {
			SoldierBehaviour sb = col.GetComponent<SoldierBehaviour> ();
			if (enter) {
				sb.insideBuilding = true;
			} else {
				sb.insideBuilding = false;
			}
		}
	}
}
