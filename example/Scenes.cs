// The two scenes, built in code with the objects and field values that the scripts read, as
// Unity would load them from scene files. Prefabs lie under an inactive "Prefabs" holder.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// CarCount matches the length of CarPrices. The male and female counts size both the menu's
	/// character lists and each player car's rider lists.
	/// </summary>
	public const int CarCount = 6, MaleCount = 7, FemaleCount = 10, LevelCount = 21;
	public static readonly int[] CarPrices = { 0, 100, 3000, 6000, 9000, 12000 };

	/// <summary>
	/// List order is the build index: 0 is "Jungle 1", built by Menu, and 1 is "Arena", built by
	/// Mission. Clear keeps a second call from adding them twice.
	/// </summary>
	public static void Register()
	{
		Engine.scenes.Clear();
		Engine.scenes.Add(("Jungle 1", Menu));
		Engine.scenes.Add(("Arena", Mission));
	}

	/// <summary>
	/// The parent is set before the position, so x, y and z are local to it. Scenes are built with
	/// Engine.building raised, so SetActive here calls no OnEnable; Frame enables the root objects
	/// once the build ends.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.SetParent(parent?.transform, false);
		g.transform.localPosition = new Vector3(x, y, z);
		g.SetActive(active);
		return g;
	}

	static Text Label(string name, GameObject parent) => Make(name, parent).AddComponent<Text>();

	static GameObject[] Many(int count, Func<int, GameObject> make) => Enumerable.Range(0, count).Select(make).ToArray();

	static GameObject Animated(string name, bool active, GameObject parent = null)
	{
		var g = Make(name, parent, active);
		g.AddComponent<Animator>();
		return g;
	}

	/// <summary>
	/// Of the menu's panels, only MainPanel starts active. Setting, SelectCar, CharacterSelection
	/// and LevelSelection start hidden, so their scripts neither enable nor start until something
	/// activates them.
	/// </summary>
	static void Menu()
	{
		var menu = Make("MainMenu").AddComponent<MainMenu>();
		menu.Mainmenu = Make("MainPanel");

		var settings = Make("Setting", active: false);
		var setting = settings.AddComponent<setting>();
		setting.Setting = settings;
		setting.SoundOn = Make("SoundOn", settings);
		setting.SoundOf = Make("SoundOff", settings);
		setting.OnClickUI = Make("UIButton", settings);
		setting.OnClickSteering = Make("SteeringButton", settings);
		setting.OnClickTilt = Make("TiltButton", settings);
		setting.UITick = Make("UITick", settings, false);
		setting.SteeringTick = Make("SteeringTick", settings, false);
		setting.TiltTick = Make("TiltTick", settings, false);

		var rig = Make("CameraRig");
		rig.AddComponent<SWS.splineMove>();
		var camera = Make("MainCamera", rig, z: -10);
		camera.AddComponent<UnityStandardAssets.Utility.SmoothFollow>().enabled = false;
		// Starts inactive at (-20, 0, -5), the spot of Position1, and serves as both CharacterCam
		// and CameraObj.
		var characterCamera = Make("CharacterCamera", active: false, x: -20, z: -5);

		var cars = Make("SelectCar", active: false);
		var select = cars.AddComponent<SelectCar>();
		select.vehicalselection = cars;
		select.CameraFollow = select.MainCamera = camera;
		select.chSelectionCamera = characterCamera;
		select.Mainmenu = menu.Mainmenu;
		// Car0 to Car5 stand in a row at x = 0, 5, ... 25. They are roots, so they stay active
		// while the SelectCar panel is hidden.
		select.Cars = Many(CarCount, i => Make("Car" + i, x: 5 * i));
		select.CarPrices = CarPrices;
		select.LockImage = Make("CarLock", cars, false);
		select.Ulockbtn = Make("UnlockButton", cars, false);
		select.LevelBtn = Make("LevelButton", cars);
		select.CarPriceTxt = Label("CarPrice", cars);
		select.UserCoinTxt = Label("Coins", cars);

		var characters = Make("CharacterSelection", active: false);
		var character = characters.AddComponent<CharacterSelection>();
		character.CharacterSel = characters;
		character.CarSel = cars;
		character.maincamera = camera;
		character.CharacterCam = character.CameraObj = characterCamera;
		character.Position1 = Make("Position1", x: -20, z: -5);
		character.Position2 = Make("Position2", x: -30, z: -5);
		character.Lock = Make("CharacterLock", characters, false);
		character.Price = Make("CharacterPrice", characters, false);
		character.Buy = Make("Buy", characters, false);
		character.Select = Make("Select", characters);
		character.UserCoinTxt = Label("CharacterCoins", characters);
		character.MaleCharacters = Many(MaleCount, i => Animated("Male" + i, i == 0));
		character.FemaleCharacters = Many(FemaleCount, i => Animated("Female" + i, false));

		var levels = Make("LevelSelection", active: false);
		var level = levels.AddComponent<levelselection>();
		level.LevelSelection = levels;
		level.vehicalselection = cars;
		level.EnviornmentSelection = Make("EnvironmentSelection", active: false);
		// For i = 0 to 20, the buttons are named Level1 to Level21. Each has its Button disabled
		// and two children, Label then Lock, so GetChild(0) and GetChild(1) reach them.
		level.Levelsbtn = Many(LevelCount, i =>
		{
			var button = Make("Level" + (i + 1), levels);
			button.AddComponent<Button>().enabled = false;
			Make("Label", button);
			Make("Lock", button);
			return button;
		});

		menu.VehcialSelection = cars;
		select.LevelSelection = menu.LevelSelection = levels;
		select.CharacterSelection = characters;
		menu.Setting = settings;
		menu.CameraF = camera;
		menu.Loading = Make("Loading", active: false);
		menu.Exit = Make("ExitDialog", active: false);

		var rewarded = Make("RewardedVideoButton");
		rewarded.AddComponent<Text>();
		rewarded.AddComponent<ButtonShowRewardedVideo>();
	}

	static void Mission()
	{
		// Objects under this inactive holder are inactive in the hierarchy, so their scripts never
		// run and Find and the tag searches skip them. An Instantiate copy keeps the original's
		// own active flag and has no parent, so it comes out active.
		var prefabs = Make("Prefabs", active: false);
		var rocket = Make("Rocket", prefabs, tag: "rocket");
		rocket.AddComponent<Rigidbody>();
		rocket.AddComponent<BoxCollider>();
		rocket.AddComponent<MoveForward>();
		var explosion = Make("Explosion", prefabs);
		// Four identical prefabs named "Rival". Instantiate points a copy's Fire at its own copied
		// child, while CombosExplosion, which lies outside the rival, still points at the
		// Explosion prefab.
		var rivals = Many(4, i =>
		{
			var rival = Make("Rival", prefabs, tag: "enemy");
			rival.AddComponent<Rigidbody>();
			rival.AddComponent<BoxCollider>();
			rival.AddComponent<RCC_CarControllerV3>();
			rival.AddComponent<RCC_AICarController>();
			var health = rival.AddComponent<AIHealthController>();
			health.Fire = Make("Fire", rival, false);
			health.CombosExplosion = explosion;
			return rival;
		});

		var gc = Make("GameController").AddComponent<GameController>();
		gc.BumpedCars = rivals;
		gc.MainCamera = Make("MainCamera", y: 5, z: -10);
		gc.MainCamera.AddComponent<RCC_Camera>();
		gc.gameplay = Make("Gameplay");
		gc.Fireanimator = Animated("FireLeft", true, gc.gameplay).GetComponent<Animator>();
		gc.Fireanimator2 = Animated("FireRight", true, gc.gameplay).GetComponent<Animator>();
		gc.pause = Make("Pause", active: false);
		gc.complete = Make("Complete", active: false);
		gc.loading = Make("Loading");
		gc.missionComplete = Make("MissionComplete", active: false);
		gc.UserEarning = Label("Earning", gc.missionComplete);
		gc.NextBtn = Make("Next", gc.missionComplete);
		gc.GameoverPanel = Make("GameOver", active: false);
		// Entry m is min(5, 1 + m / 4) in integer division: 1 for m 0 to 3, 2 for 4 to 7, 3 for 8
		// to 11, 4 for 12 to 15, and 5 from 16 to 21.
		gc.missionCarsNumbers = Enumerable.Range(0, 22).Select(m => Math.Min(5, 1 + m / 4)).ToArray();
		// The platform stands at (0, -10, 20), 10 below DesiredPoition; the trophy on it sits at
		// (0, -9, 20) in the world.
		gc.Platform = Make("Platform", y: -10, z: 20);
		gc.DesiredPoition = new Vector3(0, 0, 20);
		var trophy = Make("Trophy", gc.Platform, tag: "Trophy", y: 1);
		trophy.AddComponent<BoxCollider>();
		trophy.AddComponent<rotatearound>();

		// Six inactive player cars tagged PlayerBumper, each with rocket launch points at local
		// (1, 1, 0) and (-1, 1, 0) and hidden riders.
		gc.PlayerCars = Many(CarCount, i =>
		{
			var car = Make("PlayerCar" + i, active: false, tag: "PlayerBumper");
			car.AddComponent<Rigidbody>();
			car.AddComponent<BoxCollider>();
			car.AddComponent<RCC_CarControllerV3>();
			var player = car.AddComponent<PlayerUtill>();
			player.GC = gc;
			player.Rocket = rocket;
			player.StartPosition = Make("RocketRight", car, x: 1, y: 1);
			player.StartPosition2 = Make("RocketLeft", car, x: -1, y: 1);
			// Turning -5° about x tilts this point's forward about 5° upward.
			Make("RocketPos", car, tag: "rocketPos", y: 1).transform.localRotation = Quaternion.Euler(-5, 0, 0);
			player.MaleCharacters = Many(MaleCount, j => Make("Male" + j, car, false));
			player.FeMaleCharacters = Many(FemaleCount, j => Make("Female" + j, car, false));
			return car;
		});
		// Spawn points at x = -20, -10, 0, 10 and 20, all at z = 40.
		gc.SpawnPositions = Many(5, i => Make("Spawn" + i, x: 10 * i - 20, z: 40));
		// No field holds the arrows; they are reached by their tag.
		Many(5, i => Make("Arrow" + i, tag: "Arrow", y: 3));

		var finish = Make("Finish", z: 60);
		finish.AddComponent<BoxCollider>();
		finish.AddComponent<CarPositioningSystem>();
		var zones = Make("BrakeZones").AddComponent<RCC_AIBrakeZonesContainer>();
		// Zone 0 sits at (0, 0, 80), unturned, with a box of (10, 2, 4). Zone 1 sits at (30, 0,
		// 80), turned 90° about y, with a box of (10, 2, 8).
		zones.brakeZones = Many(2, i =>
		{
			var zone = Make("BrakeZone" + i, zones.gameObject, x: 30 * i, z: 80);
			zone.transform.localRotation = Quaternion.Euler(0, 90 * i, 0);
			zone.AddComponent<BoxCollider>().size = new Vector3(10, 2, 4 + 4 * i);
			zone.AddComponent<RCC_AIBrakeZone>();
			return zone;
		}).Select(z => z.transform).ToList();
		// Only the second zone gets a target speed; the first keeps its default.
		zones.brakeZones[1].GetComponent<RCC_AIBrakeZone>().targetSpeed = 30;
		Make("ResetScene").AddComponent<RCC_ResetScene>();
	}
}
