using UnityEngine;
using UnityEngine.SceneManagement;

public class TestMainMenu : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
		// Keeps the screen from dimming during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	
	public void LoadScene(int i)
	{
		// Index 0 means quit, so this never loads the scene at build index 0.
		if(i==0)
	        Application.Quit();
         else
        SceneManager.LoadScene(i);
        	
	}
}
