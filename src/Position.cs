/*
 * In the editor and in play, ticking positionNoted saves the current position and rotation, and
 * ticking positionApplied restores them; each flag clears itself after one use.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Position : MonoBehaviour {

	public bool positionNoted;
	public bool positionApplied;

	public Vector3 position;
	public Quaternion rotation;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (positionNoted) {
			positionNoted = false;
			position = transform.position;
			rotation = transform.rotation;
		}

		if (positionApplied) {
			positionApplied = false;
			transform.position = position;
			transform.rotation = rotation;
		}
	}
}
