/*
 * Drives the in-level HUD and menus and relays button presses to the player's SoldierBehaviour.
 * Start loads medic, grenade and magazine stock from PlayerPrefs, seeding 1, 3 and 60 the first
 * time, then resets XP tallies and menus, counts enemies and applies per-level loadouts. Update
 * refreshes counters, the health bar and button visibility, shows a one-time GAME OVER or LEVEL
 * CLEAR pop-up, and computes XP while a result is showing. Button handlers set flags on the
 * player, spend and save stock, or change scenes and time scale.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class InGameCanvasMenuManager : MonoBehaviour {
    public static bool gameOver;
    public static bool action;

    public Text GrenadeAmountText;
	public Text MedicAmountText;
	public Text MagazineAmountText;
	public Text XP;
	public Image GunAim;
	public Image Health;
	public SoldierBehaviour player;
	public GameObject FireButton;
	public GameObject GrenadeThrowButton;
	public Image DamageDirection;
	public Vector3 Target;
	public bool targetinAir;
    public GameObject obj;
	public bool levelClear;
	public GameObject nextLevelLastScene;
	public GameObject hud;
	public GameObject pauseMenu;
	public GameObject gameOverMenu;
	public GameObject levelClearMenu;
	public SoldierBehaviour sold;
	public Sprite Standing;
	public Sprite Crouching;
	public Image toggleCrouch;
	public int totalXpAchieved;
	public int totalHeadShots;
	public int AccuracyPercentage;
	public int totalEnemies;
    public int TotalKillXp;
	public int TotalHeadShotXp;
	public int TotalAccuracyXp;
	public int numberOfMedicKitAvailable;
	public int numberOfMagzineAvailable;
	public int GrenadeAmountAvailable;
	private SoundManager m;
    public GameObject levelClearPopUp;

    /// <summary>
    /// Both end paths share this flag, so only the first to fire shows the pop-up. Start clears it
    /// because a static value outlives a scene reload.
    /// </summary>
    public static bool once = false;
    public GameObject noAmmo;
    // Use this for initialization
    void Start () {
        action = false;
		m = FindObjectOfType (typeof(SoundManager)) as SoundManager;
		if (!PlayerPrefs.HasKey ("MedicAmount")) 
		{
			PlayerPrefs.SetInt("MedicAmount",1);
		}
		numberOfMedicKitAvailable = PlayerPrefs.GetInt("MedicAmount");
		if (!PlayerPrefs.HasKey ("GrenadeAmount")) 
		{
			PlayerPrefs.SetInt("GrenadeAmount",3);
		}
		GrenadeAmountAvailable = PlayerPrefs.GetInt("GrenadeAmount");
		if (!PlayerPrefs.HasKey ("MagzineAmount")) 
		{
			PlayerPrefs.SetInt("MagzineAmount",60);
		}
		numberOfMagzineAvailable = PlayerPrefs.GetInt("MagzineAmount");
		AccuracyPercentage = 0;
		once  = false;
		TotalKillXp = 0;
		TotalHeadShotXp = 0;
		TotalAccuracyXp = 0;
		totalHeadShots = 0;
		totalXpAchieved = 0;
		// Time.timeScale also survives scene loads, and PauseButton leaves it at 0, so each level
		// starts by restoring normal speed.
		Time.timeScale = 1;
		gameOver = false;
		FireButton.SetActive(false);
		Scene scen = SceneManager.GetActiveScene ();
		if (scen.name == "Level19") {
			nextLevelLastScene.SetActive (false);
		}
		GrenadeThrowButton.SetActive (false);
		Target = Vector3.zero;
		targetinAir = false;
		hud.SetActive (true);
		pauseMenu.SetActive (false);
		gameOverMenu.SetActive (false);
		levelClearMenu.SetActive (false);
		if(player == null)
		{
			player = GameObject.FindWithTag("Player").GetComponent<SoldierBehaviour>();
		}
		// Build indexes 3 and 9 use fixed enemy totals instead of counting Enemy-tagged objects at
		// load.
		if(scen.buildIndex ==3){
			totalEnemies = 10;
		}else if(scen.buildIndex ==9){
			totalEnemies = 8;
		}
		else
			totalEnemies = GameObject.FindGameObjectsWithTag("Enemy").Length;
		// The Level18 and Level17 loadouts change only the in-memory counts. They reach
		// PlayerPrefs when stock is spent, so throwing once in Level18 saves 19 grenades. In
		// Level18, a medic stock above 5 is kept as it is.
		if(scen.name =="Level18"){
			numberOfMagzineAvailable = 0;
			player.bulletsInClip = 0;
			GrenadeAmountAvailable = 20;
			if(numberOfMedicKitAvailable>5)
				return;
			numberOfMedicKitAvailable = 5;
		}
		else if(scen.name =="Level17"){
			numberOfMagzineAvailable = 0;
			player.bulletsInClip = 0;
			GrenadeAmountAvailable = 0;
		}

    }
	
	// Update is called once per frame
	void Update () {
		// H sets grenade and medic stock to 4, both in memory and in PlayerPrefs.
		if(Input.GetKeyDown(KeyCode.H)){
			PlayerPrefs.SetInt("GrenadeAmount",4);
			GrenadeAmountAvailable = 4;
			PlayerPrefs.SetInt("MedicAmount",4);			
			numberOfMedicKitAvailable = 4;
		}

		GrenadeAmountText.text = "" + GrenadeAmountAvailable;
		MedicAmountText.text = "" + numberOfMedicKitAvailable;
		MagazineAmountText.text = "" + player.bulletsInClip + "/" + numberOfMagzineAvailable;
		RankXPLevel.RankLevel (0);
		if(player == null)
		{
			player = GameObject.FindWithTag("Player").GetComponent<SoldierBehaviour>();
		}
		else 
		{
			Health.fillAmount = Mathf.Clamp(player.Health/100f,0,1);
			FireButton.SetActive(player.m_Anim.GetBool("Aim"));
			GrenadeThrowButton.SetActive (player.m_Anim.GetBool("Aim"));
			toggleCrouch.sprite = player.m_Anim.GetBool("Crouch")?Crouching:Standing;
		}
		
		if(sold==null)
		{
			sold = GameObject.FindWithTag("Player").GetComponent<SoldierBehaviour>();
		}
		else if(sold.Health<=0 || gameOver)
		{
            if (!once)
            {
                once = true;
                hud.SetActive(false);
                levelClearPopUp.SetActive(true);
                levelClearPopUp.GetComponentInChildren<Text>().text = "GAME OVER";
                GetComponent<Animator>().SetTrigger("change");
            }
			
		}
		// While the level is clear or the game-over menu is open, XP is recomputed each frame as
		// kill XP plus 15 per head shot plus the accuracy percentage. The total is then multiplied
		// by RankXPLevel.RankLevel of that sum plus the saved XPLevel.
		if(levelClear||gameOverMenu.activeSelf)
		{
			int xp = PlayerPrefs.GetInt("XPLevel");
			TotalHeadShotXp = totalHeadShots*15;
			// With no shots fired, accuracy is 0 rather than a division by zero; 30 hits from 40
			// shots gives 75 accuracy XP.
			float BulletUsageAccuracy = player.TotalShotsFired > 0 ? (float)player.OnTargetShots/player.TotalShotsFired : 0f;
			AccuracyPercentage = (int)(BulletUsageAccuracy*100);
			TotalAccuracyXp = AccuracyPercentage;
			totalXpAchieved = TotalKillXp + TotalHeadShotXp + TotalAccuracyXp;
			totalXpAchieved*= RankXPLevel.RankLevel(totalXpAchieved+xp);
		}
		if(levelClear&&!once)
        {
            once = true;
			hud.SetActive(false);
			levelClearPopUp.SetActive(true);
            levelClearPopUp.GetComponentInChildren<Text>().text = "LEVEL CLEAR";
            GetComponent<Animator>().SetTrigger("change");
          
        }
	}
	public void timeScale(){
		Time.timeScale = 0;
	}
	/// <summary>
	/// Casts a ray from the camera through the on-screen crosshair. A hit within 2000 units becomes
	/// the target; otherwise the target is a point 40 units along the ray, and targetinAir tells
	/// callers it is not on a surface.
	/// </summary>
	public Vector3 GrenadeTarget()
	{
		Ray ray = RectTransformUtility.ScreenPointToRay(Camera.main,GunAim.transform.position);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, 2000))
		{
			Vector3 target = hit.point;
			targetinAir = false;
			return target;
		}
		else{
			Vector3 target = ray.origin + 40 * ray.direction;
			targetinAir = true;
			return target;
		}
	}
	public void MedicUse() 
	{
		if(m!=null)
			m.buttonClick();
		// Heals 45 and caps Health at 100, so a player at 80 ends at 100 and still uses a whole
		// kit. The reduced count is saved at once.
		if(numberOfMedicKitAvailable>0 && player.Health<100)
		{
			player.Health +=  45;
			numberOfMedicKitAvailable-- ;
			PlayerPrefs.SetInt("MedicAmount",numberOfMedicKitAvailable);
			numberOfMedicKitAvailable = Mathf.Clamp(numberOfMedicKitAvailable,0,numberOfMedicKitAvailable);
			if(player.Health>100)
				player.Health = 100;
		}
	}
	public void GrenadeUse() 
	{
		if(m!=null)
			m.buttonClick();
		// Refuses while a throw animation is running, so one press spends one grenade.
		// GrenadeThrow sets the player's throw flag and aims at GrenadeTarget.
		if(GrenadeAmountAvailable>0 && !player.m_Anim.GetBool("ThrowGrenade"))
		{
			GrenadeThrow();
			GrenadeAmountAvailable -- ;
			GrenadeAmountAvailable = Mathf.Clamp(GrenadeAmountAvailable,0,GrenadeAmountAvailable);
			PlayerPrefs.SetInt("GrenadeAmount",GrenadeAmountAvailable);
		}
	}

    public void ActionButton() {
        action = true;
    }
	public void AimToggle() 
	{
		if(m!=null)
			m.buttonClick();
		if(player!=null)
		{
			player.m_Anim.SetBool("Aim", !player.m_Anim.GetBool("Aim"));
		}
	}
	public void FireBegin()
	{
		if(player!=null)
		{
			player.firing = true;
		}
	}
	public void FireEnd(){
		if(player!=null)
		{
			player.firing = false;
		}
	}
	public void Reloading(){
		// Reloading needs spare magazines and no grenade throw in progress. With no spares and an
		// empty clip, the no-ammo notice shows for 2 seconds instead.
		if(player!=null&&!player.m_Anim.GetBool("ThrowGrenade")&&numberOfMagzineAvailable>0)
		{
			player.reloading = true;
		}
		else if (numberOfMagzineAvailable <= 0 && player.bulletsInClip==0)
		{
			noAmmo.gameObject.SetActive (true);
			Invoke ("emptyNoAmmo", 2);
		}
	}
	void emptyNoAmmo(){
		noAmmo.gameObject.SetActive (false);
	}
	public void GrenadeThrow() 
	{
		if(m!=null)
			m.buttonClick();
		if(player!=null)
		{
			player.ThrowGrenade = true;
			Target = GrenadeTarget();
		}
	}
	public void CrouchToggle() 
	{
		if(m!=null)
			m.buttonClick();
		if(player!=null)
		{
			player.toggleCrouch = true;
		}
	}
	
	public void ResumeButton()
	{
		if(m!=null)
			m.buttonClick();
		pauseMenu.SetActive(false);
		hud.SetActive(true);
		Time.timeScale = 1;
	}
	public void RestartButton()
	{
		if(m!=null)
			m.buttonClick();
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

	public void NextLevelPanel(GameObject panel){
		m.buttonClick();
		panel.SetActive(true);
	}
	public void OnLevelClearGameOverMenu(){

		// Level clear takes precedence over death or game over when choosing the result menu.
		if(levelClear)
		{
			levelClearMenu.SetActive(true);
		}
		else if(sold.Health<=0 || gameOver)
		{
			gameOverMenu.SetActive(true);
		}
	}
	public void NextLevelButton()
	{
		if(m!=null)
			m.buttonClick();

		Scene scen = SceneManager.GetActiveScene();
		int lev = scen.buildIndex + 1; 
		// Loads the next build index, clamped to 19, so from index 19 the same scene reloads.
		lev = Mathf.Clamp(lev,0,19);
		SceneManager.LoadScene(lev);
		
	}

	public void QuitButton()
	{
		if(m!=null)
			m.buttonClick();
		Time.timeScale = 1;
		SceneManager.LoadScene(0);
	}
	public void PauseButton(){
		if(m!=null)
			m.buttonClick();
		Time.timeScale = 0;
		// Pausing stops time, sets the static AdsCaller.showInterstitial flag and swaps the HUD
		// for the pause menu; ResumeButton reverses all of this except the ad flag.
		AdsCaller.showInterstitial  = true;
		hud.SetActive(false);
		pauseMenu.SetActive(true);

	}
}
