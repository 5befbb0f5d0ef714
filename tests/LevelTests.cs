/*
 * Plays whole levels through the text player. Each test starts a level from the menu with
 * startLevel, then feeds key, tap, hold, swipe, tilt and wait actions to play. It checks the
 * screen text that play returns, along with live objects found by name or type. GameTest's
 * constructor resets the game's static fields and calls Scenes.start before each test, so every
 * test begins on the menu. startLevel(n) with n above 0 first gives level n-1 experience 1, so
 * that level n is open.
 */
using System.Linq;
using EVP;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// The first live VehicleController found, which these tests treat as the spawned player car.
	/// </summary>
	static VehicleController car() { return the<VehicleController>(); }

	[Fact]
	public void theSelectedVehicleSpawnsTunedAtTheStartAndDrivesWithTheArrowKeys()
	{
		string screen = startLevel(0);
		Assert.Contains(" Speedometer Speedometer1 ", screen);
		// The car spawns at (0, 0.2, 0) as a "(Clone)" of the selected vehicle's prefab, with its
		// drive force and top speed compared to two places.
		Assert.Equal(new Vector3(0, 0.2f, 0), car().transform.position);
		Assert.Equal("Hyundai Santa Fe(Clone)", car().name);
		Assert.Equal(3990, car().maxDriveForce, 2);
		Assert.Equal(24.5f, car().maxSpeedForward, 2);

		screen = play("key UpArrow 50");
		Assert.Contains("speed=3.91", screen);
		Assert.True(car().transform.position.z > 1.5f);
		// Exact equality means the camera sits at a fixed world offset of 3 up and 8 back from the
		// car, not a smoothed one.
		Assert.Equal(car().transform.position + new Vector3(0, 3, -8), find("MainCamera").transform.position);
		// RightArrow is put into Host.keys directly, outside any action, so it is down during the
		// next UpArrow run. The heading above 10 degrees and the wheel at 290 about z show the
		// right turn, and a gas pedal scale below 0.85 shows the pedal pressed.
		Host.keys.Add(KeyCode.RightArrow);
		play("key UpArrow 50");
		Assert.True(car().transform.rotation.eulerAngles.y > 10);
		Assert.True(find("GasPedal").transform.localScale.x < 0.85f);
		Assert.Equal(290, find("SteeringWheel").transform.rotation.eulerAngles.z, 1);
	}

	[Fact]
	public void theTouchControlsOfEachControlTypeDriveAndSteer()
	{
		startLevel(0);
		play("hold GasPedal 30");
		Assert.True(car().speed > 2);
		Assert.Contains("gas", Host.log);
		play("hold RightButton 20");
		Assert.True(car().transform.rotation.eulerAngles.y > 1);

		// With the steering-wheel control type, RightButton leaves the heading unchanged to three
		// places, and only a swipe turns the car; -150 lowers the heading.
		GameSettings.setControlType(GameSettings.controlType.SWheel);
		float heading = car().transform.rotation.eulerAngles.y;
		play("hold RightButton 20");
		Assert.Equal(heading, car().transform.rotation.eulerAngles.y, 3);
		play("swipe -150");
		Assert.True(car().transform.rotation.eulerAngles.y < heading);
		Assert.True(find("SteeringWheel").transform.rotation.eulerAngles.z < 90);

		// In gyro mode a tilt of 0.5 turns the car towards a larger heading.
		GameSettings.setControlType(GameSettings.controlType.Gyro);
		heading = car().transform.rotation.eulerAngles.y;
		play("tilt 0.5 20");
		Assert.True(car().transform.rotation.eulerAngles.y > heading);

		// After a long enough hold of the reverse pedal, speed goes below 0 and "reverse" is
		// logged.
		play("hold ReversePedal 200");
		Assert.True(car().speed < 0);
		Assert.Contains("reverse", Host.log);
	}

	[Fact]
	public void refreshRepairsAndResetsAndTheCameraButtonSwitchesMode()
	{
		startLevel(0);
		play("key UpArrow 30");
		// Damage is written straight to the registry rather than earned by crashing; RefreshButton
		// must bring it back to 0 and stop the car.
		Registry.setFloat("damage", 2);
		play("tap RefreshButton");
		Assert.Equal(0, Registry.getFloat("damage"));
		Assert.Equal(0, car().speed);
		// Key C switches the camera to Top, and after the camera button and key R run in turn the
		// mode is Close.
		play("key C 1");
		Assert.Equal(VehicleCameraController.CameraMode.Top, the<VehicleCameraController>().mode);
		play("tap CameraButton", "key R 1");
		Assert.Equal(VehicleCameraController.CameraMode.Close, the<VehicleCameraController>().mode);
	}

	[Fact]
	public void snowFollowsTheCarInWinter()
	{
		startLevel(3);
		play("key UpArrow 50");
		// In level 3 the snow sits exactly 6 above the car, and the wind is parented to the car's
		// transform.
		Assert.Equal(car().transform.position + new Vector3(0, 6, 0), find("Snow(Clone)").transform.position);
		Assert.Equal(car().transform, find("SnowWind(Clone)").transform.parent);
	}

	[Fact]
	public void parkingWinsOnceAndUnlocksTheNextLevel()
	{
		startLevel(0);
		// park adds the 300 reward to the starting 1000. The level_win event must be logged
		// exactly once, and timeScale 0 shows time stopped behind the win menu.
		string screen = park();
		Assert.Contains("money=1300 exp=10 level=1 type=car", screen);
		Assert.Contains(" WinMenu WinExp=1.00 NextButton ", screen);
		Assert.Contains("WinMoney=\"300\"", screen);
		Assert.Contains("timeScale=0", screen);
		Assert.Single(Host.log, "trackEvent level_win");

		// The level list shows experience 10 as 1.00, a tenth of the exp, and the win opens level
		// 2 while level 3 stays locked.
		screen = play("tap MenuButton", "wait 2");
		Assert.Contains(" LevelsPage ", screen);
		Assert.Contains("1[car 300$ exp=1.00] 2[speed 400$ exp=0.00] 3[lock]", screen);
	}

	[Fact]
	public void winningTheLastLevelShowsTheLastLevelMessage()
	{
		// Winning the level with id 14 shows LastLevelMessage and no NextButton.
		startLevel(14);
		string screen = park();
		Assert.Contains(" WinMenu WinExp=1.00 LastLevelMessage ", screen);
		Assert.DoesNotContain("NextButton", screen);
	}

	/// <summary>
	/// Each row gives a level and a way to lose: waiting out level 1's timer, driving forward on
	/// level 0 until damage ends it, or reversing for 200. The extra wait 100 lets the death menu
	/// appear.
	/// </summary>
	[Theory]
	[InlineData(1, "wait 3000", "TIME PASSED")]
	[InlineData(0, "key UpArrow 250", "Too much damage ...")]
	[InlineData(0, "key DownArrow 200", "CRASH...")]
	public void losingShowsTheDeathPopupWithTheReason(int level, string drive, string reason)
	{
		startLevel(level);
		string screen = play(drive, "wait 100");
		Assert.Contains(" DeathMenu RetryButton MenuButton", screen);
		Assert.Contains("FailureReason=\"" + reason + "\"", screen);
		Assert.Contains("timeScale=0", screen);
	}

	[Fact]
	public void aWreckEndsALevelOfAnotherType()
	{
		startLevel(1);
		play("key UpArrow 100");
		// Level 1 is of type speed, yet damage set to 9 still ends it with CRASH... once the car
		// drives on.
		Registry.setFloat("damage", 9);
		Assert.Contains("FailureReason=\"CRASH...\"", play("key UpArrow 300", "wait 300"));
	}

	[Fact]
	public void pauseStopsTimeAndTheSettingsAreStored()
	{
		startLevel(0);
		string screen = play("tap PauseButton");
		// Pausing hides the driving controls and speedometer and marks LeftRightMode as current.
		// Time stops, and the music plays only while paused.
		Assert.Contains(" PauseMenu ContinueButton RetryButton MenuButton ControlMarker@LeftRightMode ", screen);
		Assert.DoesNotContain("Controls", screen);
		Assert.DoesNotContain("Speedometer", screen);
		Assert.Contains("timeScale=0 music=playing", screen);

		// The taps store both settings in GameSettings at once, and each marker moves to the
		// tapped button.
		screen = play("tap GyroMode", "tap MPHButton", "wait 10");
		Assert.Equal(GameSettings.controlType.Gyro, GameSettings.getControlType());
		Assert.Equal(GameSettings.speedUnits.MPH, GameSettings.getSpeedUnits());
		Assert.Contains("ControlMarker@GyroMode", screen);
		Assert.Contains("UnitMarker@MPHButton", screen);

		screen = play("tap ContinueButton", "wait 1");
		Assert.Contains(" Controls ", screen);
		Assert.Contains("timeScale=1 music=paused", screen);
		// Escape opens the pause menu again while driving.
		Assert.Contains(" PauseMenu ", play("key Escape 1"));
	}

	[Fact]
	public void retryNextAndMenuLeaveTheFinishedLevel()
	{
		startLevel(0);
		park();
		string screen = play("tap RetryButton");
		// Retry reloads the forest scene with level 1 not finished. A second park then lets
		// NextButton move to level 2 of type speed, and Escape then MenuButton returns to the menu
		// scene.
		Assert.StartsWith("scene: forest", screen);
		Assert.Contains("level=1 type=car", screen);
		Assert.Contains("finished=False", screen);

		park();
		screen = play("tap NextButton");
		Assert.Contains("level=2 type=speed", screen);
		Assert.Contains("trackEvent game_next_level", Host.log);
		Assert.StartsWith("scene: menu", play("key Escape 1", "tap MenuButton"));
	}

	[Fact]
	public void theLiftRisesWaitsReturnsAndWaits()
	{
		startLevel(0);
		Transform lift = find("Lift").transform;
		play("wait 100");
		Assert.InRange(lift.position.y, 1.5f, 2.5f);
		play("wait 100");
		float top = lift.position.y;
		Assert.InRange(top, 2.94f, 3);
		play("wait 50");
		Assert.Equal(top, lift.position.y);
		play("wait 150");
		Assert.True(lift.position.y < top - 0.5f);
		play("wait 30");
		float bottom = lift.position.y;
		Assert.InRange(bottom, 0, 0.06f);
		play("wait 50");
		Assert.Equal(bottom, lift.position.y);
		play("wait 100");
		Assert.True(lift.position.y > 0.5f);
	}

	[Fact]
	public void theTimerCountsDownOnTimedLevelsUntilTimePasses()
	{
		// Level 1 starts at 00:59, and 500 waits take off ten seconds, which is 50 waits a second.
		// 2510 more waits pass the rest, so the timer stops at 00:00 with TIME PASSED and
		// timerTime is 0.
		Assert.Contains("Timer=\"00:59\"", startLevel(1));
		Assert.Contains("Timer=\"00:49\"", play("wait 500"));
		string screen = play("wait 2510");
		Assert.Contains("Timer=\"00:00\"", screen);
		Assert.Contains("reason=\"TIME PASSED\"", screen);
		Assert.Equal(0, GameManager.instance.timerTime);
	}

	[Fact]
	public void theScenePiecesAnchorFlashLogAndHide()
	{
		string screen = startLevel(0);
		// The anchors sit at half the 1280 by 720 aspect ratio, about ±0.889, to three places. On
		// level 0 the timer counts up and reads 00:01 after 50 waits.
		Assert.Equal(-1280f / 720 / 2, find("LeftAnchor").transform.position.x, 3);
		Assert.Equal(1280f / 720 / 2, find("RightAnchor").transform.position.x, 3);
		Assert.DoesNotContain("WindowsPhoneBanner", screen);
		Assert.Contains("Timer=\"00:00\"", screen);
		Assert.Contains("Timer=\"00:01\"", play("wait 50"));

		// Setting checkPointInfo shows that text in red after one wait, and it is white again 30
		// waits later.
		GameManager.instance.checkPointInfo = "Checkpoint 1";
		play("wait 1");
		TextMesh info = find("CheckpointInfo").GetComponent<TextMesh>();
		Assert.Equal("Checkpoint 1", info.text);
		Assert.Equal(Color.red, info.color);
		play("wait 30");
		Assert.Equal(Color.white, info.color);

		// Text logged through Debuger appears on the gui line after one wait.
		Debuger.Log("hello");
		Assert.Contains("gui: \nhello", play("wait 1"));
	}

	[Fact]
	public void pedalsMapToThrottleAndBrakeBySpeed()
	{
		startLevel(0);
		// DownArrow from standstill gives throttle -1 and no brake. UpArrow while still moving
		// backwards brakes instead of throttling. DownArrow after driving forward brakes while
		// speed is above 0.1.
		play("key DownArrow 20");
		Assert.Equal(-1, car().throttleInput);
		Assert.Equal(0, car().brakeInput);
		play("key UpArrow 2");
		Assert.Equal(0, car().throttleInput);
		Assert.Equal(1, car().brakeInput);
		play("key UpArrow 60", "key DownArrow 2");
		Assert.True(car().speed > 0.1f);
		Assert.Equal(0, car().throttleInput);
		Assert.Equal(1, car().brakeInput);
	}
}
