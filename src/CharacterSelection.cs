/*
 * Drives a character selection screen with a male and a female roster, showing one character at a
 * time. MaleFlag and FeMaleFlag say which roster is active. The left and right buttons step that
 * roster's counter, swap the visible model and its animator bool, and set the Lock, Price, Buy and
 * Select widgets from a PlayerPrefs unlock key ("B" or "G" plus the index). Unlocking costs a flat
 * 3000 coins, saved under "Coins". Selecting stores the index under "MCS" or "FCS", sets the other
 * key to -1, and returns to car selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelection : MonoBehaviour
{
	public GameObject Position1;
	public GameObject Position2;

	public GameObject CameraObj;

	public GameObject CarSel;
	public GameObject CharacterSel;

	public GameObject maincamera;
	public GameObject CharacterCam;

	public GameObject Lock;
	public GameObject Select;
	public GameObject Buy;
	public GameObject Price;

	/// <summary>
	/// Start reads index 0 of both arrays, and the right-step bounds let the counters reach 6 and
	/// 9, so the male array needs at least 7 entries and the female array at least 10.
	/// </summary>
	public GameObject[] MaleCharacters = new GameObject[0];
	public GameObject[] FemaleCharacters = new GameObject[0];

	public int[] MalecharacterPrices = new int[0];
	public int[] FemalecharacterPrices = new int[0];

	/// <summary>
	/// Index of the character shown in each roster; both start at 0 and are kept while the other
	/// roster is shown, so switching back shows the same character.
	/// </summary>
	int MaleCharacterCounter;
	int FemaleCharacterCounter;

	string MaleKey = string.Empty;
	string FemaleKey = string.Empty;

	bool MaleFlag;
	bool FeMaleFlag;
	/// <summary>
	/// Lets OnclickCharacterChange run just one of its two branches per call.
	/// </summary>
	bool actionDone;

	int playercoin;

	public Text UserCoinTxt;


	void Start () 
	{
		MaleFlag = true;
		FeMaleFlag = false;

		playercoin = PlayerPrefs.GetInt("Coins");

		// Each model's animator bool is named "a" plus its index plus one, so index 0 uses "a1".
		MaleCharacters[0].GetComponent<Animator>().SetBool("a1", true);
		FemaleCharacters[0].GetComponent<Animator>().SetBool("a1", true);

		UserCoinTxt.text = playercoin.ToString();
	}	

	// The car shop may have spent coins since this screen was last shown.
	void OnEnable()
	{
		playercoin = PlayerPrefs.GetInt("Coins");
		UserCoinTxt.text = playercoin.ToString();
	}


	void Update () 
	{
		
	}

	public void OnClickLeft()
	{
		if(MaleFlag && MaleCharacterCounter > 0)
		{
			// With the counter at 3, this clears "a4" on model 3, then model 2 is shown and gets
			// "a3".
			MaleCharacters[MaleCharacterCounter].GetComponent<Animator>().SetBool("a" + (MaleCharacterCounter + 1) , false);

			MaleCharacters[MaleCharacterCounter].SetActive(false);
			MaleCharacterCounter --;
			MaleCharacters[MaleCharacterCounter].SetActive(true);

			MaleCharacters[MaleCharacterCounter].GetComponent<Animator>().SetBool("a" + (MaleCharacterCounter + 1) , true);

			MaleKey = "B" + MaleCharacterCounter;

			// GetInt yields 0 for a key never set, so any character not unlocked through
			// OnclickUnlock, which stores 1, shows as locked with the buy controls.
			if(PlayerPrefs.GetInt(MaleKey) == 0)
			{
				Price.SetActive(true);
				Lock.SetActive(true);
				Select.SetActive(false);
				Buy.SetActive(true);
			}
			else
			{
				Lock.SetActive(false);
				Price.SetActive(false);
				Select.SetActive(true);
				Buy.SetActive(false);
			}
		}


		if(FeMaleFlag && FemaleCharacterCounter > 0)
		{
			FemaleCharacters[FemaleCharacterCounter].GetComponent<Animator>().SetBool("a" + (FemaleCharacterCounter + 1) , false);

			FemaleCharacters[FemaleCharacterCounter].SetActive(false);
			FemaleCharacterCounter --;
			FemaleCharacters[FemaleCharacterCounter].SetActive(true);

			FemaleCharacters[FemaleCharacterCounter].GetComponent<Animator>().SetBool("a" + (FemaleCharacterCounter + 1) , true);

			FemaleKey = "G" + FemaleCharacterCounter;

			if(PlayerPrefs.GetInt(FemaleKey) == 0)
			{
				Lock.SetActive(true);
				Price.SetActive(true);
				Select.SetActive(false);
				Buy.SetActive(true);
			}
			else
			{
				Lock.SetActive(false);
				Price.SetActive(false);
				Select.SetActive(true);
				Buy.SetActive(false);
			}
		}
	}

	public void OnclickRight()
	{
		// The counter stops at 6, so the male roster steps through indexes 0 to 6.
		if(MaleFlag && MaleCharacterCounter < 6)
		{
			MaleCharacters[MaleCharacterCounter].GetComponent<Animator>().SetBool("a" + (MaleCharacterCounter + 1) , false);

			MaleCharacters[MaleCharacterCounter].SetActive(false);
			MaleCharacterCounter ++;


			MaleCharacters[MaleCharacterCounter].SetActive(true);

			MaleCharacters[MaleCharacterCounter].GetComponent<Animator>().SetBool("a" + (MaleCharacterCounter + 1) , true);

			MaleKey = "B" + MaleCharacterCounter;

			if(PlayerPrefs.GetInt(MaleKey) == 0)
			{
				Lock.SetActive(true);
				Price.SetActive(true);
				Select.SetActive(false);
				Buy.SetActive(true);
			}
			else
			{
				Lock.SetActive(false);
				Price.SetActive(false);
				Select.SetActive(true);
				Buy.SetActive(false);
			}
		}

		// Females step through indexes 0 to 9.
		if(FeMaleFlag && FemaleCharacterCounter < 9)
		{
			FemaleCharacters[FemaleCharacterCounter].GetComponent<Animator>().SetBool("a" + (FemaleCharacterCounter + 1) , false);

			FemaleCharacters[FemaleCharacterCounter].SetActive(false);
			FemaleCharacterCounter ++;
			FemaleCharacters[FemaleCharacterCounter].SetActive(true);

			FemaleCharacters[FemaleCharacterCounter].GetComponent<Animator>().SetBool("a" + (FemaleCharacterCounter + 1) , true);

			FemaleKey = "G" + FemaleCharacterCounter;

			if(PlayerPrefs.GetInt(FemaleKey) == 0)
			{
				Lock.SetActive(true);
				Price.SetActive(true);
				Select.SetActive(false);
				Buy.SetActive(true);
			}
			else
			{
				Lock.SetActive(false);
				Price.SetActive(false);
				Select.SetActive(true);
				Buy.SetActive(false);
			}
		}
	}

	public void OnclickCharacterChange()
	{
		// Without this flag, the first branch sets FeMaleFlag and the second branch would switch
		// straight back within the same click.
		actionDone = false;

		if(MaleFlag && !actionDone)
		{
			print("Male Flag");
			MaleFlag = false;
			MaleCharacters[MaleCharacterCounter].SetActive(false);
			FeMaleFlag = true;
			FemaleCharacters[FemaleCharacterCounter].SetActive(true);
			iTween.MoveTo(CameraObj , Position2.transform.position , 0.3f);
			actionDone = true;

			// The lock state below reads the key of the character now shown, built here first.
			FemaleKey = "G" + FemaleCharacterCounter;

			if(PlayerPrefs.GetInt(FemaleKey) == 0)
			{
				Lock.SetActive(true);
				Price.SetActive(true);
				Select.SetActive(false);
				Buy.SetActive(true);
			}
			else
			{
				Lock.SetActive(false);
				Price.SetActive(false);
				Select.SetActive(true);
				Buy.SetActive(false);
			}
		}	


		if(FeMaleFlag && !actionDone)
		{
			print("Female Flag");
			FeMaleFlag = false;
			FemaleCharacters[FemaleCharacterCounter].SetActive(false);
			MaleFlag = true;
			MaleCharacters[MaleCharacterCounter].SetActive(true);
			iTween.MoveTo(CameraObj , Position1.transform.position , 0.3f);
			actionDone = true;

			MaleKey = "B" + MaleCharacterCounter;

			if(PlayerPrefs.GetInt(MaleKey) == 0)
			{
				Lock.SetActive(true);
				Price.SetActive(true);
				Select.SetActive(false);
				Buy.SetActive(true);
			}
			else
			{
				Lock.SetActive(false);
				Price.SetActive(false);
				Select.SetActive(true);
				Buy.SetActive(false);
			}
		}
	}

	public void OnclickUnlock()
	{
		// Only one flag is true at a time, so a click charges at most once; for example, 3500
		// coins become 500, and the new total is saved and shown.
		if(MaleFlag && playercoin >= 3000)
		{
			MaleKey = "B" + MaleCharacterCounter;
			PlayerPrefs.SetInt(MaleKey , 1);

			playercoin = playercoin - 3000;
			PlayerPrefs.SetInt("Coins" , playercoin);
			UserCoinTxt.text = playercoin.ToString();

			Lock.SetActive(false);
			Price.SetActive(false);
			Select.SetActive(true);
			Buy.SetActive(false);
		}

		if(FeMaleFlag && playercoin >= 3000)
		{
			FemaleKey = "G" + FemaleCharacterCounter;
			PlayerPrefs.SetInt(FemaleKey , 1);

			playercoin = playercoin - 3000;
			PlayerPrefs.SetInt("Coins" , playercoin);
			UserCoinTxt.text = playercoin.ToString();

			Lock.SetActive(false);
			Price.SetActive(false);
			Select.SetActive(true);
			Buy.SetActive(false);
		}
	}

	/// <summary>
	/// Returns to car selection without saving any choice.
	/// </summary>
	public void OnclickBack()
	{
		CarSel.SetActive(true);
		CharacterSel.SetActive(false);
		maincamera.SetActive(true);
		CharacterCam.SetActive(false);
	}

	public void OnclickSelect()
	{
		if(MaleFlag)
		{
			// Setting the other roster's key to -1 leaves exactly one of the two keys holding a
			// character index.
			PlayerPrefs.SetInt("MCS" , MaleCharacterCounter);
			PlayerPrefs.SetInt("FCS" , -1);
			print("Male Selected");
		}

		if(FeMaleFlag)
		{
			PlayerPrefs.SetInt("FCS" , FemaleCharacterCounter);
			PlayerPrefs.SetInt("MCS" , -1);
			print("Female Selected");
		}

		// Selecting then leaves the screen the same way OnclickBack does.
		CarSel.SetActive(true);
		CharacterSel.SetActive(false);
		maincamera.SetActive(true);
		CharacterCam.SetActive(false);
	}
}
