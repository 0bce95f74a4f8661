/*
 * Drives the main menu by switching panel GameObjects assigned in the Inspector and by seeding
 * saved preferences. Start writes a default into PlayerPrefs for each key that is absent, so later
 * reads get defined values. With Control at 0 it turns off tilt and steering-wheel steering in the
 * shared RCC settings. It then restores full volume and normal time and shows only the main panel.
 * The public Onclick methods are button handlers that switch panels, toggle the exit prompt, quit
 * or open store pages.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	// Use this for initialization
    public GameObject Mainmenu;
    public GameObject VehcialSelection;
    public GameObject LevelSelection;
    public GameObject Loading;
    public GameObject Exit;
    public GameObject Setting;
    public GameObject CameraF;
    void OnEnable()
    {

    }
	void Start () {
        // Control is only seeded when absent, so a stored choice survives restarts; the check
        // below reads it.
        if(PlayerPrefs.HasKey("Control")){}else{PlayerPrefs.SetInt("Control", 0);}

        if(PlayerPrefs.GetInt("Control")==0)
        {
            RCC_Settings.Instance.useAccelerometerForSteering = false;
            RCC_Settings.Instance.useSteeringWheelForSteering=false;
        }
       
        if (PlayerPrefs.HasKey("MCS")) { }else { PlayerPrefs.SetInt("MCS", 0); }
        // FCS starts at -1 while MCS starts at 0, so a first run has the MCS entry chosen and FCS
        // marked unset.
        if (PlayerPrefs.HasKey("FCS")) { }else { PlayerPrefs.SetInt("FCS", -1); }
        // B0 is written as 1 on every start, whether or not the key exists.
        if (PlayerPrefs.HasKey("B0")) { PlayerPrefs.SetInt("B0", 1); }else { PlayerPrefs.SetInt("B0", 1); }
        if (PlayerPrefs.HasKey("B1")) { }else { PlayerPrefs.SetInt("B1", 0); }
        if (PlayerPrefs.HasKey("B2")) { }else { PlayerPrefs.SetInt("B2", 0); }
        if (PlayerPrefs.HasKey("B3")) { }else { PlayerPrefs.SetInt("B3", 0); }
        if (PlayerPrefs.HasKey("B4")) { }else { PlayerPrefs.SetInt("B4", 0); }
        if (PlayerPrefs.HasKey("B5")) { }else { PlayerPrefs.SetInt("B5", 0); }
        if (PlayerPrefs.HasKey("B6")) { }else { PlayerPrefs.SetInt("B6", 0); }
        if (PlayerPrefs.HasKey("G0")) { }else { PlayerPrefs.SetInt("G0", 0); }
        if (PlayerPrefs.HasKey("G1")) { } else { PlayerPrefs.SetInt("G1", 0); }
        if (PlayerPrefs.HasKey("G2")) { } else { PlayerPrefs.SetInt("G2", 0); }
        if (PlayerPrefs.HasKey("G3")) { } else { PlayerPrefs.SetInt("G3", 0); }
        if (PlayerPrefs.HasKey("G4")) { } else { PlayerPrefs.SetInt("G4", 0); }
        if (PlayerPrefs.HasKey("G5")) { } else { PlayerPrefs.SetInt("G5", 0); }
        if (PlayerPrefs.HasKey("G6")) { } else { PlayerPrefs.SetInt("G6", 0); }
        if (PlayerPrefs.HasKey("G7")) { } else { PlayerPrefs.SetInt("G7", 0); }
        if (PlayerPrefs.HasKey("G8")) { }else { PlayerPrefs.SetInt("G8", 0); }
        if (PlayerPrefs.HasKey("G9")) { }else { PlayerPrefs.SetInt("G9", 0); }

        AudioListener.volume = 1;
        // A time scale of 1 runs physics and time-based updates at normal speed.
        Time.timeScale = 1;
       
        Time.timeScale = 1;
        // Setting and CameraF are not touched here, so they keep their scene state.
        Mainmenu.SetActive(true);
        VehcialSelection.SetActive(false);
        LevelSelection.SetActive(false);
        Loading.SetActive(false);
        Exit.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
       
      
	
	}
    public void OnclickPlay ()
    {
       
        Mainmenu.SetActive(false);
        VehcialSelection.SetActive(true);
        LevelSelection.SetActive(false);
        Loading.SetActive(false);
        Exit.SetActive(false);

    }
    public void OnclickExit()
    {
        // Shows the exit prompt over the current panel without hiding it; OnclickNo hides it
        // again.
        Exit.SetActive(true); 
    }
    public void OnclickYes()
    {
        // Application.Quit does nothing when run inside the editor.
        Application.Quit();
    }
    public void OnclickNo()
    {
        Exit.SetActive(false); 
    }
    public void OnclickSetting()
    {
        Setting.SetActive(true);
    }
    public void OnClickMoregames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Apps");
    }
    public void OnClickRateUs()
    {
        Application.OpenURL("market://details?id=com.exampleapps.realbumpercarbattle2017");

    }
}
