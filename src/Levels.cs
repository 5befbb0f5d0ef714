/*
 * Holds the level table for one vehicle in a singleton created on first access. setGroup rebuilds
 * all 15 rows each time it is called and names every level after the vehicle with its 1-based
 * number. getByIndex returns a row, or null outside 0 to 14. Until setGroup has run, the list is
 * empty and every lookup returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class Levels {

	private static Levels _instance;

	public static Levels instance {
		get {
			if (_instance == null) {
				_instance = new Levels();
			}
			return _instance;
		}
	}

	private List<Level> levels = new List<Level>();
	private string groupName;

	/// <summary>
	/// Every vehicle has the same 15 levels; they are built fresh, so a changed scene does not carry over.
	/// </summary>
	public void setGroup(string vehicleName) {
		// Set before any add call, because each level's name is built from it.
		groupName = vehicleName;
		levels = new List<Level>();
		// type, scene, money, goodFinishTime, gameTimeLimit, damageLimit, description; the id is the row
		add("car", "forest", 300, 30, 0, 3, "Park the car in the spot without damage");
		add("speed", "forest", 400, 20, 60, 0, "Reach the spot before the time runs out");
		add("jump", "mountains", 400, 25, 0, 0, "Jump over the hills and park");
		add("car", "winter", 500, 30, 90, 3, "Park on the snow before the time runs out");
		add("speed", "winter", 500, 20, 60, 0, "Race across the ice");
		add("jump", "mountains", 600, 25, 0, 0, "Jump the mountain road");
		add("free", "forest", 0, 0, 0, 0, "Drive freely");
		add("car", "forest", 700, 30, 0, 2, "Park carefully");
		add("speed", "mountains", 700, 18, 50, 0, "Race down the mountain");
		add("jump", "winter", 800, 25, 90, 0, "Jump the frozen lake");
		add("car", "mountains", 800, 30, 0, 2, "Park on the cliff");
		add("speed", "forest", 900, 16, 45, 0, "Race through the forest");
		add("jump", "winter", 900, 20, 0, 0, "Jump the snow banks");
		add("car", "mountains", 1000, 30, 90, 1, "Park without a scratch");
		add("speed", "winter", 1200, 15, 40, 0, "The last race");
	}

	void add(string gameType, string scene, int money, float goodFinishTime, float gameTimeLimit, float damageLimit, string description) {
		// The id is the row position, so the order of the add calls is the level order.
		int id = levels.Count;
		// Row 0 becomes id 0 and its name ends in " 1".
		Level level = new Level(id, groupName + " " + (id + 1), gameType, scene);
		level.moneyForLevel = money;
		level.goodFinishTime = goodFinishTime;
		level.gameTimeLimit = gameTimeLimit;
		level.damageLimit = damageLimit;
		level.description = description;
		levels.Add(level);
	}

	public Level getByIndex(int id) {
		if (id < 0 || id >= levels.Count) {
			return null;
		}
		return levels[id];
	}
}
