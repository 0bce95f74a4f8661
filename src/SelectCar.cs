/*
 * Runs the car-selection screen. While it is active, the camera rig stops following its spline and
 * smoothly tracks the car at CarNumber. Left and right step that index, retarget the camera, and
 * show the car's price and lock state from the "CL"+index preference, where 0 means locked. Buying
 * takes the price from "Coins" and unlocks the car, and choosing a level records the index under
 * "VS".
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;

public class SelectCar : MonoBehaviour {


	
	public GameObject  CameraFollow;
	public GameObject  Mainmenu;
	/// <summary>
	/// Index of the car on show. It indexes Cars and CarPrices together and forms the car's lock
	/// key.
	/// </summary>
	private int CarNumber;
	public GameObject  vehicalselection;
	public GameObject[] Cars=new GameObject[]{};
	public GameObject LevelSelection;
	public GameObject LockImage;
	public GameObject Ulockbtn;
	public GameObject LevelBtn;

	public int[] CarPrices=new int[]{};
	public Text CarPriceTxt;
	public Text UserCoinTxt;
	private string CarKey=string.Empty;
	/// <summary>
	/// Cached copy of the Coins preference; each purchase writes it back.
	/// </summary>
	private int playerCoins;
	

	public GameObject CharacterSelection;
	public GameObject MainCamera;
	public GameObject chSelectionCamera;

	void OnEnable(){
		
		// The rig's root normally moves along a spline, so it is switched off here to let
		// SmoothFollow alone place the camera.
		CameraFollow.transform.root.GetComponent<SWS.splineMove>().enabled=false;
		CameraFollow.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().enabled=true;
		CameraFollow.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target=Cars[CarNumber].transform;
		// The other shop may have spent coins since this screen was last shown.
		playerCoins=PlayerPrefs.GetInt("Coins");
		UserCoinTxt.text=playerCoins.ToString();
	}
	
	void Start () {

		// Unity calls OnEnable before Start on first activation, so that first coin read shows 0
		// until this seeds 100 for a missing key.
		if(PlayerPrefs.HasKey("Coins")){
			playerCoins=PlayerPrefs.GetInt("Coins");
		}else{
			PlayerPrefs.SetInt("Coins",100);
			playerCoins=PlayerPrefs.GetInt("Coins");
		}
		
		playerCoins=PlayerPrefs.GetInt("Coins");

		CarPriceTxt.text=CarPrices[CarNumber].ToString();
		UserCoinTxt.text=playerCoins.ToString();
		
		if(PlayerPrefs.HasKey("Mission")){
			
		}
		else
		{
			PlayerPrefs.SetInt("Mission",1);
		}
		
		// Car 0 is unlocked in both branches, while cars 1 to 5 start locked only when no flag
		// exists yet, so purchases survive restarts.
		if(PlayerPrefs.HasKey("CL0")==true){
			
			PlayerPrefs.SetInt("CL0",1);
		}
		else{
			
			PlayerPrefs.SetInt("CL0",1);
			
		}
		
		if(PlayerPrefs.HasKey("CL1")==true){
			
		}
		else
		{
			PlayerPrefs.SetInt("CL1",0);
		}
		
		
		if(PlayerPrefs.HasKey("CL2")==true){
			
		}
		else
		{
			PlayerPrefs.SetInt("CL2",0);
		}
		
		if(PlayerPrefs.HasKey("CL3")==true){
			
		}
		else
		{
			PlayerPrefs.SetInt("CL3",0);
		}
		
		if(PlayerPrefs.HasKey("CL4")==true){
			
		}
		else
		{
			PlayerPrefs.SetInt("CL4",0);
		}
		
		if(PlayerPrefs.HasKey("CL5")==true){
			
		}
		else
		{
			PlayerPrefs.SetInt("CL5",0);
		}

	}


	
	void Update () {
		
	}
	
	
	
	public void Onclickleft(){
		if(CarNumber > 0){
			CarNumber=CarNumber-1;
			
			CameraFollow.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target=Cars[CarNumber].transform;
			CarPriceTxt.text=CarPrices[CarNumber].ToString();
			
			CarKey="CL"+CarNumber;
			
			// A missing key also reads as 0, so a car without a flag shows as locked.
			if(PlayerPrefs.GetInt(CarKey)==0){
				LockImage.SetActive(true);
				Ulockbtn.SetActive(true);
				LevelBtn.SetActive(false);
			}else{
				LevelBtn.SetActive(true);
				LockImage.SetActive(false);
				Ulockbtn.SetActive(false);
			}
		}
	}
	
	
	public void OnclickRight(){
		// Stops at index 5, matching the six lock keys CL0 to CL5 seeded in Start.
		if(CarNumber < 5){
			CarNumber=CarNumber+1;
			
			CameraFollow.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target=Cars[CarNumber].transform;
			CarPriceTxt.text=CarPrices[CarNumber].ToString();
			
			CarKey="CL"+CarNumber;
			if(PlayerPrefs.GetInt(CarKey)==0){
				LockImage.SetActive(true);
				Ulockbtn.SetActive(true);
				LevelBtn.SetActive(false);
			}else{
				LevelBtn.SetActive(true);
				LockImage.SetActive(false);
				Ulockbtn.SetActive(false);
			}
		}
	}
	
	
	
	public void OnclickBack(){
		Mainmenu.SetActive(true);
		CameraFollow.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().enabled=false;
		// Zeroing the local offset puts the camera back on the rig before the spline mover
		// resumes.
		CameraFollow.transform.localPosition=Vector3.zero;
		CameraFollow.transform.root.GetComponent<SWS.splineMove>().enabled=true;
		CameraFollow.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target=Cars[0].transform;
		vehicalselection.SetActive(false);
		print (CameraFollow.transform.position);
	}
	
	public void OnclickLevel(){
		LevelSelection.SetActive(true);
		PlayerPrefs.SetInt("VS",CarNumber);
		vehicalselection.SetActive(false);
		
	}

	void OnDisable(){
		CameraFollow.transform.localPosition=Vector3.zero;
	}

	public void OnclickBuy(){
		// With 100 coins and a price of 60, the car unlocks and 40 coins are saved; with fewer
		// coins than the price, nothing changes.
		if(playerCoins>=CarPrices[CarNumber]){
			playerCoins=playerCoins-CarPrices[CarNumber];
			
			CarKey="CL"+CarNumber;
			PlayerPrefs.SetInt(CarKey,1);
			
			PlayerPrefs.SetInt("Coins",playerCoins);
			UserCoinTxt.text=playerCoins.ToString();
			
			LevelBtn.SetActive(true);
			LockImage.SetActive(false);
			Ulockbtn.SetActive(false);
		}
		
	}

	public void OnClickSelectCharacter(){
		// Swaps the main camera for the character-selection camera and hides this screen.
		CharacterSelection.SetActive (true);
		MainCamera.SetActive (false);
		chSelectionCamera.SetActive (true);
		vehicalselection.SetActive (false);
	}

}
