/*
 * Gate trigger: a Player or Vehicle entering sets the parent Animator's Animation1 float to value,
 * then disables this trigger and its paired one, so the gate moves once.
 */
using UnityEngine;

public class MainGateBehavior : MonoBehaviour {
	public float value;
	private Animator anim;
	public MainGateBehavior otherColl;

	// Use this for initialization
	void Start () {
		anim = gameObject.GetComponentInParent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider coll){
		if (anim != null && enabled) {
			if (coll.gameObject.tag == "Player" || coll.gameObject.tag == "Vehicle") {
				anim.SetFloat ("Animation1", value);
				this.enabled = false;
				otherColl.enabled = false;
			}
		}
	}
}
