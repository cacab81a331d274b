/*
 * Drives the main menu. It shows one panel at a time, seeds default PlayerPrefs on launch, loads
 * missions by build index, and sells grenades, medic kits and magazines for saved Coins.
 * FromMissionPanel records whether the mission menu was the panel left, so the settings and store
 * back buttons return there. Store buttons and WeaponSelection toggle item previews, and Update
 * keeps inventory counts and settings sliders in step with PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MainMenuCanvasManager : MonoBehaviour {
	public 	GameObject MainMenu;
	public 	GameObject MissionMenu ;
	public 	GameObject LoadingScreen;
	public 	GameObject SettingMenu;
	public 	GameObject StorePanel;
	public 	GameObject itemTypePanel;
	public 	GameObject GunsPanel;
	public 	GameObject[] guns;
	public  	GameObject[] gunsDescription;
	public	GameObject gunStorePanel;
	public  	GameObject grenade;
	public  	GameObject grenadeStorePanel;
	public    	GameObject MedicKit;
	public	    GameObject medicStorePanel;
	public	GameObject RateUsPanel;
	public Text cashText;
	public Slider VolumeSlider;
	public Slider AimXSlider;
	public Slider AimYSlider;
	public Slider XP;
	public Text Rank;
	public SoundManager m;
	public int cash;
	public Text Medic;
	public Text Grenade;
	public int[] pricesGrenades;
	public int[] pricesMedics;
	public int[] pricesMagazines;
	public Text[] priceTagsGrenades;
	public Text[] priceTagsMedics;
	public Text[] priceTagsMagazines;
	/// <summary>
	/// True while the mission menu is the panel to return to from settings or the store.
	/// </summary>
	private bool FromMissionPanel;

	/// <summary>
	/// Set when settings opens, so Update loads the sliders from PlayerPrefs on the next frame
	/// only.
	/// </summary>
	bool onceSettingMenu;
	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		AdsCaller.showInterstitial = true;
		// The loop runs to priceTagsMedics.Length, so every price and tag array needs at least
		// that many entries.
		for (int j = 0; j < priceTagsMedics.Length; j++)
		{
			priceTagsGrenades [j].text = "" + pricesGrenades [j] + "$";
			priceTagsMedics [j].text = "" + pricesMedics [j] + "$";
			priceTagsMagazines [j].text = "" + pricesMagazines [j] + "$";
		}
		// number counts launches, and the first launch also sets notRated to 1.
		if (!PlayerPrefs.HasKey ("number")) {
			PlayerPrefs.SetInt ("number", 1);
			PlayerPrefs.SetInt ("notRated", 1);
		} else {
			PlayerPrefs.SetInt ("number", PlayerPrefs.GetInt ("number") + 1);
		}
		if (PlayerPrefs.HasKey("Coins") == false) {
			PlayerPrefs.SetInt ("Coins",0);
		}
		if (!PlayerPrefs.HasKey ("XPLevel")) {
			PlayerPrefs.SetInt ("XPLevel", 0);
		}
		// cash is read only here; purchases update cashText directly, not this field.
		cash = PlayerPrefs.GetInt ("Coins");
		FromMissionPanel = false;

		MedicKit.SetActive(false);
		grenade.SetActive(false);
		onceSettingMenu = false;
		MainMenu.SetActive(true);
		MissionMenu.SetActive(false);
		LoadingScreen.SetActive (false);
		SettingMenu.SetActive (false);
		StorePanel.SetActive (false);
		if (!PlayerPrefs.HasKey("Volume"))
		{
			PlayerPrefs.SetInt ("Volume", 75);
		}
		if (!PlayerPrefs.HasKey ("AimXSensitivity"))
		{
			PlayerPrefs.SetInt ("AimXSensitivity", 75);
		}
		if (!PlayerPrefs.HasKey ("AimYSensitivity"))
		{
			PlayerPrefs.SetInt ("AimYSensitivity", 75);
		}

		cashText.text = ""+cash+" $";
		int xp = PlayerPrefs.GetInt ("XPLevel");
		XP.maxValue = RankXPLevel.currentMaxRankXP (xp);
		XP.minValue = RankXPLevel.prevMaxRankXP (xp);
		XP.value = xp;
		Rank.text = "" + RankXPLevel.RankLevel (xp);

		m = (SoundManager)FindObjectOfType(typeof(SoundManager));
		// The rate panel appears on every fourth launch (4, 8, 12 and so on) until RateUs clears
		// notRated.
		if (PlayerPrefs.GetInt ("number") % 4 == 0 && PlayerPrefs.GetInt ("notRated") == 1) {
			RateUsPanel.SetActive (true);
		} else
			RateUsPanel.SetActive (false);
	}

	// Update is called once per frame
	void Update () {

		if (SettingMenu.activeSelf && onceSettingMenu)
		{
			onceSettingMenu = false;
			VolumeSlider.value = PlayerPrefs.GetInt ("Volume");
			AimXSlider.value = PlayerPrefs.GetInt ("AimXSensitivity");
			AimYSlider.value = PlayerPrefs.GetInt ("AimYSensitivity");
		}
		// Counts are reread from PlayerPrefs each frame while visible, so purchases show up
		// without extra calls.
		if (Medic.gameObject.activeInHierarchy) {
			Medic.text = "" + PlayerPrefs.GetInt ("MedicAmount") ;
		}
		if (Grenade.gameObject.activeInHierarchy) {
			Grenade.text = ""+ PlayerPrefs.GetInt ("GrenadeAmount") ;
		}
	}
	public void MainMenuMissionButton()
	{
		if (m != null) {
			m.buttonClick();
		}
		MainMenu.SetActive (false);
		MissionMenu.SetActive (true);
		FromMissionPanel = true;

	}
	public void MissionMenuBackButton()
	{
		if (m != null) {
			m.buttonClick();
		}
		MainMenu.SetActive (true);
		FromMissionPanel = false;
		MissionMenu.SetActive (false);
	}
	public void Exit()
	{
		if (m != null) {
			m.buttonClick();
		}
		Application.Quit ();
	}
	public void MissionLoad(int i)
	{
		if (m != null) {
			m.buttonClick();
		}
		MissionMenu.SetActive (false);
		LoadingScreen.SetActive (true);
		// i is a build index; LevelClearGameOverScript later saves buildIndex + 1 as
		// LevelsUnlocked.
		SceneManager.LoadSceneAsync (i);
	}

	public void SettingMenuBackButton()
	{
		if (m != null) {
			m.buttonClick();
		}
		SettingMenu.SetActive (false);
		// Returns to whichever panel opened settings, as recorded by FromMissionPanel.
		if (FromMissionPanel) {
			MissionMenu.SetActive (true);
		} else
			MainMenu.SetActive (true);
	}
	public void MainMenuSettingButton()
	{
		if (m != null) {
			m.buttonClick();
		}
		onceSettingMenu = true;
		SettingMenu.SetActive (true);
		if (!FromMissionPanel) {
			MainMenu.SetActive (false);
		} else
			MissionMenu.SetActive (false);
	}
	public void VolumeChanged()
	{ 
		if (m != null) {
			m.buttonClick();
		}
		PlayerPrefs.SetInt ("Volume",(int)VolumeSlider.value);
		// The slider works in percent: 75 is saved as 75 and sets the listener volume to 0.75.
		AudioListener.volume = VolumeSlider.value / 100;
	}
	public void AimXChanged()
	{
		if (m != null) {
			m.buttonClick();
		}
		PlayerPrefs.SetInt ("AimXSensitivity",(int)AimXSlider.value);
	}
	public void AimYChanged()
	{
		if (m != null) {
			m.buttonClick();
		}
		PlayerPrefs.SetInt ("AimYSensitivity",(int)AimYSlider.value);
	}
	public void StorePanelBackButton()
	{
		if (m != null) {
			m.buttonClick();
		}
		if (FromMissionPanel) {
			MissionMenu.SetActive (true);
		} else if (FromMissionPanel) {
			MissionMenu.SetActive (true);
		} else
			MainMenu.SetActive (true);
		StorePanel.SetActive (false);
	}
	/// <summary>
	/// Hides whichever of the main or mission menu FromMissionPanel marks as current before showing
	/// the store.
	/// </summary>
	public void MainMenuStoreButton()
	{
		if (m != null) {
			m.buttonClick();
		}
		if (!FromMissionPanel) 
			MainMenu.SetActive (false);
		else
			MissionMenu.SetActive (false);
		StorePanel.SetActive (true);
	}
	public void ItemTypeSelectingButtonStorePanel(Transform panel)
	{
		if (m != null) {
			m.buttonClick();
		}
		// Hides the item-type list and opens the chosen panel. If that is the grenade or medic
		// panel, its item is selected through WeaponSelection.
		itemTypePanel.SetActive (false);
		panel.gameObject.SetActive (true);
		if (grenadeStorePanel.activeSelf) {
			WeaponSelection (grenade);
		}
		if (medicStorePanel.activeSelf) {
			WeaponSelection (MedicKit);
		}
	}
	public void ItemTypeSelectionBackButton(Transform panel)
	{
		if (m != null) {
			m.buttonClick();
		}
		// With a gun detail panel open, back closes only that panel; otherwise it returns to the
		// item-type list.
		if (!gunStorePanel.activeSelf) {
			itemTypePanel.SetActive (true);
			panel.gameObject.SetActive (false);
		} else
			gunStorePanel.SetActive (false);
	}
	public void StoreItemGunSelectionButton(GameObject gun)
	{
		if (m != null) {
			m.buttonClick();
		}
		WeaponSelection (gun);
		gunStorePanel.SetActive (true);
	}
	/// <summary>
	/// Shows the guns entry equal to gun and hides all the others. Descriptions match by index and
	/// are skipped past the end of gunsDescription.
	/// </summary>
	public void WeaponSelection(GameObject gun)
	{
		if (m != null) {
			m.buttonClick();
		}
		for (int i = 0; i < guns.Length; i++) {
			if (guns [i] == gun) {
				guns [i].SetActive (true);
				if (i < gunsDescription.Length) {
					gunsDescription [i].SetActive (true);
				}
			} else {
				guns [i].SetActive (false);
				if (i < gunsDescription.Length) {
					gunsDescription [i].SetActive (false);
				}
			}
		}
	}
	public void BuyGrenades(int amount)
	{
		// amount is both the count bought and a 1-based price index, so BuyGrenades(2) charges
		// pricesGrenades[1] and adds 2. Without enough coins, nothing changes.
		if (PlayerPrefs.GetInt ("Coins") >= pricesGrenades [amount - 1]) {
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - pricesGrenades [amount - 1]);
			PlayerPrefs.SetInt ("GrenadeAmount", PlayerPrefs.GetInt ("GrenadeAmount") + amount);
			cashText.text = "" + PlayerPrefs.GetInt ("Coins") + "$";
		}
	}
	/// <summary>
	/// Same rule as BuyGrenades, using pricesMedics and MedicAmount.
	/// </summary>
	public void BuyMedics(int amount)
	{
		if (PlayerPrefs.GetInt ("Coins") >= pricesMedics [amount - 1]) {
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - pricesMedics [amount - 1]);
			cashText.text = "" + PlayerPrefs.GetInt ("Coins") + "$";
			PlayerPrefs.SetInt ("MedicAmount", PlayerPrefs.GetInt ("MedicAmount") + amount);
		}
	}
	/// <summary>
	/// Same rule, using pricesMagazines and MagzineAmount.
	/// </summary>
	public void BuyMagazines(int amount)
	{
		if (PlayerPrefs.GetInt ("Coins") >= pricesMagazines [amount - 1]) {
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - pricesMagazines [amount - 1]);
			cashText.text = "" + PlayerPrefs.GetInt ("Coins") + "$";
			PlayerPrefs.SetInt ("MagzineAmount", PlayerPrefs.GetInt ("MagzineAmount") + amount);
		}
	}
	public void MoreButton()
	{
		if (m != null) {
			m.buttonClick ();
		}
		Application.OpenURL ("market://search?q=pub:" + Application.companyName);
	}
	public void share()
	{
		if (m != null) {
			m.buttonClick ();
		}
		string subject = "Share App";
		string body = "https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier;

		// Builds an Android ACTION_SEND intent with a plain-text subject and store link, wraps it
		// in a chooser and starts it from Unity's current activity; this path needs the Android
		// player.
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string> ("EXTRA_SUBJECT"), subject);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), body);

		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
		currentActivity.Call("startActivity",chooser);
	}
	public void RateUs()
	{
		if (m != null) {
			m.buttonClick ();
		}
		RateUsPanel.SetActive (false);
		// Clearing notRated stops the rate panel from reappearing on later launches.
		PlayerPrefs.SetInt ("notRated", 0);

		Application.OpenURL ("market://details?id=" + Application.bundleIdentifier);
	}
	/// <summary>
	/// Hides the panel for this launch only; notRated stays 1, so the panel returns on the next
	/// fourth launch.
	/// </summary>
	public void Later() {
		if (m != null) {
			m.buttonClick ();
		}
		RateUsPanel.SetActive (false);
	}
}
