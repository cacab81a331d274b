/*
 * Latches areaReached when a Player-tagged collider enters; nothing clears it.
 */
using UnityEngine;

public class AreaReachedScript : MonoBehaviour {

	public bool areaReached;

	void OnTriggerEnter (Collider col) {
		if (col.tag == "Player")
			areaReached = true;
	}
}
