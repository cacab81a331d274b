/*
 * Runs the results screen after a level ends. Once the level is cleared or the game-over menu
 * shows, Update saves unlocks, XP and coins a single time, then plays counting stages in turn. The
 * stage index i and the next flag hand control between Update and the coroutines: each coroutine
 * sets next and increments i when it finishes. Any key sets end, which cuts waits short and jumps
 * counts to their totals.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

/// <summary>
/// One results row. The GameObject-only constructor reads its parts from child indexes 0, 1, 2 and
/// 4, so the prefab's child order must match.
/// </summary>
[System.Serializable]
public struct xpAssignment
{
	public GameObject gameObject;
	public GameObject heading ;
	public Text amount;
	public GameObject XPmultiplier;
	public GameObject DollarMultiplier;
	public xpAssignment(GameObject h,GameObject a,GameObject x,GameObject o,GameObject d)
	{
		gameObject = o;
		heading = h;
		amount = a.GetComponent<Text> ();
		XPmultiplier = x;
		DollarMultiplier = d;
	}
	public xpAssignment(GameObject obj)
	{
		
		gameObject = obj;
		heading = obj.transform.GetChild (0).gameObject;
		amount = obj.transform.GetChild (1).GetComponent<Text> ();
		XPmultiplier = obj.transform.GetChild (2).gameObject;
		DollarMultiplier = obj.transform.GetChild (4).gameObject;
	}
};
public class LevelClearGameOverScript : MonoBehaviour {
	// Use this for initialization
	private bool gameOver;
	public GameObject killXp;
	public GameObject headShotXp;
	public GameObject accuracyXp;
	public Text TotalXP;
	InGameCanvasMenuManager manager;
	public Slider XP;
	public Text Rank;
	public Text Coins;
	public xpAssignment xpKill;
	public xpAssignment xpHeadShot;
	public xpAssignment xpAccuracy;
	bool once;
	/// <summary>
	/// Saved XP read in Start, before this level's gain is added.
	/// </summary>
	int x;

	int i;
	bool next;
	int totalCoins;
	SoundManager m ;
	bool end;
	void Start () {
		totalCoins = 0;
		end = false;
		once = false;
		i = 0;
		if (PlayerPrefs.HasKey ("Coins") == false) {
			PlayerPrefs.SetInt ("Coins",0);
		}
		xpKill = new xpAssignment (killXp);
		xpHeadShot = new xpAssignment (headShotXp);
		xpAccuracy = new xpAssignment (accuracyXp);
		manager = (InGameCanvasMenuManager)FindObjectOfType(typeof(InGameCanvasMenuManager));
		x = PlayerPrefs.GetInt ("XPLevel");
		XP.minValue = RankXPLevel.prevMaxRankXP (x);
		XP.maxValue = RankXPLevel.currentMaxRankXP (x);
		XP.value = x;
		Rank.text = "" + RankXPLevel.RankLevel (x);
		m = (SoundManager)FindObjectOfType(typeof(SoundManager));
	}
	/// <summary>
	/// StartCoroutine runs the nested call up to its first yield at once, so the count climbs to
	/// total without waiting between steps, then pauses 0.2 s before handing on.
	/// </summary>
	public IEnumerator incrementDisplayafterSeconds(float time,int maxAmount,int value,xpAssignment xp,int total)
	{
		// The row is identified by its GameObject: kills show "value / max", headshots a bare
		// number and accuracy a percentage.
		if(xp.gameObject == xpKill.gameObject)
			xp.amount.text = ""+value + " / " + maxAmount;
		else if(xp.gameObject == xpHeadShot.gameObject)
			xp.amount.text = ""+value;
		else if(xp.gameObject == xpAccuracy.gameObject)
			xp.amount.text = ""+value + "%";

		int nextValue = value + 1;
		if (nextValue > total) 
		{
			yield return new WaitForSeconds (0.2f);
			next = true;
			m.buttonClick ();
			i++;
			xp.XPmultiplier.GetComponent<Animator> ().SetTrigger ("on");
			if(!gameOver)
				xp.DollarMultiplier.GetComponent<Animator> ().SetTrigger ("on");
			yield break;
		} 
		StartCoroutine (incrementDisplayafterSeconds (time , maxAmount,nextValue, xp,total));
	}
	/// <summary>
	/// Counts up in steps of 3 and ends on the total. For example, a total of 10 shows 0, 3, 6, 9
	/// and 10. x is the XP read in Start, before this level's gain was saved, so the bar moves up
	/// from the old total.
	/// </summary>
	public IEnumerator incrementValueText(float time,int value,Text xp,int total)
	{
		
		// Bounds are recomputed from the new XP on each step, so crossing a rank limit moves the
		// bar into the next rank's range and fires the rank's "changed" trigger.
		XP.value = x + value;
		XP.maxValue = RankXPLevel.currentMaxRankXP((int)XP.value);
		XP.minValue = RankXPLevel.prevMaxRankXP((int)XP.value);
		if (RankXPLevel.RankLevel ((int)XP.value).ToString () != Rank.text) {
			Rank.text = "" + RankXPLevel.RankLevel((int)XP.value);
			Rank.GetComponentInParent<Animator> ().SetTrigger ("changed");
		}

		if(!end)
		yield return StartCoroutine(waitForRealSeconds(Time.deltaTime/15));
		xp.text = ""+value + " XP" ;

		// A total of 0 sets nextValue to 3 on the first step, so the stage shows 0 XP and ends.
		int nextValue = value == total ? total + 3 : Mathf.Min (value + 3, total);
		if (end) {
			xp.text = "" + total + " XP";
			nextValue = total + 3;
		}
		m.PlayOneShot (m.xpLevel);

		if (nextValue > total) 
		{
			yield return new WaitForSeconds (0.2f);
			m.buttonClick ();
			next = true;
			i++;
			yield break;
		} 
		StartCoroutine(incrementValueText(time,nextValue,xp,total));
	}
	public IEnumerator incrementValueText2(float time,int value,Text xp,int total)
	{			
		// Counts dollars in steps of 10. A total of 30 shows 0, 10, 20 and 30, then waits 1 s
		// before the next stage.
		yield return StartCoroutine(waitForRealSeconds(Time.deltaTime/10));
		xp.text = ""+value + " $" ;
		int nextValue = value + 10;
		if (end) 
		{
			xp.text = "" + total + " $";
			nextValue = total + 10;
		}
		if (nextValue > total) 
		{
			yield return new WaitForSeconds (1f);
			next = true;
			i++;
			yield break;
		} 
		StartCoroutine(incrementValueText2(time,nextValue,xp,total));
	}

	private IEnumerator waitForRealSeconds( float WaitTime ) 
	{
		// Real time keeps the wait independent of Time.timeScale, and the wait ends early once end
		// is set.
		float time = Time.realtimeSinceStartup;

		while( Time.realtimeSinceStartup < time + WaitTime && !end )
		{
			yield return null;
		}
	}
	void Update () {
	
		// Runs once per scene. levelClear is checked first, so it wins if the game-over menu is
		// also active.
		if (!once )
			{

			if (manager.levelClear || manager.gameOverMenu.activeSelf) {
				Scene s = SceneManager.GetActiveScene ();
				if (manager.levelClear) {
					// Unlocks up to the next build index and never lowers a higher saved value.
					if (PlayerPrefs.GetInt ("LevelsUnlocked") < s.buildIndex + 1) {
						PlayerPrefs.SetInt ("LevelsUnlocked", s.buildIndex + 1);
					}
					AdsCaller.showInterstitial = true;
					GameObject.Find ("SoundManager").GetComponent<AdsCaller> ().destroybanner ();
				} else {
					gameOver = true;
					AdsCaller.showInterstitial = true;
					GameObject.Find ("SoundManager").GetComponent<AdsCaller> ().destroybanner ();
				}
				if (manager.levelClear) {
					m.PlayOneShot (m.LevelClearSound);
				} else	m.PlayOneShot (m.GameOverSound);
				
				once = true;
				next = true;

				// Coins are ten times the sum of the three XP totals, so 12 + 6 + 4 = 22 gives 220
				// coins. They are added to saved Coins only on a level clear.
				totalCoins = (manager.TotalKillXp+manager.TotalHeadShotXp+manager.TotalAccuracyXp) * 10;	
				PlayerPrefs.SetInt ("XPLevel",  PlayerPrefs.GetInt("XPLevel")+ manager.totalXpAchieved);
				if (!gameOver) {
					PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + totalCoins);
				}
			}
		}
		if (Input.anyKeyDown) {
			end = true;
		}
		
		if (next) 
		{
			next = false;
			if (i == 0)
			{	
				// The kill count shown is TotalKillXp / 5 in integer division, so 23 gives 4.
				StartCoroutine(incrementDisplayafterSeconds (0.3f,manager.totalEnemies,0,xpKill,manager.TotalKillXp/5));
				//kills per level
			}
			
			else if (i == 1)
			{
				
				StartCoroutine (incrementDisplayafterSeconds (0.3f, manager.totalEnemies, 0, xpHeadShot, manager.totalHeadShots));

			}
			else if (i == 2)
			{

				StartCoroutine(incrementDisplayafterSeconds (0.1f,100,0,xpAccuracy,manager.AccuracyPercentage));
			}
			else if(i==3)
			{
				// On game over, i stops at 4, because stage 4 requires a level clear.
				StartCoroutine(incrementValueText (3f/manager.totalXpAchieved,0,TotalXP,manager.totalXpAchieved));

			}
			else if(i==4 && !gameOver)
			{
				StartCoroutine(incrementValueText2 (Time.deltaTime,0,Coins,totalCoins));
			}

		}
	}

}
