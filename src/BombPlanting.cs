using UnityEngine;

public class BombPlanting : MonoBehaviour {

	public bool bombplanted;

	void OnTriggerStay (Collider col) {
		if (col.tag == "Player" && InGameCanvasMenuManager.action) {
			bombplanted = true;
			InGameCanvasMenuManager.action = false;
		}
	}

	// a vehicle that drives over the planted bomb is blown up and stops where it is
	void OnTriggerEnter (Collider col) {
		if (bombplanted && col.tag == "Vehicle") {
			col.GetComponent<SeekSteer>().enabled = false;
			col.GetComponent<NavMeshAgent>().enabled = false;
			SoundManager sm = FindObjectOfType (typeof(SoundManager)) as SoundManager;
			sm.PlayOneShot (sm.bombExplosion);
		}
	}
}
