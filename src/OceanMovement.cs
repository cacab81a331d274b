using UnityEngine;

public class OceanMovement : MonoBehaviour {

	private Material mat;
	private MeshRenderer rend;
	public Texture[] oceanAnim;
	public int i;
	public int j;

	// Use this for initialization
	void Start () {
		rend = (MeshRenderer)GetComponent (typeof(MeshRenderer));
		mat = rend.material;
		
	}
	
	// Update is called once per frame
	void Update () {
		// The texture changes every sixth frame. Since i advances every frame, each swap skips
		// about six entries, wrapping at the end.
		if (j > 5) {
			j = 0;
			mat.mainTexture = oceanAnim [i];
		}
		
		j++;
		i++;
		
		if (i >= oceanAnim.Length) {
			i = 0;
		}
		
	}
}
