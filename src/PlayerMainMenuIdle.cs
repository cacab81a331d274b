using UnityEngine;

public class PlayerMainMenuIdle : MonoBehaviour {

	public GameObject[] guns;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Runs on every activation, so the visible gun follows the current "GunSelected" value. A
	/// missing key gives 0, the first gun.
	/// </summary>
	void OnEnable(){
		for (int i =0;i<guns.Length; i++) {
			if(i==PlayerPrefs.GetInt("GunSelected")){
				
				guns[i].SetActive(true);
			}else{
				
				guns[i].SetActive(false);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Fires the Animator's "change" trigger on this object.
	/// </summary>
	public void EndAnim(){
		GetComponent<Animator> ().SetTrigger ("change");
	}
}
