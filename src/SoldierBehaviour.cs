/*
 * Runs one soldier from flags that other code sets; a soldier tagged Player is the player. Each
 * frame it fires, reloads, throws a grenade or toggles crouch when the matching flag is on, and it
 * clears the reload, grenade and crouch flags after use. Aim is the body rotation turned by the
 * pitch and yaw that GunAimRotation2 accumulates. It places the main camera for the player and
 * points the hitscan shots of every soldier. When Health reaches zero, the death setup runs once
 * and the rest of Update is skipped.
 */
using UnityEngine;

public class SoldierBehaviour : MonoBehaviour {

	public float Health = 100;
	public int bulletsInClip = 30;
	public Animator m_Anim;
	public Transform bulletInstantiatePosition;
	public float damageMultiplier = 1;
	public int TotalShotsFired;
	public int OnTargetShots;
	public bool firing, reloading, ThrowGrenade, toggleCrouch, onceDeath, TestDeath, insideBuilding;
	public float fireInterval = 0.15f;
	public float bulletDamage = 20f;
	public GameObject grenadePrefab;
	public float grenadeFlightTime = 1f;
	public Vector3 cameraOffset = new Vector3(0, 3, -7);
	public Vector3 insideCameraOffset = new Vector3(0, 2, -3);
	private float aimPitch, aimYaw, nextShot;
	private WeaponsPlayer weapons;
	private InGameCanvasMenuManager manager;

	// Use this for initialization
	void Start () {
		m_Anim = GetComponent<Animator>();
		weapons = GetComponent<WeaponsPlayer>();
		manager = FindObjectOfType(typeof(InGameCanvasMenuManager)) as InGameCanvasMenuManager;
	}
	
	// Update is called once per frame
	void Update () {
		bool isPlayer = gameObject.tag == "Player";
		Quaternion aim = transform.rotation * Quaternion.Euler(aimPitch, aimYaw, 0);
		if (isPlayer) {
			Camera.main.transform.position = transform.position + aim * (insideBuilding ? insideCameraOffset : cameraOffset);
			Camera.main.transform.rotation = aim;
		}
		if (Health <= 0) {
			if (!onceDeath) {
				onceDeath = TestDeath = true;
				firing = false;
				m_Anim.SetBool("Death", true);
				if (!isPlayer) {
					manager.TotalKillXp += 5;
					gameObject.tag = "Untagged";
				}
			}
			return;
		}
		// Only the player spends clip bullets, while other soldiers fire without a clip limit.
		// With fireInterval 0.15, held fire gives at most one shot per 0.15 s.
		if (firing && Time.time >= nextShot && (bulletsInClip > 0 || !isPlayer)) {
			nextShot = Time.time + fireInterval;
			if (isPlayer)
				bulletsInClip--;
			TotalShotsFired++;
			weapons.GunFireSound();
			Shoot(isPlayer, aim * Vector3.forward);
		}
		if (reloading) {
			// The magazine count is drawn down per bullet. A clip of 12 with 40 available takes
			// 18, leaving a clip of 30 and 22 available. With only 5 available it takes 5, leaving
			// a clip of 17 and 0 available.
			int bullets = Mathf.Min(30 - bulletsInClip, manager.numberOfMagzineAvailable);
			bulletsInClip += bullets;
			manager.numberOfMagzineAvailable -= bullets;
			PlayerPrefs.SetInt("MagzineAmount", manager.numberOfMagzineAvailable);
			reloading = false;
		}
		if (ThrowGrenade) {
			ThrowGrenade = false;
			m_Anim.SetBool("ThrowGrenade", true);
			// spawned clear of the player's collider, on a ballistic path that lands on Target
			Vector3 start = transform.position + transform.forward * 1.5f + Vector3.up * 1.5f;
			GameObject grenade = Instantiate(grenadePrefab, start, transform.rotation);
			// Solves start + v·T + g·T²/2 = Target for v, so under gravity alone the grenade
			// reaches Target after grenadeFlightTime. With T = 1 and gravity -9.81, this adds
			// 4.905 upward.
			grenade.GetComponent<Rigidbody>().velocity = (manager.Target - start) / grenadeFlightTime - Physics.gravity * (0.5f * grenadeFlightTime);
			Invoke("EndThrow", 0.5f);
		}
		if (toggleCrouch) {
			toggleCrouch = false;
			m_Anim.SetBool("Crouch", !m_Anim.GetBool("Crouch"));
		}
	}

	void Shoot (bool isPlayer, Vector3 direction) {
		RaycastHit hit;
		if (!Physics.Raycast(bulletInstantiatePosition.position, direction, out hit, 1000f))
			return;
		float damage = bulletDamage * damageMultiplier;
		SoldierBehaviour target = hit.collider.GetComponentInParent<SoldierBehaviour>();
		// A hit on the shooter itself or on an already dead soldier counts neither as an on-target
		// shot nor as damage.
		if (target != null && target != this && target.Health > 0) {
			OnTargetShots++;
			if (hit.collider.name == "Head") {
				target.Health = 0;
				if (isPlayer)
					manager.totalHeadShots++;
			}
			else
				target.Health -= damage;
			DamageDirectionPlayer direct = target.GetComponent<DamageDirectionPlayer>();
			if (direct != null) {
				direct.damageDone = true;
				direct.directionDamage = transform.position - target.transform.position;
			}
		}
		FlammableOilDrumBehaviour drum = hit.collider.GetComponent<FlammableOilDrumBehaviour>();
		if (drum != null)
			drum.Health -= damage;
	}

	void EndThrow () {
		m_Anim.SetBool("ThrowGrenade", false);
	}

	/// <summary>
	/// x turns the yaw scaled by sensY, and y turns the pitch scaled by sensX; the pitch stays
	/// within ±74 degrees.
	/// </summary>
	public void GunAimRotation2 (float x, float y, float sensX, float sensY) {
		aimYaw += x * sensY;
		aimPitch = Mathf.Clamp(aimPitch - y * sensX, -74f, 74f);
	}

	/// <summary>
	/// Returns true only if the first collider on the line from the muzzle is the target or one of
	/// its children, so anything nearer blocks it.
	/// </summary>
	public bool FiringLineOfSight (GameObject target) {
		RaycastHit hit;
		Vector3 origin = bulletInstantiatePosition.position;
		if (Physics.Raycast(origin, target.transform.position - origin, out hit, 1000f))
			for (Transform t = hit.collider.transform; t != null; t = t.parent)
				if (t == target.transform)
					return true;
		return false;
	}
}
