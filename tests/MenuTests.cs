/*
 * Drives the menu scene, build index 0, through the same text commands that its buttons send. It
 * then checks saved PlayerPrefs, which panels are shown, label text and the steering flags on the
 * shared RCC settings. Each test passes the prefs it starts from to Start, so values written on
 * first start can be told apart from values the menu keeps. Shop tests follow coins from one
 * screen to the next, because the car shop and the character shop both spend the same Coins pref.
 */
using System;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Shared settings instance; tests set its steering flags before Start so that the menu's own
	/// startup decides whether they change.
	/// </summary>
	static RCC_Settings Rcc => RCC_Settings.Instance;

	[Fact]
	public void MainMenuFirstStartSavesDefaultsAndEachButtonOpensItsPanel()
	{
		// Both flags start true so that first start can be seen clearing them.
		Rcc.useAccelerometerForSteering = Rcc.useSteeringWheelForSteering = true;
		Start(0);
		// With no saved prefs, first start writes Control 0, MCS 0, FCS -1 and B0 1, compared here
		// as one tuple.
		Assert.Equal((0, 0, -1, 1), (Pref("Control"), Pref("MCS"), Pref("FCS"), Pref("B0")));
		// Checking HasKey as well as the value tells a saved 0 apart from a key that was never
		// written.
		Assert.All(new[] { "B1", "B6", "G0", "G9" }, k => Assert.True(PlayerPrefs.HasKey(k) && Pref(k) == 0));
		Assert.False(Rcc.useAccelerometerForSteering || Rcc.useSteeringWheelForSteering);
		Assert.True(Shown("MainPanel"));
		Assert.False(Shown("SelectCar") || Shown("LevelSelection") || Shown("Loading") || Shown("ExitDialog"));

		bool quit = false;
		// The handler is kept in a variable so that the same delegate can be removed later; a
		// second lambda would be a different delegate and would not unsubscribe.
		Action onQuit = () => quit = true;
		Application.quitting += onQuit;
		Run("MainMenu OnclickExit");
		Assert.True(Shown("ExitDialog"));
		// No closes the dialog without quitting; only Yes raises Application.quitting.
		Run("MainMenu OnclickNo");
		Assert.False(Shown("ExitDialog") || quit);
		Run("MainMenu OnclickYes");
		Application.quitting -= onQuit;
		Assert.True(quit);

		// Both store links go through OpenURL, which prints its target, so the captured console
		// output is searched for them.
		Run("MainMenu OnclickSetting", "MainMenu OnClickMoregames", "MainMenu OnClickRateUs");
		Assert.True(Shown("Setting"));
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Example+Apps", output.ToString());
		Assert.Contains("OpenURL market://details?id=com.exampleapps.realbumpercarbattle2017", output.ToString());
		Run("MainMenu OnclickPlay");
		Assert.True(Shown("SelectCar"));
		Assert.False(Shown("MainPanel"));
	}

	[Fact]
	public void MainMenuKeepsSavedChoicesButAlwaysUnlocksB0()
	{
		Rcc.useSteeringWheelForSteering = true;
		// Saved choices stay as they were, even MCS -1 and FCS 4, but B0 saved as 0 comes back as
		// 1 and the steering flag set before Start is kept.
		Start(0, ("Control", 1), ("MCS", -1), ("FCS", 4), ("B0", 0), ("B3", 1), ("G2", 1));
		Assert.Equal((1, -1, 4, 1, 1, 1), (Pref("Control"), Pref("MCS"), Pref("FCS"), Pref("B0"), Pref("B3"), Pref("G2")));
		Assert.True(Rcc.useSteeringWheelForSteering);
	}

	[Fact]
	public void SettingsShowTheSavedChoicesAndSaveEachNewOne()
	{
		// Control 2 is tilt steering, and Sound 1 is the muted state, so SoundOn is the button
		// shown and the volume is 0.
		Start(0, ("Control", 2), ("Sound", 1));
		Run("MainMenu OnclickSetting");
		Assert.True(Shown("TiltTick") && Shown("SoundOn") && Rcc.useAccelerometerForSteering);
		Assert.False(Shown("UITick") || Shown("SteeringTick") || Shown("SoundOff"));
		Assert.Equal(0, AudioListener.volume);

		// Each steering choice shows only its own tick, sets only its own RCC flag and saves its
		// number: steering 1, UI 0, tilt 2.
		Run("Setting OnClickSteeringButton");
		Assert.True(Shown("SteeringTick") && Rcc.useSteeringWheelForSteering);
		Assert.False(Shown("TiltTick") || Rcc.useAccelerometerForSteering);
		Assert.Equal(1, Pref("Control"));
		// OnClickSoundon unmutes: it saves Sound 0, sets the volume to 1 and swaps the shown
		// button to SoundOff.
		Run("Setting OnClickUiButton", "Setting OnClickSoundon");
		Assert.True(Shown("UITick") && Shown("SoundOff"));
		Assert.False(Shown("SteeringTick") || Rcc.useSteeringWheelForSteering);
		Assert.Equal((0, 0, 1f), (Pref("Control"), Pref("Sound"), AudioListener.volume));
		Run("Setting OnclickExit");
		Assert.False(Shown("Setting"));
	}

	[Fact]
	public void CarSelectionBrowsesAndBuysOnlyWithEnoughCoins()
	{
		Start(0);
		Run("MainMenu OnclickPlay");
		var follow = Find("MainCamera").GetComponent<SmoothFollow>();
		// Opening car selection saves 100 coins, Mission 1 and car 0 as the only unlocked car.
		Assert.Equal((100, 1, 1, 0, 0), (Pref("Coins"), Pref("Mission"), Pref("CL0"), Pref("CL1"), Pref("CL5")));
		Assert.Equal("100", Label("Coins"));
		// The menu's spline camera path stops and SmoothFollow takes over to frame the car in
		// view.
		Assert.False(Find("CameraRig").GetComponent<splineMove>().enabled);
		Assert.True(follow.enabled);

		// Car 1 costs 100, the whole starting balance, so buying it leaves 0 coins, saves CL1 1
		// and updates the label at once.
		Run("SelectCar OnclickRight");
		Assert.Same(Find("Car1").transform, follow.target);
		Assert.Equal("100", Label("CarPrice"));
		Assert.True(Shown("CarLock") && Shown("UnlockButton"));
		Assert.False(Shown("LevelButton"));
		Run("SelectCar OnclickBuy");
		Assert.Equal((0, 1, "0"), (Pref("Coins"), Pref("CL1"), Label("Coins")));
		Assert.True(Shown("LevelButton"));
		Assert.False(Shown("CarLock") || Shown("UnlockButton"));

		// Car 2 costs 3000, so with 0 coins the purchase does nothing: CL2 stays 0 and the lock
		// stays shown.
		Run("SelectCar OnclickRight", "SelectCar OnclickBuy");
		Assert.Equal((0, 0, "3000"), (Pref("Coins"), Pref("CL2"), Label("CarPrice")));
		Assert.True(Shown("CarLock"));
		Run("SelectCar Onclickleft");
		Assert.False(Shown("CarLock"));
		// Level saves the index of the car in view as VS, here 1.
		Run("SelectCar OnclickLevel");
		Assert.Equal(1, Pref("VS"));
		Assert.True(Shown("LevelSelection"));
		Assert.False(Shown("SelectCar"));
		Run("LevelSelection OnclickBack");
		// Back from level selection returns to the car that was in view, not to car 0.
		Assert.Same(Find("Car1").transform, follow.target);
	}

	[Fact]
	public void CarSelectionStopsAtBothEndsAndLeadsBackOrToTheCharacters()
	{
		Start(0);
		Run("MainMenu OnclickPlay");
		var follow = Find("MainCamera").GetComponent<SmoothFollow>();
		// Six presses would go past the last car; the selection stops at Car5, priced 12000, and
		// six presses left stop at Car0 in the same way.
		Run(Enumerable.Repeat("SelectCar OnclickRight", 6).ToArray());
		Assert.Same(Find("Car5").transform, follow.target);
		Assert.Equal("12000", Label("CarPrice"));
		Run(Enumerable.Repeat("SelectCar Onclickleft", 6).ToArray());
		Assert.Same(Find("Car0").transform, follow.target);
		Assert.True(Shown("LevelButton"));

		// Back restores the spline camera and zeroes the follow camera's local position.
		Run("SelectCar OnclickBack");
		Assert.True(Shown("MainPanel") && Find("CameraRig").GetComponent<splineMove>().enabled);
		Assert.False(Shown("SelectCar") || follow.enabled);
		Assert.True(Near(Vector3.zero, follow.transform.localPosition));
		Run("MainMenu OnclickPlay", "SelectCar OnClickSelectCharacter");
		Assert.True(Shown("CharacterSelection") && Shown("CharacterCamera"));
		Assert.False(Shown("SelectCar") || Shown("MainCamera"));
	}

	[Fact]
	public void CharactersBrowseUnlockForThreeThousandAndSelect()
	{
		// 3500 coins pay for one 3000 character unlock but not two.
		Start(0, ("Coins", 3500));
		Run("MainMenu OnclickPlay", "SelectCar OnClickSelectCharacter");
		Assert.Equal("3500", Label("CharacterCoins"));
		Run("CharacterSelection OnclickRight");
		var selection = Find("CharacterSelection").GetComponent<CharacterSelection>();
		// Moving right shows male 1 and sets its Animator bool a2, while male 0 is hidden with a1
		// cleared.
		Assert.True(Shown("Male1") && selection.MaleCharacters[1].GetComponent<Animator>().GetBool("a2"));
		Assert.False(Shown("Male0") || selection.MaleCharacters[0].GetComponent<Animator>().GetBool("a1"));
		Assert.True(Shown("CharacterLock") && Shown("Buy"));

		// Unlocking saves B1 1 and takes 3000, so 3500 - 3000 = 500, which is too little for
		// character 2.
		Run("CharacterSelection OnclickUnlock");
		Assert.Equal((500, 1, "500"), (Pref("Coins"), Pref("B1"), Label("CharacterCoins")));
		Assert.True(Shown("Select"));
		Assert.False(Shown("CharacterLock") || Shown("Buy"));
		Run("CharacterSelection OnclickRight", "CharacterSelection OnclickUnlock");
		Assert.Equal((500, 0), (Pref("Coins"), Pref("B2")));
		Assert.True(Shown("Buy"));

		// Selecting a male character saves its index as MCS and FCS -1, so only one gender stays
		// chosen.
		Run("CharacterSelection OnClickLeft", "CharacterSelection OnclickSelect");
		Assert.Equal((1, -1), (Pref("MCS"), Pref("FCS")));
		Assert.True(Shown("SelectCar") && Shown("MainCamera"));
		Assert.False(Shown("CharacterSelection") || Shown("CharacterCamera"));

		// Each shop spends the balance that the other one left.
		Assert.Equal("500", Label("Coins"));
		// Car 1 at 100 brings 500 down to 400, which the character screen then shows.
		Run("SelectCar OnclickRight", "SelectCar OnclickBuy", "SelectCar OnClickSelectCharacter");
		Assert.Equal((400, "400"), (Pref("Coins"), Label("CharacterCoins")));
	}

	[Fact]
	public void GenderSwitchShowsTheLockOfTheCharacterNowShown()
	{
		// G0 1 unlocks female 0, so the gender switch lands on an unlocked character.
		Start(0, ("Coins", 5000), ("G0", 1));
		Run("MainMenu OnclickPlay", "SelectCar OnClickSelectCharacter", "CharacterSelection OnclickRight", "CharacterSelection OnclickCharacterChange");
		Assert.True(Shown("Female0") && Shown("Select"));
		Assert.False(Shown("Male1") || Shown("CharacterLock") || Shown("Buy"));
		// After 0.4 s the character camera has reached Position2.
		Run("wait 0.4");
		Assert.True(Near(Find("Position2").transform.position, Find("CharacterCamera").transform.position));

		// Female 1 costs 3000, so 5000 - 3000 = 2000; selecting her saves FCS 1 and MCS -1.
		Run("CharacterSelection OnclickRight", "CharacterSelection OnclickUnlock", "CharacterSelection OnclickSelect");
		Assert.Equal((2000, 1, 1, -1), (Pref("Coins"), Pref("G1"), Pref("FCS"), Pref("MCS")));
		// Switching back shows male 1 again, still locked, so the male index is kept across the
		// switch.
		Run("SelectCar OnClickSelectCharacter", "CharacterSelection OnclickCharacterChange");
		Assert.True(Shown("Male1") && Shown("CharacterLock"));
		Run("CharacterSelection OnclickBack");
		Assert.True(Shown("SelectCar"));
		Assert.False(Shown("CharacterSelection"));
	}

	[Fact]
	public void LevelSelectionUnlocksTheFirstMissionLevels()
	{
		// Mission 3 enables buttons 0 to 2 and shows the lock, child 1, on every later button.
		Start(0, ("Mission", 3));
		Run("MainMenu OnclickPlay", "SelectCar OnclickLevel");
		var levels = Find("LevelSelection").GetComponent<levelselection>().Levelsbtn;
		for (int i = 0; i < levels.Length; i++)
			Assert.Equal((i < 3, i >= 3), (levels[i].GetComponent<Button>().enabled, levels[i].transform.GetChild(1).gameObject.activeSelf));
		Run("LevelSelection OnclickBack");
		Assert.True(Shown("SelectCar"));
		Assert.False(Shown("LevelSelection"));
		// The level number given to onclickLevel is saved as MS before environment selection
		// opens.
		Run("SelectCar OnclickLevel", "LevelSelection onclickLevel 2");
		Assert.Equal(2, Pref("MS"));
		Assert.True(Shown("EnvironmentSelection"));
		Assert.False(Shown("LevelSelection"));
	}

	[Fact]
	public void RewardedVideoButtonLabelsItselfAndPrintsTheAnswer()
	{
		Start(0);
		// With no ad answer yet, the button shows its default label, and clicking it prints a
		// False result.
		Assert.Equal("Show Rewarded Video", Label("RewardedVideoButton"));
		Run("RewardedVideoButton OnClicked");
		Assert.Contains("rewarded video success ? ===> False", output.ToString());
	}

	/// <summary>
	/// The body does nothing; the method only exists so that the test can read this attribute back
	/// through reflection.
	/// </summary>
	[MonoPInvokeCallback(typeof(Action))]
	static void Callback() { }

	[Fact]
	public void AdPluginTypesCarryTheirValues()
	{
		// Plain data holders: each one returns what was assigned, and a Message left unset is
		// null.
		var ad = new CustomNativeTemplateAd();
		Assert.Same(ad, new CustomNativeEventArgs { nativeAd = ad }.nativeAd);
		Assert.Equal("no fill", new AdFailedToLoadEventArgs { Message = "no fill" }.Message);
		Assert.Null(new AdFailedToLoadEventArgs().Message);
		Assert.NotNull(typeof(MenuTests).GetMethod(nameof(Callback), BindingFlags.NonPublic | BindingFlags.Static).GetCustomAttribute<MonoPInvokeCallbackAttribute>());
	}
}
