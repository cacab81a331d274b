/*
 * Turns a damageable drum into an explosion once its Health reaches zero or less. Blast sorts
 * Player- and Enemy-tagged objects into three bands by distance (within 15, up to 25 and up to 35)
 * and puts each one only in the innermost band that holds it. It then subtracts 100, 65 or 25
 * Health per band, spawns the explosion prefab with the sound taken from SoundManager in Start,
 * and destroys the drum.
 */
using UnityEngine;
using System.Collections.Generic;
public class FlammableOilDrumBehaviour : MonoBehaviour {

	// Use this for initialization
	public GameObject ExplosionPrefab ;
	public List<SoldierBehaviour> soldiersInRadius1;
	public List<SoldierBehaviour> soldiersInRadius2;
	public List<SoldierBehaviour> soldiersInRadius3;
	public AudioClip explosionSound;
	public float Health = 100;
	void Start () {
		SoundManager sm = FindObjectOfType (typeof(SoundManager)) as SoundManager;
		explosionSound = sm.oilTankExplosion;
	}
	
	// Update is called once per frame
	void Update () {
		if(Health<=0)
		{
			Blast();
		}
	}
	void Blast(){
		Collider[] hitColliders1 = Physics.OverlapSphere(transform.position, 15);
		foreach (var hitCollider in hitColliders1) {
			if(hitCollider.gameObject.tag == "Player" || hitCollider.gameObject.tag == "Enemy"){
				SoldierBehaviour s = hitCollider.gameObject.GetComponent<SoldierBehaviour>();
				if(!soldiersInRadius1.Contains(s)){
					soldiersInRadius1.Add(s);
				}
				
			}
		}

		Collider[] hitColliders2 = Physics.OverlapSphere(transform.position, 25);
		foreach (var hitCollider in hitColliders2) {
			if(hitCollider.gameObject.tag == "Player" || hitCollider.gameObject.tag == "Enemy"){
				SoldierBehaviour s = hitCollider.gameObject.GetComponent<SoldierBehaviour>();
				// The radius-25 query also returns everything within 15, so checking the inner
				// list keeps a soldier from being damaged by two bands.
				if(!soldiersInRadius1.Contains(s) && !soldiersInRadius2.Contains(s)){
					soldiersInRadius2.Add(s);
				}
				
			}
		}
		
		Collider[] hitColliders3 = Physics.OverlapSphere(transform.position,  35);
		foreach (var hitCollider in hitColliders3) {
			if(hitCollider.gameObject.tag == "Player" || hitCollider.gameObject.tag == "Enemy"){
				SoldierBehaviour s = hitCollider.gameObject.GetComponent<SoldierBehaviour>();
				if(!soldiersInRadius1.Contains(s) && !soldiersInRadius2.Contains(s) && !soldiersInRadius3.Contains(s)){
					soldiersInRadius3.Add(s);
				}
				
			}
		}
		foreach (SoldierBehaviour s in soldiersInRadius1) {
			s.Health -= 100;
		}
		foreach (SoldierBehaviour s in soldiersInRadius2) {
			s.Health -= 65;
		}
		foreach (SoldierBehaviour s in soldiersInRadius3) {
			s.Health -= 25;
		}
		// The explosion object lives for 5 seconds on its own, so the one-shot sound can keep
		// playing after the drum is destroyed.
		GameObject exp = Instantiate(ExplosionPrefab,transform.position,transform.rotation);
		exp.GetComponent<AudioSource>().PlayOneShot(explosionSound);
		Destroy(exp,5f);
		Destroy (this.gameObject);
	}
}
