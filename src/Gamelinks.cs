using UnityEngine;

public class Gamelinks : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void BmxCombats(){
		
		Application.OpenURL("market://details?id=com.example.app1");
		
	}
	public void Kungfu(){
		
		Application.OpenURL("market://details?id=com.example.app2");
		
	}
	
	public void MonsterBeast(){
		
		Application.OpenURL("market://details?id=com.example.app3");
		
	}
}
