/*
 * Plays the mission scene, build index 1, through commands that click buttons, collide objects,
 * enter triggers, press keys and let game time pass. It then checks the game controller, the rival
 * cars, rockets, prefs and shown panels. Rivals are reached through the controller's bCar array,
 * and each one's AI targets the next rival, with the last one targeting the player. Waits are set
 * just before and just after a timed step, such as removing a wreck or unlocking the fire buttons,
 * to pin down when that step happens.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MissionTests : GameTest
{
	/// <summary>
	/// Looked up on each use, so after a scene reload it returns the new controller.
	/// </summary>
	static GameController Controller => Find("GameController").GetComponent<GameController>();
	/// <summary>
	/// Rebuilt on each call, so rockets that have been destroyed drop out.
	/// </summary>
	static GameObject[] Rockets => Engine.objects.Where(g => g.name == "Rocket(Clone)").ToArray();

	[Fact]
	public void MissionStartShowsTheChosenCarAndSpawnsTheMissionsRivals()
	{
		// VS 2 picks PlayerCar2 and FCS 3 shows Female3; mission 12 has 4 rivals.
		Start(1, ("VS", 2), ("MS", 12), ("MCS", -1), ("FCS", 3));
		var gc = Controller;
		var player = Find("PlayerCar2");
		Assert.Same(player.transform, gc.MainCamera.GetComponent<RCC_Camera>().playerCar);
		Assert.True(Shown("Female3"));
		Assert.False(Shown("PlayerCar0") || Shown("Male0"));

		Assert.Equal(4, gc.missionCarsNumbers[12]);
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("enemy").Length);
		// Rival i stands on spawn point i and chases rival i + 1; the last one, i = 3, chases the
		// player.
		for (int i = 0; i < 4; i++)
		{
			Assert.True(Near(gc.SpawnPositions[i].transform.position, gc.bCar[i].transform.position));
			Assert.Same(i < 3 ? gc.bCar[i + 1] : player, gc.bCar[i].GetComponent<RCC_AICarController>().PlayerCCar);
		}
		// One arrow is on for each of the 4 rivals; the fifth has no rival and stays off.
		Assert.Equal(new[] { true, true, true, true, false }, gc.Arrows.Select(a => a.activeSelf));
		// After one frame, the arrow for rival 2 points at that car.
		Run("wait 0.02");
		var arrow = gc.Arrows[2].transform;
		Assert.True(Near((gc.bCar[2].transform.position - arrow.position).normalized, arrow.forward));
	}

	[Fact]
	public void RocketsLaunchFromEitherSideAndLockBothButtonsFor1_9Seconds()
	{
		Start(1);
		var gc = Controller;
		var aim = Find("RocketPos").transform;
		// The rocket starts at RocketRight with RocketPos's rotation and a velocity of 20000 times
		// its forward vector.
		Run("GameController FireRocket");
		var rocket = Find("Rocket(Clone)");
		Assert.True(Near(Find("RocketRight").transform.position, rocket.transform.position));
		Assert.Equal(aim.rotation, rocket.transform.rotation);
		Assert.True(Near(aim.forward * 20000, rocket.GetComponent<Rigidbody>().velocity));
		Assert.True(gc.Fireanimator2.GetBool("Fired"));

		// Fired within 1.8 s of the first rocket, FireRocketLeft is ignored; both Fired flags
		// clear by 2 s, and only then does the left side fire from RocketLeft.
		Run("GameController FireRocketLeft", "wait 1.8", "GameController FireRocketLeft");
		Assert.Single(Rockets);
		Assert.False(gc.Fireanimator.GetBool("Fired"));
		Run("wait 0.2");
		Assert.False(gc.Fireanimator2.GetBool("Fired"));
		Run("GameController FireRocketLeft");
		Assert.True(gc.Fireanimator.GetBool("Fired"));
		Assert.True(Near(Find("RocketLeft").transform.position, Rockets[1].transform.position));
		// One second after the left launch the right button is still locked, so no third rocket
		// appears.
		Run("wait 1", "GameController FireRocket");
		Assert.Equal(2, Rockets.Length);

		// Within 7 s the first rocket is gone, and the second one, after hitting the player's car,
		// is removed within one frame.
		Run("wait 7");
		Assert.True(rocket == null);
		Commands.Hit(Find("PlayerCar0"), Rockets.Single(), 50);
		Run("wait 0.02");
		Assert.Empty(Rockets);
	}

	[Fact]
	public void TheFifthFastRamKillsARivalWhichBurnsAndIsRemoved()
	{
		Start(1, ("MS", 4));
		var gc = Controller;
		var rival = gc.bCar[0];
		var player = Find("PlayerCar0");
		var engine = rival.GetComponent<RCC_CarControllerV3>();
		var body = rival.GetComponent<Rigidbody>();
		// The hit at speed 10 does not count, so the rival still runs after four hits at 11 and
		// chases the player that rammed it.
		Run("hit Rival(Clone) PlayerCar0 11", "hit Rival(Clone) PlayerCar0 11", "hit Rival(Clone) PlayerCar0 11", "hit Rival(Clone) PlayerCar0 11");
		Run("hit Rival(Clone) PlayerCar0 10");
		Assert.True(engine.engineRunning);
		Assert.Same(player, rival.GetComponent<RCC_AICarController>().PlayerCCar);

		// The fifth fast hit stops the engine, sets carIsDead, shows child 0 and freezes the body,
		// which is released 0.4 s later.
		Run("hit Rival(Clone) PlayerCar0 11");
		Assert.False(engine.engineRunning);
		Assert.True(rival.GetComponent<RCC_AICarController>().carIsDead && rival.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(RigidbodyConstraints.FreezeAll, body.constraints);
		Run("wait 0.4");
		Assert.Equal(RigidbodyConstraints.None, body.constraints);
		// The wreck is removed between 9.8 s and 10 s after death; enemyCar then counts 1, and the
		// arrow moves from rival 0 to rival 1.
		Run("wait 9.4");
		Assert.True(rival != null && gc.Arrows[0].activeSelf);
		Run("wait 0.2");
		Assert.True(rival == null);
		Assert.Equal(1, GameController.enemyCar);
		Assert.False(gc.Arrows[0].activeSelf);
		Assert.True(gc.Arrows[1].activeSelf);
	}

	[Fact]
	public void ARocketPushesARivalAwayAndKillsItOnceASecondLater()
	{
		Start(1);
		var rival = Controller.bCar[0];
		var engine = rival.GetComponent<RCC_CarControllerV3>();
		Run("GameController FireRocket");
		var rocket = Find("Rocket(Clone)");
		// The direction is taken before the hit, and the rival's velocity must point along it
		// afterwards.
		var away = (rival.transform.position - rocket.transform.position).normalized;
		// The same rocket hits twice, yet the rival is killed only once, a second later.
		Commands.Hit(rival, rocket, 40);
		Commands.Hit(rival, rocket, 40);
		Run("wait 0.02");
		Assert.True(rocket == null && Shown("Explosion(Clone)"));
		Assert.True(Near(away, rival.GetComponent<Rigidbody>().velocity.normalized));
		Assert.True(engine.engineRunning);

		Run("wait 1");
		Assert.False(engine.engineRunning);
		Assert.True(rival.transform.GetChild(0).gameObject.activeSelf);
		// 1 s plus 10.1 s covers the removal delay; with its only rival gone, enemyCar is 0.
		Run("wait 10.1");
		Assert.True(rival == null);
		Assert.Equal(0, GameController.enemyCar);
	}

	/// <summary>
	/// MS 1 at Mission 1 advances to 2 with Next shown; MS 3 above Mission 1 pays but keeps
	/// Mission; MS 21 at 21 advances to 22 but hides Next.
	/// </summary>
	[Theory]
	[InlineData(1, 1, 2, true)]
	[InlineData(3, 1, 1, true)]
	[InlineData(21, 21, 22, false)]
	public void WithNoRivalLeftTheTrophyPaysAndAdvancesMissionOnlyForMSAtMostMission(int ms, int mission, int missionAfter, bool nextShown)
	{
		Start(1, ("MS", ms), ("Mission", mission), ("Coins", 100));
		var gc = Controller;
		// Every rival is killed at once, and the waits cover the 10 s removal.
		foreach (var car in gc.bCar) car.GetComponent<AIHealthController>().KillCar();
		Run("wait 10.1");
		Assert.Equal(0, GameController.enemyCar);
		// The platform rises: 2 s later it is between y -8 and -2, and 2.1 s after that it rests
		// at DesiredPoition.
		Run("wait 2");
		var y = gc.Platform.transform.position.y;
		Assert.InRange(y, -8, -2);
		Run("wait 2.1");
		Assert.True(Near(gc.DesiredPoition, gc.Platform.transform.position));

		// Reaching the trophy pays 3000, so 100 + 3000 = 3100, and requests exactly one
		// interstitial.
		Run("enter PlayerCar0 Trophy");
		Assert.False(Shown("Platform") || Shown("Trophy") || Shown("Gameplay"));
		Assert.Equal((3100, missionAfter), (Pref("Coins"), Pref("Mission")));
		Assert.True(Shown("MissionComplete"));
		Assert.Equal(("3000", nextShown), (Label("Earning"), Shown("Next")));
		Assert.Single(output.ToString().Split('\n'), "Ads: interstitial");
	}

	[Fact]
	public void TheFifthFastHitStopsThePlayerAndShowsGameOverASecondLater()
	{
		Start(1);
		var player = Find("PlayerCar0");
		// The first hit at 10 does not count; four hits at 11 leave the player running, and the
		// fifth stops and freezes the car.
		Run("hit PlayerCar0 Rival(Clone) 10", "hit PlayerCar0 Rival(Clone) 11", "hit PlayerCar0 Rival(Clone) 11", "hit PlayerCar0 Rival(Clone) 11", "hit PlayerCar0 Rival(Clone) 11");
		Assert.True(player.GetComponent<RCC_CarControllerV3>().engineRunning);
		Run("hit PlayerCar0 Rival(Clone) 11");
		Assert.False(player.GetComponent<RCC_CarControllerV3>().engineRunning);
		Assert.Equal(RigidbodyConstraints.FreezeAll, player.GetComponent<Rigidbody>().constraints);
		Assert.False(Shown("GameOver"));
		Run("wait 1");
		Assert.True(Shown("GameOver"));
		Assert.False(Shown("Gameplay"));
	}

	[Fact]
	public void PauseMutesAndNearlyStopsTimeUntilResume()
	{
		Start(1);
		Run("GameController OnClickpause");
		// Time is slowed to 0.0001 rather than stopped, and an interstitial is requested.
		Assert.Equal((0f, 0.0001f), (AudioListener.volume, Time.timeScale));
		Assert.True(Shown("Pause"));
		Assert.False(Shown("Gameplay"));
		Assert.Contains("Chartboost: interstitial", output.ToString());
		Run("GameController OnclickResume");
		Assert.Equal((1f, 1f), (AudioListener.volume, Time.timeScale));
		Assert.True(Shown("Gameplay"));
		Assert.False(Shown("Pause"));
	}

	[Fact]
	public void RestartNextAndMainMenuLoadTheirScenes()
	{
		Start(1, ("MS", 5));
		var first = Controller;
		// Restart reloads the scene with MS kept, while Next adds one and the new controller
		// spawns mission 6's number of rivals.
		Run("GameController OnclickRestart");
		Assert.True(first == null);
		Assert.Equal(5, Pref("MS"));
		Run("GameController OnclickNext");
		Assert.Equal(6, Pref("MS"));
		Assert.Equal(Controller.missionCarsNumbers[6], Controller.bCar.Length);
		Run("GameController OnclickMainMenu");
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Assert.True(Shown("MainPanel"));
		// The three scene changes together request two interstitials.
		Assert.Equal(2, output.ToString().Split("Ads: interstitial").Length - 1);
	}

	[Fact]
	public void ReleasingRReloadsTheScene()
	{
		Start(1);
		var first = Controller;
		Run("wait 0.1");
		Assert.True(first != null);
		// Releasing R reloads the scene, so the old controller is destroyed and a new one exists.
		Run("key R");
		Assert.True(first == null);
		Assert.NotNull(Controller);
	}

	[Fact]
	public void TheFinishPrintsTheFirstThreePlacesAndSwitchesOffAtTheFourth()
	{
		Start(1);
		// The finish prints the places in order for the first three arrivals and switches itself
		// off at the fourth.
		Run("enter Finish Trophy", "enter Finish Trophy", "enter Finish Trophy");
		Assert.Equal(new[] { "First", "Second", "Third" }, output.ToString().Split('\n').Where(l => l is "First" or "Second" or "Third"));
		Assert.True(Shown("Finish"));
		Run("enter Finish Trophy");
		Assert.False(Shown("Finish"));
	}

	[Fact]
	public void TheTrophyTurns20DegreesASecondAboutItsX()
	{
		Start(1);
		var trophy = Find("Trophy").transform;
		var before = trophy.localRotation;
		// The up vector is compared after turning instead of the quaternions themselves, because q
		// and -q are the same rotation.
		var up = new Vector3(0, 1, 0);
		Run("wait 1");
		Assert.True(Near(before * Quaternion.Euler(20, 0, 0) * up, trophy.localRotation * up));
	}

	[Fact]
	public void BrakeZoneGizmosDrawEachZonesBoxInItsPlace()
	{
		Start(1);
		// Each zone's cube is drawn at its position with its own size, in translucent red for zone
		// 0.
		Run("BrakeZones OnDrawGizmos");
		Assert.Contains("Gizmos.DrawCube centre (0.00, 0.00, 80.00) size (10.00, 2.00, 4.00) colour RGBA(1.000, 0.000, 0.000, 0.250)", output.ToString());
		Assert.Contains("Gizmos.DrawCube centre (30.00, 0.00, 80.00) size (10.00, 2.00, 8.00)", output.ToString());
		Assert.Equal(50, Find("BrakeZone0").GetComponent<RCC_AIBrakeZone>().targetSpeed);
	}
}
