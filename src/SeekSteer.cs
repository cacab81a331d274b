using UnityEngine;

public class SeekSteer : MonoBehaviour {
	
	
	//Adding of Variables
	//Range for to detect how close the AI has to be to be said to seek the Player
	[Range(5f, 30f)] public float Range = 5f;
	
	//Speed for the AI to check how speed of Seeking
	[Range(0f, 100f)] public float speed = 1f;
	public Transform Ways;
	private Transform[] wayPoints;
	public int startPoint = 0;
	public int NextWayPoint;
	public int NumberFromEndPoint;
	public int EndPoint;
	public bool driving = false;
	
	
	//Target AI is going towards
	private Transform TargetWayPoint;
	//Rigidbody
	private Rigidbody body;
	
	//Transform
	private Transform myTransform;
	
	//NavMeshAgent
	private NavMeshAgent agent;
	
	//Start Function
	public void Start()
	{

		agent = gameObject.GetComponent<NavMeshAgent>();
		// Targeting its own position keeps the agent still until driving starts.
		agent.SetDestination (this.transform.position);
		// Range serves as both the stopping distance and the radius at which a waypoint counts as
		// reached.
		agent.stoppingDistance = Range;
		
		agent.speed = speed;

		if (Ways != null) {

						// So that target is first waypoint in array
						wayPoints = Ways.gameObject.GetComponentsInChildren<Transform>();

						// GetComponentsInChildren includes Ways itself at index 0. For example,
						// Ways with 5 children gives 6 entries, and NumberFromEndPoint 1 makes
						// EndPoint 4.
						EndPoint = wayPoints.Length - 1 - NumberFromEndPoint;
						TargetWayPoint = wayPoints [startPoint];

						NextWayPoint = startPoint + 1;

						// stop from going over the array index number and causing an error
						NextWayPoint = Mathf.Clamp (NextWayPoint, 0, (wayPoints.Length - 1));
						// EndPoint never falls below startPoint or past the last index.
						EndPoint = Mathf.Clamp (EndPoint, startPoint, (wayPoints.Length - 1));
				}
		
		
		//Getting Components
		body = gameObject.GetComponent<Rigidbody>();
		myTransform = transform;
		
	}
	
	
	//FixedUpdate Function
	public void FixedUpdate()
	{

		if (Ways != null && NextWayPoint <= EndPoint) {
			if (Vector3.Distance (myTransform.position, wayPoints [NextWayPoint].position) <= Range) {

						NextWayPoint += 1;//set to next wayPoint
				
						}
		
			if (driving && NextWayPoint <= EndPoint) {
			
				NextWayPoint = Mathf.Clamp (NextWayPoint, 0, (EndPoint));

				agent.SetDestination (wayPoints[NextWayPoint].position);

			} else {
				// Past EndPoint, or whenever driving is off, the agent is disabled. Nothing here
				// enables it again.
				driving = false;
				agent.enabled = false;
			}
		}
	}
}
