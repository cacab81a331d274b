using UnityEngine;
using UnityEngine.UI;

public class makeMapObject : MonoBehaviour {

    public Image image;
    // Use this for initialization

        
	void Start () {
        // Registers only in Start but is removed on every disable, so re-enabling does not
        // register it again.
        MiniMapController.RegisterMapObject(gameObject, image);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDisable()
    {
        MiniMapController.RemoveMapObject(gameObject);
    }
}
