/*
 * Switches a soldier's AISoldierTargetAquiring component into its detected state through opt-in
 * triggers checked every frame: a reached area, the death of a listed group of soldiers, Health
 * below 100, or the Player coming within RangeOfDetection with a firing line of sight. The local
 * EnemyDetected flag, which this script sets only in the death trigger, gates a single HeyThere
 * call on WeaponsPlayer the first time the Player is in line of sight.
 */
using UnityEngine;

public class EnemyDetectionScript : MonoBehaviour {
	[Range(100f,200f)]
	public float RangeOfDetection = 130f;
	public bool AreaReachedBasedTrigger;
	public bool SoldiersDeathBasedTrigger;
	public bool hitBasedTrigger;
	public bool distanceBasedTrigger;
	public bool EnemyDetected;
	public GameObject AreaForReachedBasedTrigger;
	private AISoldierTargetAquiring soldier;
	public SoldierBehaviour [] SoldiersForDeathBasedTrigger;
	public GameObject Player;
	private bool once;
	private WeaponsPlayer weapons;
	private SoldierBehaviour behavior;
	// Use this for initialization
	void Start () {
		once = false;
		soldier = gameObject.GetComponent<AISoldierTargetAquiring>();
		Player = GameObject.FindWithTag("Player");
		behavior = GetComponent<SoldierBehaviour> ();
		weapons = GetComponent<WeaponsPlayer> ();
	}

	// Update is called once per frame
	void Update () {
		if (EnemyDetected&&behavior.FiringLineOfSight (Player)&&!once) {
			weapons.HeyThere ();
			once = true;
		}
		if(AreaForReachedBasedTrigger)
		{
			AreaReachedScript arrived  = AreaForReachedBasedTrigger.GetComponent<AreaReachedScript>();
			if(arrived.areaReached)
			{
				soldier.EnemyDetected = true;
			}
		}
		if(SoldiersDeathBasedTrigger&&SoldiersForDeathBasedTrigger.Length>0)
		{
			bool allenemiesareDead = true;
			for(int i=0;i<SoldiersForDeathBasedTrigger.Length;i++)
			{
				// Null entries count as dead, so destroyed soldiers do not hold the trigger back,
				// and the loop stops at the first living one.
				if(SoldiersForDeathBasedTrigger[i]!=null&&SoldiersForDeathBasedTrigger[i].Health>0)
				{
					allenemiesareDead = false;
					break;
				}
			}
			if(allenemiesareDead)
			{
				EnemyDetected = true;
				soldier.EnemyDetected = true;
			}
		}
		if(hitBasedTrigger && behavior.Health<100)
		{
			soldier.EnemyDetected = true;
		}
		if(distanceBasedTrigger&&Vector3.Distance(transform.position,Player.transform.position)<RangeOfDetection)
		{
			if(behavior.FiringLineOfSight(Player))
				soldier.EnemyDetected = true;
		}
	}
}
