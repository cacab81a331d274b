using UnityEngine;

public class materialOffsetCircle : MonoBehaviour {

	Material mat;

	public float x, y;
	// to align with the circle.

	[Range(1,100)]
	public float speed = 1;

	// Use this for initialization
	void Start () {
		x = 0f;
		mat = GetComponent<MeshRenderer>().material;
	}
	
	// Update is called once per frame
	void Update () {
		// The step is per frame: at speed 1, going from 0 to 1 takes 2000 frames.
		x += 0.0005f*speed;

		if (x >= 1f)
			x = -0.7f; // to align the image on the circle.
		mat.mainTextureOffset = new Vector2(x,y);

	}
}
