/*
 * Each physics step, pushes the near clip plane past anything between the camera and HeadPlayer,
 * and resets it to 0.3 when a ray from the screen centre at zero depth hits the Player first.
 */
using UnityEngine;

public class NearPlaneClipingCamera : MonoBehaviour
{
	public GameObject HeadPlayer;
	Vector3 startRay;
	Vector3 startPos;
	Camera cam;
	
	void Start ()
	{
		cam = GetComponent<Camera> ();
	}
	
	void FixedUpdate ()
	{
		startPos = cam.ScreenToWorldPoint (new Vector2 (Screen.width / 2, Screen.height / 2));
		startRay = cam.ScreenToWorldPoint (new Vector3 (Screen.width / 2, Screen.height / 2, cam.nearClipPlane));
		
		
		Ray r = new Ray (startRay, HeadPlayer.transform.position - startPos); 
		
		Ray r1 = new Ray (startPos, HeadPlayer.transform.position - startPos);
		
		
		RaycastHit hit1;
		if (Physics.Raycast (r1, out hit1, Vector3.Distance (startPos, HeadPlayer.transform.position))) {
			if (hit1.collider.tag == "Player")
				cam.nearClipPlane = 0.3f;
			
			cam.fieldOfView = 50;
			cam.nearClipPlane = Mathf.Clamp (cam.nearClipPlane, 0, 7);
			
		}
		
		RaycastHit hit;
		// Example: while a wall blocks both rays, the near plane goes 0.3, 0.8, 1.3 and on up to
		// the clamp of 7, and the field of view ends each step at 48.
		if (Physics.Raycast (r, out hit, Vector3.Distance (startRay, HeadPlayer.transform.position))) {
			
			if (hit.collider.tag != "Player")
				cam.nearClipPlane += 0.5f;
			
			cam.fieldOfView -= 2;
			cam.nearClipPlane = Mathf.Clamp (cam.nearClipPlane, 0, 7);
		}
		
		
	}
	
}
