/*
 * Aims a turret at the "Player"-tagged object and has its TankFiringScript fire at it. Within 200
 * units it turns to face the player on the horizontal plane; otherwise it eases back to its
 * starting rotation. Within 180 units and with line of sight it requests a shot every physics
 * step, until the player's health reaches zero, after which it stops aiming and firing.
 */
using UnityEngine;


public class TargetPlayerTank : MonoBehaviour {

    public Transform target;
    public Transform tank;

    public bool onceFire;
    public Vector3 forwardDir;

    Quaternion startRotation;

    public bool once, dead, pdead;
    TankFiringScript firingScript;


    void Start()
    {
        firingScript = gameObject.GetComponent<TankFiringScript>();
        target = GameObject.FindWithTag("Player").transform;
        tank = transform.parent;
        forwardDir = transform.forward;
        startRotation = transform.localRotation;
        dead = false;
    }

    void FixedUpdate()
    {
        if (!dead)
        {
            float dist = Vector3.Distance(tank.position, target.position);
            if ( dist < 200 && (!pdead))
            {
                Vector3 lookPos = target.position;
                // Keeping the turret's own height means LookAt only turns it around the vertical
                // axis.
                lookPos.y = transform.position.y;
                transform.LookAt(lookPos);
            }
            else
                transform.localRotation = Quaternion.Slerp(transform.localRotation, startRotation, Time.deltaTime * 10.0f);

            if (dist < 180f && (!onceFire) && firingScript.LineOfSight(transform))
            {
                firingScript.target = target.gameObject;
                firingScript.Fire = true;
                SoldierBehaviour bh = target.gameObject.GetComponent<SoldierBehaviour>();
                // Once the player is dead the pending request is cancelled, and onceFire and pdead
                // stop any further firing or aiming.
                if (bh.Health <=0)
                {
                    pdead = true;
                    onceFire = true;
                    firingScript.Fire = false;
                }
            }

        }
    }
}
