/*
 * Offers up to two revivals through a rewarded video when the player dies. While health is at or
 * below zero and fewer than two rewards have been given, Update keeps the death animation, pauses
 * the XP animator, and shows the reward button when AdsCaller reports a video. When
 * AdsCaller.watched turns true, it calls FireEnd and giveReward.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardVideoAds : MonoBehaviour {

	public SoldierBehaviour myPlayer;
	public GameObject rewardBut;
	public InGameCanvasMenuManager manager;
	public bool isHealth;
	private int rewardCounter;

	private SoundManager m;
	// Use this for initialization
	void Start () {

		rewardCounter = 0;
	
		if (myPlayer == null)
			myPlayer = GameObject.FindGameObjectWithTag ("Player").GetComponent<SoldierBehaviour> ();

		isHealth = false;
		m = (SoundManager)FindObjectOfType(typeof(SoundManager));
	}
	
	// Update is called once per frame
	void Update () {
		if(myPlayer.Health <= 0 && isHealth==false && myPlayer.gameObject.tag == "Player" && rewardCounter < 2){

			if(!myPlayer.m_Anim.GetBool("Death")){
						myPlayer.m_Anim.SetBool("Death",true);
			}

			if(manager.XP.GetComponent<Animator>().enabled == true)
				manager.XP.GetComponent<Animator>().enabled = false;

			if(AdsCaller.availibleVideo)
				rewardBut.gameObject.SetActive(true);
			else
				rewardBut.gameObject.SetActive(false);



			if(AdsCaller.watched){
				
				Debug.Log("Watched");
				manager.FireEnd();
				AdsCaller.watched = false;
				isHealth = true;
				giveReward();
				
			}
		}
	}

	public void watchRewardVideo(){

		m.buttonClick ();

		// This only raises the shared AdsCaller.watch flag; the reward comes later, when Update
		// sees AdsCaller.watched.
		AdsCaller.watch = true;
		

		// Change button colour back to normal
		manager.FireButton.GetComponent<Image>().color = Color.white;
		
	}

	void giveReward(){

		rewardCounter++;
		
		// After the second reward the counter reaches 2, the button hides, and Update's
		// rewardCounter < 2 test stops any further offer.
		if (rewardCounter == 2)
			rewardBut.gameObject.SetActive (false);

		myPlayer.onceDeath = false;
		myPlayer.TestDeath = false;
		manager.hud.SetActive (true);
		manager.levelClearPopUp.SetActive (false);
		manager.gameOverMenu.SetActive (false);
		isHealth = false;
		InGameCanvasMenuManager.once = false;
		myPlayer.Health = 40;

		manager.XP.GetComponent<Animator> ().enabled = true;

		if(myPlayer.Health > 0 && myPlayer.gameObject.tag == "Player"){

			myPlayer.m_Anim.SetBool("Death",false);
		}
	}
}
