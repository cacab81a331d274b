using UnityEngine;

public class WeaponsPlayer : MonoBehaviour {

    public GameObject[] Guns;
    public GameObject[] GunsClips;
    /// <summary>
    /// On an array the Range attribute applies to each element, so every multiplier is limited to
    /// 0.5 to 2 in the inspector.
    /// </summary>
    [Range(0.5f,2f)]
    public float[] DamageMultiplier;
    public int GunSelected;
    public GameObject CurrentGun;
    public GameObject[] RifleBulletFiringPositions;
    public SoldierBehaviour user;
    public SoundManager soundManager;
    public AudioClip SingleGunShot;
    public bool changed;

    public AudioSource source;
    // Use this for initialization
    void Start () {
        if (gameObject.tag == "Player")
        {
            if (!PlayerPrefs.HasKey("GunSelected"))
            {
                // Storing the default makes every later read, in this scene or others, return the
                // same 3.
                PlayerPrefs.SetInt("GunSelected", 3);
            }

            GunSelected = PlayerPrefs.GetInt("GunSelected");
        }
        // Objects not tagged Player keep their inspector value of GunSelected; a gun preassigned
        // in the inspector is neither replaced nor activated here.
        if (CurrentGun == null && Guns.Length != 0)
        {
            CurrentGun = Guns[GunSelected];
            CurrentGun.SetActive(true);
           
        }

        if (soundManager == null)
        {
            soundManager = FindObjectOfType(typeof(SoundManager)) as SoundManager;
        }
        // This must follow the SoundManager lookup, because GunAudioClip reads its clips from that
        // manager.
        SingleGunShot = GunAudioClip();
        if(user == null)
        {
            user = GetComponent<SoldierBehaviour>();
        }

        // GunSelected must be a valid index into both RifleBulletFiringPositions and
        // DamageMultiplier, or Start throws here.
        user.bulletInstantiatePosition = RifleBulletFiringPositions[GunSelected].transform;
        user.damageMultiplier = DamageMultiplier[GunSelected];
    }
	
	// Update is called once per frame
	void Update () {
       
        if (Input.GetKeyDown(KeyCode.I))
        {
            if (gameObject.tag == "Player")
            {
                changed = true;
            }
        }

       
        if (changed)
        {
            changed = false;
            // Advances GunSelected, wrapping to 0, and applies that gun; with four guns and a
            // start of 3, presses show guns 0, 1, 2, 3.
            GunSelected++;

            if (GunSelected >= Guns.Length)
                GunSelected = 0;
            user.bulletInstantiatePosition = RifleBulletFiringPositions[GunSelected].transform;
            user.damageMultiplier = DamageMultiplier[GunSelected];
            CurrentGun = Guns[GunSelected];
            SingleGunShot = GunAudioClip();
            // Exactly one gun ends up active, the one at GunSelected.
            for (int i = 0; i < Guns.Length; i++)
            {

                
                    if (GunSelected == i)
                    {
                        Guns[i].SetActive(true);

                    }
                    else
                    {
                        Guns[i].SetActive(false);
                    }
                  
            }
        }
    }

    public void GunFireSound()
    {
        // Guns whose name matched no case in GunAudioClip fire silently.
        if (SingleGunShot != null)
        {
            source.PlayOneShot(SingleGunShot);
        }
    }


    public void ClipDetaching()
    {
        // Clip and cocking sounds play only for the Player, while HeyThere plays only for other
        // soldiers.
        if (gameObject.tag == "Player")
        {
            source.PlayOneShot(soundManager.ClipRemoving);
        }
    }

    public void ClipAttaching()
    {
        if (gameObject.tag == "Player")
        {
            source.PlayOneShot(soundManager.ClipAttaching);
        }
    }

    public void Cocking()
    {
        if (gameObject.tag == "Player")
        {
            source.PlayOneShot(soundManager.GunCocking);
        }
    }

    public void HeyThere()
    {
        if (gameObject.tag != "Player")
        {
            source.PlayOneShot(soundManager.heyThereSound);
        }
    }

    public AudioClip GunAudioClip()
    {
        AudioClip GunShot;

        // Matching uses exact GameObject names, so "AK-74u" and "Ak-47" must keep their differing
        // case, and any other name yields no clip.
        switch (CurrentGun.name)
        {
            case "AK-74u": GunShot = soundManager.ak74GunShot;
                break;
            case "Ak-47": GunShot = soundManager.ak47GunShot;
                break;
            case "M4A1 Sopmod": GunShot = soundManager.m4a1GunShot;
                break;
            case "UMP-45": GunShot = soundManager.smgGunShot;
                break;
            default: GunShot = null;
                break;
        }

        return GunShot;
    }
}
