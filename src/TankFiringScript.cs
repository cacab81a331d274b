/*
 * Fires tank shots and moves the barrel along a recoil curve. When Fire is set or L is pressed, a
 * shot at a target goes only if a ray from FiringPosition first hits a "Player"-tagged collider.
 * Such a shot spawns an explosion at the target, plays the firing sound there and takes 100
 * health. Each shot also spawns a muzzle flash and a projectile, and a new shot waits until the
 * previous flash is destroyed. Every frame the object is placed ahead of vPivot by the curve
 * value, which restarts at each shot.
 */
using UnityEngine;

public class TankFiringScript : MonoBehaviour {
	public GameObject TankMuzzleFlash;
	public GameObject mortarPrefab;
	public Transform FiringPosition;
	public AnimationCurve movement;
	Vector3 movePos;
	float time;
	bool fired;
	GameObject flash;
	float z ;
	Vector3 d;
	Vector3 dir;
	public bool dd;
	Vector3 pos;
	public Transform vPivot;
	GameObject mortar;
	public GameObject target;
    public SoldierBehaviour beh;
    public bool Fire;
	public GameObject Explosion;
	public AudioClip firingSound;

	// Use this for initialization
	void Start () {
		SoundManager sm = FindObjectOfType (typeof(SoundManager)) as SoundManager;
		// The firing clip always comes from the scene's SoundManager, replacing any value set in
		// the inspector.
		firingSound = sm.tankFiring;
		time = Time.time;
		pos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.L) || Fire) {
			// flash stays non-null until its timed Destroy runs, so it doubles as the cooldown
			// between shots.
			if( flash == null)
			{
                Vector3 tDir = Vector3.zero;
                if (target != null)
                {
                    beh = target.GetComponent<SoldierBehaviour>();
                    tDir = target.transform.position - FiringPosition.position;
                    if (TankLineOfSight(tDir))
                    {
                        tDir.Normalize();

                        GameObject exp = Instantiate(Explosion, target.transform.position, target.transform.rotation);

                        exp.GetComponent<AudioSource>().PlayOneShot(firingSound);


                        Destroy(exp, 5f);

                        beh.Health -= 100;
                    }
                    else
                    {
                        // Fire is left true here, so the shot is retried every frame until the
                        // line of sight clears.
                        return;
                    }
                }
                else
                    tDir = transform.forward;
                Fire = false;
                flash = Instantiate(TankMuzzleFlash,FiringPosition.position,FiringPosition.rotation);
				mortar = Instantiate (mortarPrefab, FiringPosition.position, FiringPosition.rotation);

				Rigidbody mortarRigid = mortar.GetComponent<Rigidbody>();
				mortarRigid.useGravity = true;
				mortarRigid.velocity = tDir * 5000;
				flash.transform.SetParent (FiringPosition);

				ParticleSystem par = flash.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>();

				// The flash lives as long as the start lifetime of the particle system on its
				// first child.
				Destroy(flash,par.startLifetime);
				time = Time.time;
			}
		}
			if(dd){
			time = Time.time;
			dd=false;
		}

		// The curve is sampled at seconds since the last shot divided by 3, so 1.5 s after firing
		// it reads the curve at 0.5.
		z = movement.Evaluate ((Time.time - time) / 3f);
		
		dir = transform.forward;
		// The offset is forward times curve value times 5, so a curve value of 0.2 places the
		// object 1 unit ahead of vPivot.
		dir = dir * z * 5f;
		
		
		d = vPivot.transform.position;
		movePos = d + dir;
		transform.position = movePos;
    
	}

    bool TankLineOfSight(Vector3 mDir)
    {
        Ray r = new Ray(FiringPosition.position, mDir);

        Debug.DrawLine(r.origin, r.direction*200f);

        RaycastHit hit;

        // Only the first collider within 200 units counts, so anything in between blocks the shot.
        if(Physics.Raycast(r,out hit, 200f))
        {
            if (hit.collider.tag == "Player")
                return true;
        }

        return false;
    }

    /// <summary>
    /// The direction runs from the turret to the player, but the ray is cast from FiringPosition.
    /// </summary>
    public bool LineOfSight(Transform turret)
    {
        Transform target = GameObject.FindWithTag("Player").transform;

        if (target != null)
        {
            Vector3 mDir = target.transform.position - turret.transform.position;

            return TankLineOfSight(mDir);
        }

        return false;
    }
}
