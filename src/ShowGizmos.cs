using UnityEngine;

public class ShowGizmos : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Marks the object in the Scene view with a red 1-unit cube. Gizmos draw only in the editor.
	/// </summary>
	void OnDrawGizmos(){
		Gizmos.color = Color.red;
		Gizmos.DrawCube (transform.position, new Vector3 (1, 1, 1));
	}
}
