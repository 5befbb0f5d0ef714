/*
 * Drives the main menu scene: the cars page and its vehicle slides, buying, the level list,
 * loading into levels and free modes, the more-apps buttons, the shared music player and the text
 * player's own errors. Each test begins from GameTest's reset state, on the cars page with 1000
 * money and Hyundai Santa Fe as the first slide. It acts only through play and Player.run, then
 * checks screen text, the host log and the stored player and vehicle models.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void firstRunStoresDefaultsAndShowsTotalsOnTheCarsPage()
	{
		// With nothing stored, the first screen shows 0 experience and 1000 money and logs
		// Install, and the defaults are Fast sensitivity and km/h.
		string screen = Player.screen();
		Assert.Contains("TotalExp=\"0\" TotalMoney=\"1000\"", screen);
		Assert.Contains(" CarsPage ", screen);
		Assert.Contains("trackEvent Install", Host.log);
		Assert.Equal("Fast", PlayerModel.instance.getSensetivity());
		Assert.Equal(GameSettings.speedUnits.KMH, GameSettings.getSpeedUnits());
	}

	[Fact]
	public void aSelectedVehicleOpensTheMenuOnTheLevelsPage()
	{
		// A stored selection makes a fresh menu load open on the levels page for that vehicle
		// after one wait.
		Registry.setSelectedVehicle("Honda CRV");
		SceneManager.LoadSceneAsync("menu");
		string screen = play("wait 1");
		Assert.Contains(" LevelsPage ", screen);
		Assert.DoesNotContain("CarsPage", screen);
		Assert.Contains("SelectedTitle=\"Honda CRV\"", screen);
	}

	[Fact]
	public void nextAndPrevFadeSwitchTheSlideAndEverythingFollows()
	{
		// The slide change fades: 20 waits in, the dark overlay is over half opaque and the old
		// title still shows. By 60 waits the new slide is up and the overlay's alpha is 0.
		play("tap Next", "wait 20");
		Assert.True(the<Menu3DObjectSelectorController>().darkMaterial.color.a > 0.5f);
		Assert.Contains("Title=\"Hyundai Santa Fe\"", Player.screen());
		string screen = play("wait 40");
		// Hummer H2 costs 1000 and its cost shows in #E59905. Honda CRV at 2000, more than the
		// 1000 held, shows title and cost in #FF0000. An unbought vehicle shows the lock and
		// BuyButton instead of NextToLevels, and the slide change stores the selection.
		Assert.Contains("Title=\"Hummer H2\" VehicleCost=\"1000$\"#E59905", screen);
		Assert.Contains(" Hummer H2 ", screen);
		Assert.Contains(" LockedImage BuyButton ", screen);
		Assert.DoesNotContain("NextToLevels", screen);
		Assert.Contains("SpeedBar=0.75 BrakesBar=0.75 ControlsBar=0.75", screen);
		Assert.Equal("Hummer H2", Registry.getSelectedVehicle());
		Assert.Equal(0, the<Menu3DObjectSelectorController>().darkMaterial.color.a);

		// A -300 swipe moves to the next slide and 300 moves back. Prev from the first slide wraps
		// round to Porche Cayene.
		Assert.Contains("Title=\"Honda CRV\"#FF0000 VehicleCost=\"2000$\"#FF0000", play("swipe -300", "wait 60"));
		Assert.Contains("Title=\"Hummer H2\"", play("swipe 300", "wait 60"));
		Assert.Contains("Title=\"Hyundai Santa Fe\"", play("tap Prev", "wait 60"));
		Assert.Contains("Title=\"Porche Cayene\"", play("tap Prev", "wait 60"));
	}

	[Fact]
	public void buyingPaysForAnAffordableVehicleAndFailsOnAnother()
	{
		// Buying Hummer H2, index 1, spends all 1000. The next vehicle then fails with the fail
		// sound, and money and its bought flag stay at 0.
		string screen = play("tap Next", "wait 60", "tap BuyButton");
		Assert.Contains("TotalMoney=\"0$\"", screen);
		Assert.Contains(" NextToLevels ", screen);
		Assert.DoesNotContain("BuyButton", screen);
		Assert.Equal(1, Vehicles.instance.isBought(1));

		screen = play("tap Next", "wait 60", "tap BuyButton");
		Assert.True(played("buttonClickFail"));
		Assert.Contains(" BuyButton ", screen);
		Assert.Equal(0, PlayerModel.instance.getTotalMoney());
		Assert.Equal(0, Vehicles.instance.isBought(2));
	}

	[Fact]
	public void theSavedVehicleOpensAndIsBoughtByNameWhenAnEarlierVehicleHasNoSlide()
	{
		// The registered menu scene renames the Hummer H2 slide, so slides and vehicles no longer
		// match by position. Honda CRV must still open and be bought as index 2, leaving index 1
		// unbought.
		Host.RegisterScene("menu", () => { Scenes.menu(); Scenes.listed.First(o => o.name == "Hummer H2").name = "Hummer"; });
		Registry.setSelectedVehicle("Honda CRV");
		PlayerModel.instance.setTotalMoney(2000);
		SceneManager.LoadSceneAsync("menu");
		string screen = play("wait 2", "tap BackToCars", "tap BuyButton");
		Assert.Contains("Title=\"Honda CRV\"", screen);
		Assert.Equal(1, Vehicles.instance.isBought(2));
		Assert.Equal(0, Vehicles.instance.isBought(1));
	}

	[Fact]
	public void theLevelListShowsOpenLevelsAndLocksTheRest()
	{
		// Experience 7 on level 0 shows as 0.70. Level 2 is open because level 1 has experience,
		// and levels 3 and 4 stay locked.
		PlayerModel.instance.setLevelExp("Hyundai Santa Fe", 0, 7);
		string screen = play("tap NextToLevels");
		Assert.Contains(" LevelsPage ", screen);
		Assert.Contains("levels: 1[car 300$ exp=0.70] 2[speed 400$ exp=0.00] 3[lock] 4[lock]", screen);
		screen = play("tap BackToCars");
		Assert.Contains(" CarsPage ", screen);
		Assert.DoesNotContain("LevelsPage", screen);
	}

	[Fact]
	public void anOpenLevelLoadsAfterTheLoadingPageAndALockedOneFails()
	{
		// "tap 1" picks level id 1, shown as 2, which is locked with no experience on level 0.
		// Background0 opens level 0, and the scene stays menu for 72 waits and is forest by 77.
		string screen = play("tap NextToLevels", "tap 1");
		Assert.True(played("buttonClickFail"));
		Assert.DoesNotContain("LoadingPage", screen);

		screen = play("tap Background0");
		Assert.Contains(" LoadingPage ", screen);
		Assert.Contains("LoadingTitle=\"CAR\" LoadingDescription=\"Park the car in the spot without damage\"", screen);
		Assert.Contains("loadAndShowInterstitial", Host.log);
		Assert.Equal("menu", play("wait 72").Split('\n')[0].Substring(7));
		Assert.StartsWith("scene: forest", play("wait 5"));
	}

	[Fact]
	public void freeWorldAndFreestyleStartLevelSevenInTheirScenes()
	{
		// Free mode offers three scenes plus freestyle. Each runs level 7 of type free, with the
		// timer reading Free Mode.
		string screen = play("tap FreeModeStart");
		Assert.Contains(" FreeModePage forest winter mountains FreestyleModeStart ", screen);
		Assert.DoesNotContain("CarsPage", screen);
		screen = play("tap winter", "wait 80");
		Assert.StartsWith("scene: winter", screen);
		Assert.Contains("Timer=\"Free Mode\"", screen);
		Assert.Contains("level=7 type=free", screen);

		SceneManager.LoadSceneAsync("menu");
		Assert.StartsWith("scene: freestyle", play("wait 1", "tap BackToCars", "tap FreeModeStart", "tap FreestyleModeStart", "wait 80"));
	}

	[Fact]
	public void swipesScrollTheLevelListAndTheScrollEasesOff()
	{
		// A -300 swipe moves the list left by more than 1, and within 100 waits the scroll vector
		// falls below 0.01.
		play("tap NextToLevels");
		Transform list = find("LevelList").transform;
		float x = list.position.x;
		play("swipe -300");
		Assert.True(list.position.x < x - 1);
		play("wait 100");
		Assert.True(MenuInputManager.scrollerVector.magnitude < 0.01f);
	}

	[Fact]
	public void eachMoreAppsButtonOpensItsApp()
	{
		// Nine buttons open the app of the same name, Flight opens PlanePilot, and the log must
		// list them in tap order.
		string[] apps = { "MissionSniper", "GunCamera3D", "Offroad", "SniperCamera3D", "Moto", "CitySniper", "Hunt", "Tank", "Truck" };
		foreach (string app in apps) play("tap MoreAppsMenu_" + app);
		play("tap MoreAppsMenu_Flight");
		Assert.Equal(apps.Select(a => "open app " + a).Append("open app PlanePilot"), Host.log.Where(l => l.StartsWith("open app")));
	}

	[Fact]
	public void oneMusicPlayerLivesAcrossScenes()
	{
		// Music is paused while driving and playing in the pause menu. After the menu reloads, the
		// same instance remains and only one live object carries MusicScript.
		MusicScript music = MusicScript.instance;
		Assert.Contains("music=paused", startLevel(0));
		Assert.Contains("music=playing", play("key Escape 1"));
		SceneManager.LoadSceneAsync("menu");
		play("wait 1");
		Assert.Same(music, MusicScript.instance);
		Assert.Single(Host.live(), o => o.GetComponent<MusicScript>() != null);
	}

	[Fact]
	public void theMenuPiecesTurnSpinPulseAndResize()
	{
		// The first slide's model, its first child and NextToLevels are sampled before and
		// compared after 10 waits, and Background0 on the levels page likewise.
		Transform model = find("Hyundai Santa Fe").transform, wheel = model.GetChild(0);
		Transform next = find("NextToLevels").transform;
		float turned = model.rotation.eulerAngles.y, spun = wheel.rotation.eulerAngles.z, size = next.localScale.x;
		play("tap NextToLevels");
		Transform pulse = find("Background0").transform;
		float pulsed = pulse.localScale.x;
		play("tap BackToCars", "wait 10");
		Assert.NotEqual(turned, model.rotation.eulerAngles.y);
		Assert.NotEqual(spun, wheel.rotation.eulerAngles.z);
		Assert.NotEqual(size, next.localScale.x);
		play("tap NextToLevels", "wait 10");
		Assert.NotEqual(pulsed, pulse.localScale.x);
	}

	[Fact]
	public void theExampleAnswersAnUnreadableLineOrAnUnseenNameWithAnError()
	{
		// Player.run gives null for an action it carried out. An unknown key or a hold without a
		// count is unreadable, and a name absent from the current screen is reported as not on
		// screen.
		Assert.Equal("error: cannot read: key Foo 3", Player.run("key Foo 3"));
		Assert.Equal("error: cannot read: hold Next", Player.run("hold Next"));
		Assert.Equal("error: not on screen: BackToCars", Player.run("tap BackToCars"));
		Assert.Null(Player.run("tap NextToLevels"));
	}
}
