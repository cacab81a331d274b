/*
 * While EnemyDetected is set and the soldier lives, each frame turns it toward the player, sets
 * Aim and fires only at a living player in line of sight; with standing points and an agent it
 * moves to the next point, cycling, every toggleInterval seconds.
 */
using UnityEngine;

public class AISoldierTargetAquiring : MonoBehaviour {

	public bool EnemyDetected;
	public Transform[] ToggleStandingPoints;
	public float toggleInterval = 5f;
	private SoldierBehaviour soldier;
	private SoldierBehaviour player;
	private NavMeshAgent agent;
	private int point;
	private float nextToggle;

	// Use this for initialization
	void Start () {
		soldier = GetComponent<SoldierBehaviour>();
		player = GameObject.FindWithTag("Player").GetComponent<SoldierBehaviour>();
		agent = GetComponent<NavMeshAgent>();
	}
	
	// Update is called once per frame
	void Update () {
		if (!EnemyDetected || soldier.Health <= 0)
			return;
		Vector3 lookPos = player.transform.position;
		// Flattened to the soldier's own height so it only turns about y.
		lookPos.y = transform.position.y;
		transform.LookAt(lookPos);
		soldier.m_Anim.SetBool("Aim", true);
		soldier.firing = player.Health > 0 && soldier.FiringLineOfSight(player.gameObject);
		if (ToggleStandingPoints.Length > 0 && agent != null && Time.time >= nextToggle) {
			nextToggle = Time.time + toggleInterval;
			agent.updateRotation = false;
			agent.SetDestination(ToggleStandingPoints[point].position);
			point = (point + 1) % ToggleStandingPoints.Length;
		}
	}
}
