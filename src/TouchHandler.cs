/*
 * Turns finger drags on this UI element into rotation of the "Player"-tagged object. A
 * pointer-down records which finger to follow, and each frame Update reads how far that finger
 * moved since the previous frame. That movement is scaled by the sensitivities, composed into a
 * target rotation and applied directly to the player. Releasing the pointer clears the finger id,
 * so no further movement is read. Start seeds the target rotation from the player's current one,
 * so turning begins from where the player already faces.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchHandler : MonoBehaviour, IPointerUpHandler,IPointerDownHandler  {

	public Transform player;
	[Range(0,3)]
	public float sensitivity=2;
    public TouchScreenVal touch;
    public bool beginDraging;
	public float deltax;
	public float deltay;
    public Vector2 startPos;
    public Vector2 currPos;
    public bool dragging;
    public RectTransform rect;
    public Vector2 touchPosition;
    public float delta;
    private int touchId = -1;
    public float sensX, sensY;

	private Vector3 m_PreviousMouse;
	private Quaternion m_CharacterTargetRot;
    public bool isdragging;
	// Use this for initialization
	void Start () {
        QualitySettings.vSyncCount = 1;
		beginDraging = true;
        touchId = -1;
		player = GameObject.FindGameObjectWithTag ("Player").transform;
        rect = gameObject.GetComponent<RectTransform>();
		InitialRot (player.transform);
	}
	
	// Update is called once per frame
	void Update () {
		if (beginDraging) { 
            Vector2 v = myTouchVal();
            Debug.Log(""+v.x +" "+v.y);
			// The effective scale is sensitivity times sensX over 100, so with sensitivity 2 and
			// sensX 50 each pixel of drag turns 1 degree.
			LookRotation (v.x, v.y, sensitivity*sensX/100f, sensitivity*sensY/100f);
		}
	}

    Vector2 myTouchVal()
    {
        Vector2 val = Vector2.zero;
        // A touchId of -1 means no finger is being followed, and the result stays zero.
        if (touchId != -1)
        {
            foreach (Touch touch in Input.touches)
            {
                // The pointerId from OnPointerDown is the fingerId of the touch that is read.
                if (touch.fingerId != touchId)
                    continue;
                // Began and Stationary reset the reference point, so a pause in the drag produces
                // no movement.
                if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary)
                {
                    startPos = touch.position;
                    currPos = startPos;
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    currPos = touch.position;
                    // startPos moves forward with every Moved sample, so val is the movement since
                    // the last frame, not since the touch began.
                    val = currPos - startPos;
                    startPos = currPos;
                }
                else if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
                {
                    currPos = touch.position;
                    startPos = touch.position;
                }
            }
        }

        // Movements shorter than 0.1 pixels are dropped as noise.
        if (val.magnitude < 0.1f)
            val = Vector2.zero;

        return val;
    }

    void myAim()
    {
        Vector2 val = Vector2.zero;
        if (beginDraging)
        { 
            if (dragging)
            {
                val = new Vector2(DeltaX(),DeltaY());
            }
            // Each normalized component is squared with its sign kept, so a drag of (3, 4)
            // normalizes to (0.6, 0.8) and becomes (0.36, 0.64).
            val.Normalize();
            int sign = -1;
            if (val.x >= 0)
                sign = 1;
            else
                sign = -1;
            val.x *= val.x;
            val.x *= sign;

            if (val.y >= 0)
                sign = 1;
            else
                sign = -1;
            val.y *= val.y;
            val.y *= sign;

            LookRotation(val.x, val.y, sensitivity * sensX / 100f, sensitivity * sensY / 100f);
        }
    }

    public float DeltaY()
    {
        deltay = currPos.y - startPos.y;
        return currPos.y - startPos.y;
    }

    public float DeltaX()
    {
        deltax = currPos.x - startPos.x;
        return currPos.x - startPos.x;
    }

	public void InitialRot(Transform character)
	{
		m_CharacterTargetRot = character.localRotation;
	}

	public void LookRotation (float valx,float valy,float sensitivityX,float sensitivityY)
	{
        // Horizontal drag becomes yaw and vertical drag becomes pitch, and each uses the
        // opposite-named sensitivity parameter.
        float yRot = valx * sensitivityY;
        float xRot = valy * sensitivityX;

        // While no drag is active, the target is rebuilt from its Euler x and y, which removes any
        // roll.
        if(isdragging)
		m_CharacterTargetRot *= Quaternion.Euler (-xRot, yRot, 0f);
        else
		m_CharacterTargetRot =  Quaternion.Euler (m_CharacterTargetRot.eulerAngles.x, m_CharacterTargetRot.eulerAngles.y, 0);
		
				
		// This clamps the quaternion's x component rather than an angle; with no yaw or roll, 0.6
		// corresponds to roughly 74 degrees of pitch.
		m_CharacterTargetRot.x = Mathf.Clamp (m_CharacterTargetRot.x, -0.6f,0.6f);

		player.localRotation = Quaternion.Slerp (player.localRotation, m_CharacterTargetRot,0f);
        // The player takes the target rotation at once each call, with no smoothing.
        player.localRotation = m_CharacterTargetRot;
       
        
	}

	public void OnPointerUp(PointerEventData data){
   		isdragging = false;
        dragging = false;
        touchId = -1;
	}

	public void OnPointerDown(PointerEventData data)
    {
        isdragging = true;
        dragging = true;
        // Stores which finger myTouchVal should follow.
        touchId = data.pointerId;
	}
}
