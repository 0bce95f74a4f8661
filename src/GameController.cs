/*
 * Runs one mission scene. Start reads the chosen player car ("VS") and mission ("MS") from
 * PlayerPrefs, spawns that mission's number of opponent cars and links them into a chase chain.
 * Update keeps one arrow pointed at each live opponent and watches the static enemyCar count,
 * moving the platform once it drops below 1. The other public methods are UI handlers for firing,
 * pausing, restarting and moving between missions. Both fire buttons share the single
 * ButtonRefresh lock.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;
using UnityEngine.UI;
using AppAdvisory.Ads;
using DG.Tweening;

public class GameController : MonoBehaviour {

	public   GameObject MainCamera;
	public   GameObject Platform;
	public   GameObject[] BumpedCars=new GameObject[0] ;
	public   GameObject[] PlayerCars=new GameObject[0] ;
	public   GameObject[] SpawnPositions=new GameObject[0] ;
	public   GameObject[] Arrows;
	public   int[] missionCarsNumbers=new int[0] ;
	public   GameObject pause,complete,gameplay,loading,missionComplete;
	public   GameObject GameoverPanel;
	public   Animator Fireanimator;
	public   Animator Fireanimator2;
    private  PlayerUtill PU;
	/// <summary>
	/// Static, so the value is shared by every instance and survives scene reloads; Start resets it
	/// to the spawn count each time a scene loads.
	/// </summary>
	public   static int  enemyCar  = 1;
	public   Vector3 DesiredPoition;
	/// <summary>
	/// A press on either fire button sets this lock, and the matching RefreshButton clears it 1.9
	/// seconds later.
	/// </summary>
	public   bool ButtonRefresh;
	public   bool GameComplete;

    private  int carsToSpawn,carAlive,missionSelected;
    public   Text UserEarning;
    public   GameObject NextBtn;

    public  GameObject[] bCar;
    void Start () {
		print ("Control"+PlayerPrefs.GetInt ("Control"));
		GameoverPanel.SetActive (false);
		AudioListener.volume = 1;
		Time.timeScale = 1;
		loading.SetActive (false);
		PlayerCars [PlayerPrefs.GetInt ("VS")].SetActive (true);
		MainCamera.GetComponent<RCC_Camera> ().playerCar = PlayerCars [PlayerPrefs.GetInt ("VS")].transform;
		Arrows = GameObject.FindGameObjectsWithTag ("Arrow");
		missionSelected = PlayerPrefs.GetInt ("MS");
        // The mission index picks the opponent count: with MS 2 and missionCarsNumbers[2] = 3,
        // three cars are spawned.
        carsToSpawn = missionCarsNumbers[missionSelected];
		enemyCar = carsToSpawn;
		// Arrows beyond the spawn count are hidden; with 3 cars, arrows 3 and 4 are turned off and
		// arrows 0 to 2 are left for the loop below.
		if (carsToSpawn == 1) {
			Arrows [1].SetActive (false);
			Arrows [2].SetActive (false);
			Arrows [3].SetActive (false);
			Arrows [4].SetActive (false);
		} else if (carsToSpawn == 2) {
			Arrows [2].SetActive (false);
			Arrows [3].SetActive (false);
			Arrows [4].SetActive (false);
		} else if (carsToSpawn == 3) {
			Arrows [3].SetActive (false);
			Arrows [4].SetActive (false);
		} else if (carsToSpawn == 4) {
			Arrows [4].SetActive (false);
		} else if (carsToSpawn == 5) {
		}

		bCar =new GameObject[carsToSpawn];
		for (int i = 0; i < carsToSpawn; i++) {
			// Random.Range with ints excludes the upper bound, so one of the first four BumpedCars
			// prefabs is picked. Car i spawns at SpawnPositions[i] and is tracked by arrow i.
			bCar[i]=Instantiate(BumpedCars[UnityEngine.Random.Range(0,4)],SpawnPositions[i].transform.position,Quaternion.identity);
			Arrows[i].SetActive(true);
		}

		// Each opponent's PlayerCCar is set to the next car, and the last one's to the
		// PlayerBumper-tagged object. With 3 cars the chain runs 0 to 1 to 2 to the player.
		if (carsToSpawn == 2) {
			bCar [0].GetComponent<RCC_AICarController> ().PlayerCCar = bCar [1];
		} else if (carsToSpawn == 3) {
			bCar [0].GetComponent<RCC_AICarController> ().PlayerCCar = bCar [1];
			bCar [1].GetComponent<RCC_AICarController> ().PlayerCCar = bCar [2];
			bCar [2].GetComponent<RCC_AICarController> ().PlayerCCar =GameObject.FindGameObjectWithTag("PlayerBumper");
		} else if (carsToSpawn == 4) {
			bCar [0].GetComponent<RCC_AICarController> ().PlayerCCar = bCar [1];
			bCar [1].GetComponent<RCC_AICarController> ().PlayerCCar = bCar [2];
			bCar [2].GetComponent<RCC_AICarController> ().PlayerCCar = bCar [3];
			bCar [3].GetComponent<RCC_AICarController> ().PlayerCCar =GameObject.FindGameObjectWithTag("PlayerBumper");
		} else if (carsToSpawn == 5) {
			bCar [0].GetComponent<RCC_AICarController> ().PlayerCCar = bCar [1];
			bCar [1].GetComponent<RCC_AICarController> ().PlayerCCar = bCar [2];
			bCar [2].GetComponent<RCC_AICarController> ().PlayerCCar = bCar [3];
			bCar [3].GetComponent<RCC_AICarController> ().PlayerCCar = bCar [4];
			bCar [4].GetComponent<RCC_AICarController> ().PlayerCCar =GameObject.FindGameObjectWithTag("PlayerBumper");
		} 
	}

	void Update()
	{
		// GameComplete makes the platform move start only once, not on every later frame.
		if (!GameComplete) {
			if (enemyCar < 1) {
				MovePlatform ();
				GameComplete=true;
			} 
		}

		if (Arrows.Length > 0) {
			if (Arrows [0].activeInHierarchy) {
				// Unity reports a destroyed object as null, so the arrow for a removed opponent is
				// switched off; otherwise the arrow is rotated to face that car.
				if (bCar [0]==null) {
					Arrows [0].SetActive (false);
				} else {
					Arrows [0].transform.LookAt (bCar [0].transform);
				}
			}
			if (Arrows [1].activeInHierarchy) {
				if (bCar [1]==null) {
					Arrows [1].SetActive (false);
				} else {
					Arrows [1].transform.LookAt (bCar [1].transform);
				}
			}
			if (Arrows [2].activeInHierarchy) {
				if (bCar [2]==null) {
					Arrows [2].SetActive (false);
				} else {
					Arrows [2].transform.LookAt (bCar [2].transform);
				}
			}
			if (Arrows [3].activeInHierarchy) {
				if (bCar [3]==null) {
					Arrows [3].SetActive (false);
				} else {
					Arrows [3].transform.LookAt (bCar [3].transform);
				}
			}
			if (Arrows [4].activeInHierarchy) {
				if (bCar [4]==null) {
					Arrows [4].SetActive (false);
				} else {
					Arrows [4].transform.LookAt (bCar [4].transform);
				}
			}
		}
	}

	public void OnGameOver()
	{
		
		print ("Mission Failed");
		GameoverPanel.SetActive (true);
		gameplay.SetActive (false);
	}

	public void MovePlatform(){
		print (enemyCar);
		if (enemyCar <1) {
			// iTween moves the platform to DesiredPoition over 4 seconds.
			iTween.MoveTo(Platform,DesiredPoition,4.0f);
		}
	}

    public void FireRocket(){
		// A press on either button blocks both buttons until the refresh for that press runs.
		if (!ButtonRefresh) {
			Invoke ("RefreshButton2",1.9f);
			Fireanimator2.SetBool ("Fired",true);
			// The player's PlayerUtill is looked up by tag on first use and then cached.
			if (PU ==null) {
				PU = GameObject.FindGameObjectWithTag("PlayerBumper").GetComponent<PlayerUtill> ();
			}
			PU.FireRocket ();
			ButtonRefresh = true;
		} else {

		}
    }
	public void FireRocketLeft(){
		if (!ButtonRefresh) {
			Invoke ("RefreshButton",1.9f);
			Fireanimator.SetBool ("Fired",true);
			if (PU ==null) {
				PU = GameObject.FindGameObjectWithTag("PlayerBumper").GetComponent<PlayerUtill> ();
			}
			PU.FireRocket2 ();
			ButtonRefresh = true;
		} else {
			
		}
	}

	public void MissionComplete()
	{
        UserEarning.text = "3000";
		print ("Mission Complete");
        // Next is hidden once "MS" is above 20.
        if(PlayerPrefs.GetInt("MS")>20){
            NextBtn.SetActive(false);
        } else {
            NextBtn.SetActive(true);
        }
		missionComplete.SetActive (true);
		gameplay.SetActive (false);
	}
	public void RefreshButton()
	{
		Fireanimator.SetBool ("Fired",false);
		ButtonRefresh = false;
	}
	public void RefreshButton2()
	{
		Fireanimator2.SetBool ("Fired",false);
		ButtonRefresh = false;
	}
	public void OnClickpause()
	{
		AudioListener.volume = 0;
        // Time is slowed almost to a stop rather than set to zero; OnclickResume restores the time
        // scale and the volume.
        Time.timeScale = 0.0001f;
		pause.SetActive (true);
		gameplay.SetActive (false);
		loading.SetActive (false);
        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.HomeScreen);
	}
	public void OnclickRestart()
	{
		GameoverPanel.SetActive (false);
		Application.LoadLevel (Application.loadedLevel);
		loading.SetActive (true);
	}
	public void OnclickMainMenu()
	{
		GameoverPanel.SetActive (false);
        AppAdvisory.Ads.AdsManager.Instance.ShowInterstitial();
		Application.LoadLevel ("Jungle 1");
		loading.SetActive (true);
	}
	public void OnclickResume()
	{
		AudioListener.volume = 1;
		Time.timeScale = 1;
		pause.SetActive (false);
		gameplay.SetActive (true);
	}

    public void OnclickNext()
    {
        // The next mission index is saved as "MS", so Start in the reloaded scene spawns that
        // mission's cars.
        missionSelected++;
        PlayerPrefs.SetInt("MS", missionSelected);
        Application.LoadLevel (Application.loadedLevel);
        AppAdvisory.Ads.AdsManager.Instance.ShowInterstitial();
	}
    

}
