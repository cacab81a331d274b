using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MiniMapController : MonoBehaviour {

	public float scale = 1f;
	private static MiniMapController instance;
	private List<MapObject> mapObjects = new List<MapObject>();
	private Transform player;

	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {
		foreach (MapObject m in mapObjects) {
			Vector3 d = m.owner.transform.position - player.position;
			m.icon.transform.localPosition = new Vector3(d.x * scale, d.z * scale, 0);
		}
	}

	// enemies may register before the minimap has started
	static MiniMapController Map () {
		if (instance == null)
			instance = FindObjectOfType(typeof(MiniMapController)) as MiniMapController;
		return instance;
	}

	public static void RegisterMapObject (GameObject owner, Image image) {
		MiniMapController map = Map();
		map.mapObjects.Add(new MapObject { owner = owner, icon = Instantiate(image, map.transform) });
	}

	public static void RemoveMapObject (GameObject owner) {
		MiniMapController map = Map();
		if (map == null)
			return;
		foreach (MapObject m in map.mapObjects.FindAll(o => o.owner == owner)) {
			Destroy(m.icon.gameObject);
			map.mapObjects.Remove(m);
		}
	}
}
