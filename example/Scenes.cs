/*
 * Builds every scene and prefab in code for the Host. start resets it and registers one
 * placeholder prefab per vehicle plus two weather prefabs. It registers the menu and the four
 * level scenes as builder callbacks, then asks for the menu and runs two frames. The builders
 * create objects with make and its wrappers, attach the game's scripts and fill the fields that
 * those scripts reference. Objects made through item, box, button and bar go into listed. Each
 * builder clears listed first, so the screen print reports only the current scene's objects.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using EVP;

/// <summary>
/// Plays the engine's part: the placeholder prefabs and the menu and level scenes, built in code with
/// every script placed and wired as the scripts expect. All art is blank.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The names are scene names in order; the free-mode page builds icons for the first three
	/// only, and freestyle has its own button.
	/// </summary>
	public static readonly string[] levelScenes = { "forest", "winter", "mountains", "freestyle" };
	/// <summary>The pages, menus, buttons and icons the screen print lists when active.</summary>
	public static readonly HashSet<GameObject> listed = new HashSet<GameObject>();

	/// <summary>A fresh host with the menu open.</summary>
	public static void start()
	{
		Host.Reset();
		foreach (string name in Vehicles.instance.getVehicleNames()) vehiclePrefab(name);
		// The weather prefabs are empty objects, placed 6 units up and 3 units up and 4 forward.
		Host.RegisterPrefab("Weather/Snow", make("Snow", null, 0, 6, 0));
		Host.RegisterPrefab("Weather/SnowWind", make("SnowWind", null, 0, 3, 4));
		Host.RegisterScene("menu", menu);
		// Each lambda captures its own scene, because a C# foreach variable is fresh on every
		// iteration.
		foreach (string scene in levelScenes) Host.RegisterScene(scene, () => level(scene));
		SceneManager.LoadSceneAsync("menu");
		Host.Frame();
		Host.Frame();
	}

	/// <summary>
	/// The position is set after parenting, so x, y and z are local to the parent, or world
	/// coordinates when the parent is null.
	/// </summary>
	static GameObject make(string name, Transform parent, float x, float y, float z = 0)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// An item is added to listed even when it starts inactive, so it shows up in the print once
	/// something activates it.
	/// </summary>
	static GameObject item(string name, Transform parent, float x, float y, bool active = true)
	{
		GameObject o = make(name, parent, x, y);
		o.SetActive(active);
		listed.Add(o);
		return o;
	}

	/// <summary>
	/// The collider is what Player.Find and the input raycasts look for; its size is in the
	/// parent's units, 0.1 deep.
	/// </summary>
	static GameObject box(string name, Transform parent, float x, float y, float w, float h)
	{
		GameObject o = item(name, parent, x, y);
		o.AddComponent<BoxCollider>().size = new Vector3(w, h, 0.1f);
		return o;
	}

	/// <summary>
	/// Every menu button gets the same 1.4 by 0.6 collider and a MenuButton whose notifyObject is
	/// set to notify.
	/// </summary>
	static GameObject button(string name, Transform parent, float x, float y, UIElement notify)
	{
		GameObject o = box(name, parent, x, y, 1.4f, 0.6f);
		o.AddComponent<MenuButton>().notifyObject = notify;
		return o;
	}

	static TextMesh text(string name, Transform parent, float x, float y, string t = "")
	{
		// text builds a plain TextMesh that is not added to listed; the print still shows it under
		// texts when it is non-empty and outside a level tile.
		TextMesh mesh = make(name, parent, x, y).AddComponent<TextMesh>();
		mesh.text = t;
		return mesh;
	}

	/// <summary>A bar whose first child is the fill that scripts scale.</summary>
	static GameObject bar(string name, Transform parent, float x, float y)
	{
		GameObject o = item(name, parent, x, y);
		// The fill starts at full width 1 and height 0.2, so Player.bar prints its x scale as 0.00
		// to 1.00.
		make("Fill", o.transform, 0, 0).transform.localScale = new Vector3(1, 0.2f, 1);
		return o;
	}

	static void vehiclePrefab(string name)
	{
		GameObject root = new GameObject(name);
		root.SetActive(false);
		root.AddComponent<Rigidbody>().mass = 1000;
		root.AddComponent<VehicleController>();
		root.AddComponent<VehicleAudio>();
		root.AddComponent<VehicleDamage>();
		// The collider sits two levels down, under Body, on the Player layer, as a 2 by 1.5 by 4
		// box; the root carries the rigidbody of mass 1000.
		GameObject collider = make("Collider", make("Body", root.transform, 0, 0).transform, 0, 0);
		collider.layer = LayerMask.NameToLayer("Player");
		collider.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
		Host.RegisterPrefab("Vehicles/" + name, root);
	}

	static void sounds()
	{
		// Both the menu and each level build their own SoundEffects; each clip is an empty
		// AudioClip named after its field.
		GameObject o = new GameObject("SoundEffects");
		o.AddComponent<AudioSource>();
		SoundEffects s = o.AddComponent<SoundEffects>();
		s.buttonClick = new AudioClip { name = "buttonClick" };
		s.buttonClick2 = new AudioClip { name = "buttonClick2" };
		s.buttonClick3 = new AudioClip { name = "buttonClick3" };
		s.buttonClickFail = new AudioClip { name = "buttonClickFail" };
		s.carChangeSound = new AudioClip { name = "carChangeSound" };
		s.winSound = new AudioClip { name = "winSound" };
		s.deathSound = new AudioClip { name = "deathSound" };
	}

	public static void menu()
	{
		// listed is cleared first so objects from the previous scene don't stay in it.
		listed.Clear();
		// The camera sits at z=-10, so menu objects at z=0 are in front of it and pass
		// Player.onScreen's z > 0 test.
		GameObject cam = make("MenuCamera", null, 0, 0, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		// This MenuInputManager is what Player.camera looks for when it picks the camera that
		// touches go through.
		cam.AddComponent<MenuInputManager>();
		GameObject music = new GameObject("Music");
		music.AddComponent<AudioSource>().Play();
		music.AddComponent<MusicScript>();
		sounds();

		GameObject root = new GameObject("Menu");
		MenuPageManager pages = root.AddComponent<MenuPageManager>();
		// The same TextMesh serves as pages.totalMoneyText and selector.totalMoney.
		pages.totalExpText = text("TotalExp", root.transform, -6, 4.5f);
		pages.totalMoneyText = text("TotalMoney", root.transform, 6, 4.5f);

		// cars page: the slides, the selector, its buttons, the slide pad and the stat bars
		Transform cars = item("CarsPage", root.transform, 0, 0).transform;
		pages.carsPage = cars.gameObject;
		GameObject slides = make("Slides", cars, 0, 0.5f);
		// One inactive slide per vehicle, in catalogue order, each with a Wheel child.
		foreach (string name in Vehicles.instance.getVehicleNames())
		{
			GameObject slide = item(name, slides.transform, 0, 0, false);
			slide.AddComponent<MenuSlideEffect>();
			slide.AddComponent<RotateScript>();
			make("Wheel", slide.transform, 1, -0.5f).AddComponent<MenuWheelScript>();
		}
		Menu3DObjectSelectorController selector = make("CarSelector", cars, 0, 0).AddComponent<Menu3DObjectSelectorController>();
		selector.slidesContainer = slides;
		selector.title = text("Title", cars, 0, 3.2f);
		selector.VehicleCost = text("VehicleCost", cars, 0, 2.6f);
		selector.totalMoney = pages.totalMoneyText;
		selector.darkMaterial = new Material { name = "Dark" };
		selector.speed = 5;
		// LockedImage is listed but has no collider, so it appears in the print but Find never
		// returns it.
		selector.lockedImage = item("LockedImage", cars, 0, 1.5f);
		// BuyButton, Prev and Next notify the selector; NextToLevels and FreeModeStart notify the
		// page manager.
		selector.BuyButton = button("BuyButton", cars, 0, -2.2f, selector);
		selector.nextButton = button("NextToLevels", cars, 5, -2.2f, pages);
		selector.nextButton.AddComponent<SizeChangeAnimationScript>();
		// The pad is 12 by 4 and is then moved back to z=1. Player's swipe starts from its centre
		// when it is on screen.
		SlidePadScript pad = box("SlidePad", cars, 0, 0.5f, 12, 4).AddComponent<SlidePadScript>();
		pad.transform.localPosition = new Vector3(0, 0.5f, 1);
		pad.leftButton = button("Prev", cars, -7, 0.5f, selector);
		pad.rightButton = button("Next", cars, 7, 0.5f, selector);
		pad.notifyObject = selector;
		button("FreeModeStart", cars, -5, -2.2f, pages);
		ObjectParameterManager stats = make("Stats", cars, 0, -3.2f).AddComponent<ObjectParameterManager>();
		stats.speedProgress = bar("SpeedBar", stats.transform, -4, 0);
		stats.brakesProgress = bar("BrakesBar", stats.transform, 0, 0);
		stats.controlsProgress = bar("ControlsBar", stats.transform, 4, 0);

		// levels page: the scrolling list of the selected vehicle's levels
		Transform levels = item("LevelsPage", root.transform, 0, 0, false).transform;
		pages.levelsPage = levels.gameObject;
		make("SelectedTitle", levels, 0, 4).AddComponent<TextMesh>().gameObject.AddComponent<SelectedTitleScript>();
		button("BackToCars", levels, -7, 4, pages);
		GameObject list = make("LevelList", levels, 0, 0.5f);
		ScrollerScript scroller = list.AddComponent<ScrollerScript>();
		scroller.isHorizontal = true;
		scroller.isVertical = false;
		scroller.yMinLimit = -5;
		scroller.yMaxLimit = 5;
		list.AddComponent<LevelManager>();
		// Fifteen tiles, the same count as the rows Levels.setGroup adds.
		for (int i = 0; i < 15; i++) levelItem(i, list.transform);

		// free world page: one icon per world, and freestyle
		Transform free = item("FreeModePage", root.transform, 0, 0, false).transform;
		pages.freeModePage = free.gameObject;
		// Three world icons named forest, winter and mountains at x -4, 0 and 4, each 3 by 2.
		for (int i = 0; i < 3; i++) box(levelScenes[i], free, -4 + 4 * i, 1, 3, 2).AddComponent<FreeWorldIconScript>();
		button("FreestyleModeStart", free, 0, -2, pages);

		Transform loading = item("LoadingPage", root.transform, 0, 0).transform;
		pages.loadingPage = loading.gameObject;
		pages.loadingInnerTitle = text("LoadingTitle", loading, 0, 2);
		pages.loadingDescription = text("LoadingDescription", loading, 0, 1);
		pages.loadingHint1 = text("LoadingHint1", loading, 0, 0);
		pages.loadingHint2 = text("LoadingHint2", loading, 0, -1);

		MoreAppsMenuScript apps = make("MoreApps", root.transform, 0, -4.5f).AddComponent<MoreAppsMenuScript>();
		string[] names = { "MissionSniper", "GunCamera3D", "Offroad", "SniperCamera3D", "Moto", "Flight", "CitySniper", "Hunt", "Tank", "Truck" };
		// Ten buttons from x=-7.65 to 7.65, 1.7 apart; each collider is set to 1.6 wide, which
		// leaves 0.1 between neighbours.
		for (int i = 0; i < names.Length; i++)
			button("MoreAppsMenu_" + names[i], apps.transform, -7.65f + 1.7f * i, 0, apps).GetComponent<BoxCollider>().size = new Vector3(1.6f, 0.6f, 0.1f);
	}

	static void levelItem(int id, Transform list)
	{
		// Tiles are laid out 8 per row, 1.8 apart from x=-6.3, with rows 2.6 apart. Tile 9 lands
		// at column 1, row 1, i.e. (-4.5, -1.4). The object name is the id, which Player.level
		// parses back.
		GameObject o = make(id + "", list, -6.3f + 1.8f * (id % 8), 1.2f - 2.6f * (id / 8));
		o.AddComponent<BoxCollider>().size = new Vector3(1.4f, 0.9f, 0.1f);
		MissionObjectScript m = o.AddComponent<MissionObjectScript>();
		m.jumpIcon = make("JumpIcon", o.transform, -0.5f, 0.3f);
		m.carIcon = make("CarIcon", o.transform, -0.5f, 0.3f);
		m.speedIcon = make("SpeedIcon", o.transform, -0.5f, 0.3f);
		m.lockIcon = make("LockIcon", o.transform, 0, 0);
		m.LockedText = make("LockedText", o.transform, 0, -0.3f);
		// LockedText is the only tile text filled here; NumberText and PriceText start empty.
		m.LockedText.AddComponent<TextMesh>().text = "Locked";
		m.playIcon = make("PlayIcon", o.transform, 0, 0);
		make("PlayButton", m.playIcon.transform, 0, 0).AddComponent<MeshRenderer>();
		m.levelNumberIcon = make("Number", o.transform, 0.4f, 0.3f);
		// Child order matters: NumberText must be Number's second child and PriceText Price's
		// third, because Player.level reads them by index.
		make("NumberBack", m.levelNumberIcon.transform, 0, 0);
		make("NumberText", m.levelNumberIcon.transform, 0, 0).AddComponent<TextMesh>();
		m.PriceIcon = make("Price", o.transform, 0, -0.3f);
		make("PriceBack", m.PriceIcon.transform, 0, 0);
		make("Coin", m.PriceIcon.transform, -0.3f, 0);
		make("PriceText", m.PriceIcon.transform, 0, 0).AddComponent<TextMesh>();
		// Fill is ExpBar's first child, the one ProgressBarScript scales; its full x scale of 1 is
		// kept on the first update.
		m.ExperienceBar = make("ExpBar", o.transform, 0, -0.5f).AddComponent<ProgressBarScript>();
		make("Fill", m.ExperienceBar.transform, 0, 0).transform.localScale = new Vector3(1, 0.1f, 1);
		m.initial = new Material { name = "initial" };
		m.passed = new Material { name = "passed", color = new Color(0.3f, 1, 0.3f) };
		// The background is named with its id and sits below the tile at y=-0.85 and z=0.5, with
		// its own 1.4 by 0.5 collider.
		GameObject background = make("Background" + id, o.transform, 0, -0.85f, 0.5f);
		background.AddComponent<MeshRenderer>();
		background.AddComponent<BoxCollider>().size = new Vector3(1.4f, 0.5f, 0.1f);
		background.AddComponent<MissionBackgroundScript>();
	}

	static void level(string scene)
	{
		listed.Clear();
		// the interface camera first, so InputManager reads the input before the scripts that use it
		GameObject ui = make("UICamera", null, 0, -100, -10);
		ui.AddComponent<Camera>().orthographicSize = 0.5f;
		ui.AddComponent<InputManager>();
		sounds();
		// The terrain carries the scene name as its id.
		make("Terrain", null, 0, 0).AddComponent<EasyRoads3DTerrainID>().terrainid = scene;
		make("StartPosition", null, 0, 0).tag = "StartPosition";
		GameObject cam = make("MainCamera", null, 0, 3, -8);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.SetActive(false);
		// The main camera holds the VehicleCameraController that GameScript is given, and it
		// starts inactive.
		make("Game", null, 0, 0).AddComponent<GameScript>().cameraController = cam.AddComponent<VehicleCameraController>();

		// per vehicle, its levels: an inactive holder with LevelManager and one child per level, each with its parking spot
		foreach (string vehicle in Vehicles.instance.getVehicleNames())
		{
			// Every level scene holds level objects for every vehicle, not only the selected one.
			GameObject holder = make("Levels", make("Levels" + vehicle, null, 0, 0).transform, 0, 0);
			holder.SetActive(false);
			holder.AddComponent<LevelManager>().isForMenu = false;
			for (int i = 0; i < 15; i++)
			{
				GameObject levelObject = make(i + "", holder.transform, 0, 0);
				levelObject.AddComponent<MissionObjectScript>();
				// Each spot is a 4 by 2 by 6 trigger at z=12 in front of the start, with a win
				// detector.
				GameObject spot = make("ParkingSpot", levelObject.transform, 0, 0.2f, 12);
				spot.AddComponent<BoxCollider>().size = new Vector3(4, 2, 6);
				spot.GetComponent<BoxCollider>().isTrigger = true;
				spot.AddComponent<DetectWinScript>();
			}
		}
		// Water is a trigger 30 wide at z=-12, behind the start; the solid wall at z=40 closes the
		// far side.
		GameObject water = make("Water", null, 0, 0, -12);
		water.AddComponent<BoxCollider>().size = new Vector3(30, 4, 4);
		water.GetComponent<BoxCollider>().isTrigger = true;
		water.AddComponent<WaterScript>();
		make("Wall", null, 0, 0, 40).AddComponent<BoxCollider>().size = new Vector3(30, 4, 2);
		// The lift stands at x=20, z=10 with a desired height of 3.
		LiftController lift = make("Lift", null, 20, 0, 10).AddComponent<LiftController>();
		lift.desiredHeight = 3;
		hud(ui.transform);
	}

	/// <summary>The heads-up display and the popups, in front of the interface camera (1 unit tall).</summary>
	static void hud(Transform ui)
	{
		// The HUD sits at y=-100 like the interface camera, which looks at it from z=-10.
		Transform hud = make("HUD", null, 0, -100).transform;
		GameObject controls = item("Controls", hud, 0, 0);
		// Controls are placed relative to two anchors at x -0.8 and 0.8.
		GameObject left = make("LeftAnchor", controls.transform, -0.8f, -0.3f);
		left.AddComponent<GameUIAnchor>().left = true;
		box("LeftButton", left.transform, 0.1f, 0, 0.14f, 0.14f);
		box("RightButton", left.transform, 0.28f, 0, 0.14f, 0.14f);
		box("SteeringWheel", left.transform, 0.5f, 0.1f, 0.22f, 0.22f).AddComponent<SteeringWheelScript>();
		GameObject right = make("RightAnchor", controls.transform, 0.8f, -0.3f);
		right.AddComponent<GameUIAnchor>().right = true;
		right.GetComponent<GameUIAnchor>().refresh = true;
		box("GasPedal", right.transform, -0.1f, 0, 0.14f, 0.2f).AddComponent<GasPedalScript>();
		box("ReversePedal", right.transform, -0.28f, 0, 0.14f, 0.2f).AddComponent<ReversePedalScript>();
		box("RefreshButton", right.transform, -0.1f, 0.35f, 0.1f, 0.1f);
		box("CameraButton", right.transform, -0.25f, 0.35f, 0.1f, 0.1f);
		box("PauseButton", right.transform, -0.1f, 0.7f, 0.1f, 0.1f);
		// GameUIEventController sits on Controls, the common parent of both pedals, so
		// InputManager finds it with GetComponentInParent from either pedal.
		controls.AddComponent<GameUIEventController>();

		SpeedometerScript speedometer = item("Speedometer", hud, 0, -0.4f).AddComponent<SpeedometerScript>();
		speedometer.gameObject.tag = "Speedometer";
		// Four speedometer faces, all starting inactive.
		speedometer.speedometer1 = item("Speedometer1", speedometer.transform, 0, 0, false);
		speedometer.speedometer2 = item("Speedometer2", speedometer.transform, 0, 0, false);
		speedometer.speedometer3 = item("Speedometer3", speedometer.transform, 0, 0, false);
		speedometer.speedometer4 = item("Speedometer4", speedometer.transform, 0, 0, false);
		text("Timer", hud, 0, 0.45f).gameObject.AddComponent<TimerScript>();
		text("CheckpointInfo", hud, 0, 0.38f).gameObject.AddComponent<CheckpointsInfoScript>();
		text("Info", hud, 0, 0.32f).gameObject.AddComponent<InfoTextScript>();
		make("DebugLog", hud, 0, 0).AddComponent<Debuger>().guiMode = true;
		item("WindowsPhoneBanner", hud, 0, 0.2f).AddComponent<PlatformHider>().showInAndroid = false;

		// PopupMenuScript gets the controls group as inputUI and three type banners, all at the
		// same spot.
		PopupMenuScript popups = make("Popups", hud, 0, 0).AddComponent<PopupMenuScript>();
		popups.inputUI = controls;
		popups.Speed = item("SpeedType", hud, -0.6f, 0.45f);
		popups.Car = item("CarType", hud, -0.6f, 0.45f);
		popups.Jump = item("JumpType", hud, -0.6f, 0.45f);

		Transform pause = item("PauseMenu", hud, 0, 0, false).transform;
		popups.pauseMenu = pause.gameObject;
		// RetryButton and MenuButton names repeat in the death and win menus; InputManager reports
		// a tap only by the object's name.
		box("ContinueButton", pause, 0, 0.25f, 0.3f, 0.1f);
		box("RetryButton", pause, 0, 0.1f, 0.3f, 0.1f);
		box("MenuButton", pause, 0, -0.05f, 0.3f, 0.1f);
		string[] controlModes = { "LeftRightMode", "WheelMode", "GyroMode" }, units = { "MPHButton", "KMHButton" };
		// Each marker's options are in enum order, so an option's index matches
		// GameSettings.controlType or speedUnits.
		OptionSelectorScript marker = item("ControlMarker", pause, 0, 0).AddComponent<OptionSelectorScript>();
		marker.type = "controlType";
		// The control options sit 0.3 apart at y=-0.2: LeftRightMode at -0.3, WheelMode at 0,
		// GyroMode at 0.3.
		marker.options = controlModes.Select((n, i) => box(n, pause, -0.3f + 0.3f * i, -0.2f, 0.2f, 0.1f).transform).ToArray();
		marker = item("UnitMarker", pause, 0, 0).AddComponent<OptionSelectorScript>();
		marker.type = "speedUnits";
		// The unit options sit at x -0.15 and 0.15, at y=-0.35.
		marker.options = units.Select((n, i) => box(n, pause, -0.15f + 0.3f * i, -0.35f, 0.2f, 0.1f).transform).ToArray();

		Transform death = item("DeathMenu", hud, 0, 0, false).transform;
		popups.deathMenu = death.gameObject;
		death.gameObject.AddComponent<DeathPopupScript>().failureText = text("FailureReason", death, 0, 0.25f);
		box("RetryButton", death, -0.2f, -0.1f, 0.3f, 0.1f);
		box("MenuButton", death, 0.2f, -0.1f, 0.3f, 0.1f);

		Transform win = item("WinMenu", hud, 0, 0, false).transform;
		popups.winMenu = win.gameObject;
		win.gameObject.AddComponent<StarsManager>();
		popups.priceAmount = text("WinMoney", win, 0, 0.25f);
		popups.experience = bar("WinExp", win, 0, 0.15f).AddComponent<ProgressBarScript>();
		popups.nextLevelButton = box("NextButton", win, 0.3f, -0.1f, 0.25f, 0.1f);
		// text does not add to listed, so the last-level message is listed by hand and then
		// hidden.
		popups.lastLevelMessage = text("LastLevelMessage", win, 0, 0.05f, "All levels of this vehicle passed").gameObject;
		popups.lastLevelMessage.SetActive(false);
		listed.Add(popups.lastLevelMessage);
		box("RetryButton", win, 0, -0.1f, 0.25f, 0.1f);
		box("MenuButton", win, -0.3f, -0.1f, 0.25f, 0.1f);

		popups.loadingMenu = item("LoadingMenu", hud, 0, 0, false);
		text("LoadingText", popups.loadingMenu.transform, 0, 0, "Loading...");
	}
}
