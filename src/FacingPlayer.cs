/*
 * Keeps a health bar facing the player on the horizontal plane and fills it from the parent
 * soldier's Health, with 100 as full; until a Player-tagged object exists, it only searches for
 * one.
 */
using UnityEngine;
public class FacingPlayer : MonoBehaviour {

	public GameObject player;
	public SoldierBehaviour behavior;
	public UnityEngine.UI.Image health;
	// Use this for initialization
	void Start () {
		behavior = GetComponentInParent<SoldierBehaviour> ();
		if(health==null)
			health = transform.GetChild(0).GetComponent<UnityEngine.UI.Image>();
	}
	
	// Update is called once per frame
	void Update () {
		if(player==null)
		{
			player = GameObject.FindWithTag("Player");
		}
		else
		{
			health.fillAmount = Mathf.Clamp(behavior.Health/100f,0,100);
			Vector3 characterforward = player.transform.position-this.transform.position;
			
			this.transform.forward = new Vector3(characterforward.x,0,characterforward.z); 
		}
	}
}
