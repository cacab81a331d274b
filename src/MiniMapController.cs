/*
 * Shows registered objects on a minimap. Each registration clones an icon image under the map, and
 * every frame each icon moves to its owner's offset from the Player-tagged object, with world x
 * and z scaled into local x and y. Static calls reach the controller found first by a scene
 * search, which is cached in a static field.
 */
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
			// Example: an owner 10 along x and 4 along z from the player, with scale 2, puts its
			// icon at local (20, 8, 0).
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
		MapObject m = new MapObject();
		m.owner = owner;
		m.icon = Instantiate(image, map.transform);
		map.mapObjects.Add(m);
	}

	public static void RemoveMapObject (GameObject owner) {
		MiniMapController map = Map();
		if (map == null)
			return;
		for (int i = map.mapObjects.Count - 1; i >= 0; i--) {
			if (map.mapObjects[i].owner == owner) {
				Destroy(map.mapObjects[i].icon.gameObject);
				map.mapObjects.RemoveAt(i);
			}
		}
	}
}
