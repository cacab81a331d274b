using UnityEngine;

public class targetPositionToggling : MonoBehaviour {
    public Transform[] targets;
    public AISoldierTargetAquiring soldier;
    public NavMeshAgent ag;

	// Use this for initialization
	void Start () {

        // Every direct child becomes a standing point in hierarchy order; deeper children are
        // ignored.
        targets = new Transform[transform.childCount];

        for (int i = 0; i < targets.Length; i++)
        {
            targets[i] = transform.GetChild(i);
        }

        // soldier must be assigned in the inspector.
        soldier.ToggleStandingPoints = targets;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
