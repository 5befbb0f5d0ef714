/*
 * Checks the game's rules below the screens by calling GameManager, the level types, Vehicles,
 * Registry and TimerUtil directly. It covers experience scoring, what winning and dying do to
 * money and experience, which level comes next, and buying and the saved selection. The helpers
 * set the current level, then move gameStartTime back by the given seconds, so elapsed time is set
 * without running frames.
 */
using UnityEngine;
using Xunit;

public class ScoringTests : GameTest
{
	static GameManager gm { get { return GameManager.instance; } }

	/// <summary>
	/// The group is set before the level id, and gameStartTime is set after awakeGame, so the
	/// elapsed time the scorer sees is exactly seconds.
	/// </summary>
	static void level(int id, float seconds)
	{
		Levels.instance.setGroup("Hyundai Santa Fe");
		gm.setCurrentLevel(id);
		gm.awakeGame();
		gm.gameStartTime = Time.time - seconds;
	}

	/// <summary>
	/// Rows are level id, damage, seconds and expected exp. Level 0 gives 10 at 20 s, 7 at 36 s and
	/// 1 at 60 s, and damage lowers it: 3 at 20 s gives 7, and 12 gives 1. Level 1 still gives 8 at
	/// 10 s with 20 damage.
	/// </summary>
	[Theory]
	[InlineData(0, 0, 20, 10)]
	[InlineData(0, 0, 36, 7)]
	[InlineData(0, 0, 60, 1)]
	[InlineData(0, 3, 20, 7)]
	[InlineData(0, 12, 20, 1)]
	[InlineData(0, 3, 40, 5)]
	[InlineData(0, 9, 60, 1)]
	[InlineData(1, 20, 10, 8)]
	[InlineData(1, 0, 25, 8)]
	[InlineData(1, 0, 50, 1)]
	[InlineData(2, 0, 20, 10)]
	[InlineData(2, 0, 35, 8)]
	[InlineData(2, 0, 80, 1)]
	[InlineData(6, 9, 100, 5)]
	public void levelTypesScoreByTimeAndDamage(int id, float damage, float seconds, int exp)
	{
		level(id, seconds);
		Registry.setFloat("damage", damage);
		Assert.Equal(exp, GameManager.gameTypeHandler.calculateLevelExp());
	}

	[Fact]
	public void targetTypesScoreThreeTwoOrOne()
	{
		// For checkpoint and offroad types, the timer left against goodFinishTime 20 decides: 20
		// gives 3, 15 gives 2 and 10 gives 1. Racing uses elapsed time instead: 15 s gives 3, 24
		// gives 2 and 30 gives 1.
		gm.setCurrentLevel(new Level(0, "t", "racing", "forest") { goodFinishTime = 20 });
		foreach (AbstractType type in new AbstractType[] { new CheckPointsType(), new OffroadType() })
		{
			gm.timerTime = 20;
			Assert.Equal(3, type.calculateLevelExp());
			gm.timerTime = 15;
			Assert.Equal(2, type.calculateLevelExp());
			gm.timerTime = 10;
			Assert.Equal(1, type.calculateLevelExp());
		}
		RacingType racing = new RacingType();
		gm.gameStartTime = Time.time - 15;
		Assert.Equal(3, racing.calculateLevelExp());
		gm.gameStartTime = Time.time - 24;
		Assert.Equal(2, racing.calculateLevelExp());
		gm.gameStartTime = Time.time - 30;
		Assert.Equal(1, racing.calculateLevelExp());
	}

	[Fact]
	public void offroadWinsOnceEveryCheckpointIsPassed()
	{
		gm.setCurrentLevel(new Level(0, "o", "offroad", "forest") { goodFinishTime = 20 });
		// Offroad wins only once the passed count reaches the registered count; 1 of 2 leaves
		// isWin false.
		OffroadType offroad = new OffroadType { registeredCheckpointsCount = 2, passedCheckpointsCount = 1 };
		GameManager.gameTypeHandler = offroad;
		offroad.checkWin();
		Assert.False(gm.isWin);
		offroad.passedCheckpointsCount = 2;
		offroad.checkWin();
		Assert.True(gm.isWin);
	}
}

public class GameManagerTests : GameTest
{
	static GameManager gm { get { return GameManager.instance; } }

	static void attempt(float seconds)
	{
		gm.awakeGame();
		gm.gameStartTime = Time.time - seconds;
	}

	/// <summary>
	/// Each test starts with level 0 of Hyundai Santa Fe selected and current, so attempt only
	/// restarts the attempt's clock.
	/// </summary>
	public GameManagerTests()
	{
		Registry.setSelectedVehicle("Hyundai Santa Fe");
		Levels.instance.setGroup("Hyundai Santa Fe");
		gm.setCurrentLevel(0);
	}

	[Fact]
	public void winPaysMoneyOnceAndKeepsTheBestExperience()
	{
		// A first win at 36 s pays 300 and gives 7 exp, and a second win without a new attempt
		// changes nothing. A new attempt at 20 s raises exp to 10 but pays no money, and a slower
		// attempt at 40 s keeps the level's best of 10.
		attempt(36);
		gm.doWinAction();
		Assert.True(gm.isPassed());
		Assert.Equal(1300, PlayerModel.instance.getTotalMoney());
		Assert.Equal(7, PlayerModel.instance.getTotalExp());
		gm.gameStartTime = Time.time - 20;
		gm.doWinAction();
		Assert.Equal(1300, PlayerModel.instance.getTotalMoney());
		Assert.Equal(7, PlayerModel.instance.getTotalExp());
		attempt(20);
		gm.doWinAction();
		Assert.Equal(1300, PlayerModel.instance.getTotalMoney());
		Assert.Equal(10, PlayerModel.instance.getTotalExp());
		attempt(40);
		gm.doWinAction();
		Assert.Equal(10, PlayerModel.instance.getTotalExp());
		Assert.Equal(10, PlayerModel.instance.getLevelExp("Hyundai Santa Fe", 0));
	}

	[Fact]
	public void deathKeepsTheFirstReasonBarsALaterWinAndIsIgnoredAfterAWin()
	{
		// The first death reason sticks and blocks a win in the same attempt. After a win, a death
		// is ignored and the reason stays empty.
		attempt(20);
		gm.doDeathAction("CRASH...");
		gm.doDeathAction("TIME PASSED");
		gm.doWinAction();
		Assert.Equal("CRASH...", gm.failureReason);
		Assert.False(gm.isWin);
		Assert.Equal(1000, PlayerModel.instance.getTotalMoney());
		attempt(20);
		gm.doWinAction();
		gm.doDeathAction("CRASH...");
		Assert.True(gm.isWin);
		Assert.Equal("", gm.failureReason);
	}

	[Fact]
	public void nextLevelFollowsTheVehicleThenTheNextVehicle()
	{
		// Names show ids one higher, so after id 1 comes Level 3. After id 14 comes the next
		// vehicle's first level, but its name is empty when money is below the price.
		// setToNextLevel still moves to Hummer H2, level 0.
		gm.setCurrentLevel(1);
		Assert.Equal("Hyundai Santa Fe - Level 3", gm.getNextLevelName());
		gm.setToNextLevel();
		Assert.Equal(2, gm.getCurrentLevel().id);
		gm.setCurrentLevel(14);
		Assert.Equal("Hummer H2 - Level 1", gm.getNextLevelName());
		PlayerModel.instance.setTotalMoney(999);
		Assert.Equal("", gm.getNextLevelName());
		gm.setToNextLevel();
		Assert.Equal("Hummer H2", Registry.getSelectedVehicle());
		Assert.Equal(0, gm.getCurrentLevel().id);
	}

	[Fact]
	public void lastLevelOfTheLastVehicleHasNoNext()
	{
		// At Porche Cayene's id 14 there is no next level, and setToNextLevel leaves vehicle and
		// level unchanged.
		Registry.setSelectedVehicle("Porche Cayene");
		Levels.instance.setGroup("Porche Cayene");
		gm.setCurrentLevel(14);
		Assert.Equal("", gm.getNextLevelName());
		gm.setToNextLevel();
		Assert.Equal("Porche Cayene", Registry.getSelectedVehicle());
		Assert.Equal(14, gm.getCurrentLevel().id);
	}
}

public class ShopTests : GameTest
{
	[Fact]
	public void buyingPaysOnceAndOnlyWhenAffordable()
	{
		// Index 1 costs the whole 1000, and index 2 fails at 0 money. With 500, index 0 and the
		// already bought index 1 both return true without spending.
		Assert.True(Vehicles.instance.buyVehicle(1));
		Assert.Equal(0, PlayerModel.instance.getTotalMoney());
		Assert.True(Vehicles.instance.isBought(1) > 0);
		Assert.False(Vehicles.instance.buyVehicle(2));
		Assert.Equal(0, PlayerModel.instance.getTotalMoney());
		PlayerModel.instance.setTotalMoney(500);
		Assert.True(Vehicles.instance.buyVehicle(0));
		Assert.True(Vehicles.instance.buyVehicle(1));
		Assert.Equal(500, PlayerModel.instance.getTotalMoney());
	}

	[Fact]
	public void unlockedVehicleIsTheFirstPriceReached()
	{
		// Hummer H2 at 1000 falls between 900 and 2100, but between 1000 and 1900 the result is
		// null, so a price equal to the first bound is not counted.
		Assert.Equal("Hummer H2", Vehicles.instance.getUnlockedVehicle(900, 2100).name);
		Assert.Null(Vehicles.instance.getUnlockedVehicle(1000, 1900));
	}

	[Fact]
	public void emptySelectionFallsBackToTheSavedVehicle()
	{
		// An empty selection falls back to the selected_vehicle preference and stores it back as
		// the selection.
		Registry.setSelectedVehicle("Hummer H2");
		Assert.Equal("Hummer H2", Registry.getSelectedOrSavedVehicle());
		Registry.setSelectedVehicle("");
		PlayerPrefs.SetString("selected_vehicle", "Honda CRV");
		Assert.Equal("Honda CRV", Registry.getSelectedOrSavedVehicle());
		Assert.Equal("Honda CRV", Registry.getSelectedVehicle());
	}

	[Theory]
	[InlineData(0, "00:00")]
	[InlineData(75.4f, "01:15")]
	[InlineData(600, "10:00")]
	public void timeShowsMinutesAndSeconds(float seconds, string text)
	{
		// 75.4 s gives 01:15, so fractions of a second are dropped.
		Assert.Equal(text, TimerUtil.timeToString(seconds));
	}
}
