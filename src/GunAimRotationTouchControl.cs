/*
 * Turns a finger drag on a UI area into gun aim rotation for the player. Pointer down records
 * which pointer owns the area and pointer up releases it. Each frame, myTouchVal scans
 * Input.touches for that finger and returns how far it moved since the previous frame. Once the
 * player's animator reports Aim, beginDraging is set and the movement is passed to
 * GunAimRotation2, scaled by the saved sensitivity preferences.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GunAimRotationTouchControl : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	public GameObject player;
	public TouchScreenVal touch;
	public bool beginDraging;
	public SoldierBehaviour playerBehavior;
	[Range(0f,3f)]
	public float sensitivity = 2;
	int touchId=-1;
	public float deltax;
	public float deltay;
	public Vector2 startPos;
	public Vector2 currPos;
	public bool dragging;
	public RectTransform rect;
	public Vector2 touchPosition;
	public float delta;
	public UnityStandardAssets.CrossPlatformInput.TouchPad pad;
	float sensX;
	float sensY;
	private Vector3 m_PreviousMouse;
	// Use this for initialization
	void Start () {
		beginDraging = false;
		// These are read as ints and act as percentages. With sensitivity 2 and a saved value of
		// 50, the factor passed on is 2*50/100 = 1, and a missing key reads as 0, giving a factor
		// of 0.
		sensX = PlayerPrefs.GetInt("AimXSensitivity");
		sensY = PlayerPrefs.GetInt ("AimYSensitivity");
		touchId = -1;
		pad = gameObject.GetComponent<UnityStandardAssets.CrossPlatformInput.TouchPad>();
		rect = gameObject.GetComponent<RectTransform> ();
	}
	
	// Update is called once per frame
	void Update () {
		if(player ==null)
		{
			player = GameObject.FindGameObjectWithTag("Player");
			playerBehavior = player.GetComponent<SoldierBehaviour>();
		}
		else
		{
			if(playerBehavior.m_Anim.GetBool("Aim"))
				beginDraging = true;
		}
		if(beginDraging)
		{
			Vector2 val = myTouchVal();
			Debug.Log("" + val.x + " " + val.y);
			playerBehavior.GunAimRotation2(val.x,val.y,sensitivity*sensX/100,sensitivity*sensY/100);
		}

	}
	Vector2 myTouchVal(){
		Vector2 ans = Vector2.zero;
		foreach (Touch touch in Input.touches) {
			if (touch.fingerId != touchId)
				continue;
			// Began or Stationary resets the anchor, so no movement is reported. Moved returns the
			// step since the previous position and then moves the anchor, so deltas do not pile up
			// across frames.
			if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary) {
				startPos = touch.position;
				currPos = startPos;
			} else if (touch.phase == TouchPhase.Moved) {
				currPos = touch.position;
				ans = currPos - startPos;
				startPos = currPos;
			} else if(touch.phase == TouchPhase.Canceled|| touch.phase == TouchPhase.Ended) {
				currPos = touch.position;
				startPos = touch.position;
			}
		}
		// Movements shorter than 0.1 pixels are dropped as jitter.
		if (ans.magnitude < .1f) {
			ans = Vector2.zero;
		}
		return ans;
	}
	void myAim(){
		
		Vector2 val = Vector2.zero;
		
		if (beginDraging) {
			if (dragging) {
				val = new Vector2(DeltaX(),DeltaY());
			}
			val.Normalize();
			int sign1 = -1;
			
			if (val.x >= 0) {
				sign1 = 1;
			} else {
				sign1 = -1;
			}	
			val.x = val.x * val.x;
			val.x *= sign1;
			if (val.y >= 0) {
				sign1 = 1;
			} else {
				sign1 = -1;
			}
			val.y = val.y * val.y;	
			val.y *= sign1;
			playerBehavior.GunAimRotation2 (val.x, val.y, sensitivity*sensX/100,sensitivity*sensY/100);
			
		}
	}
	public float DeltaY(){
		deltay = currPos.y - startPos.y;
		return currPos.y - startPos.y;
	}
	public float DeltaX(){
		deltax = currPos.x - startPos.x;
		return currPos.x - startPos.x;
	}

	public void OnPointerUp(PointerEventData data){
		dragging = false;
		touchId = -1;
	}
	public void OnPointerDown(PointerEventData data){
		dragging = true;
		touchId = data.pointerId;
	}
}
