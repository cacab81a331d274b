using UnityEngine;

/// <summary>
/// Holds a MiniMapController reference and has no behaviour of its own.
/// </summary>
public class XPShowController : MonoBehaviour {


    public MiniMapController controller;
                          
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
