using UnityEngine;
using UnityEngine.UI;

public class makeMapObject : MonoBehaviour {

    public Image image;
    // Use this for initialization

        
	void OnEnable () {
        // Registers on every enable, as it is removed on every disable.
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
