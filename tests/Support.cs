using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh host, empty PlayerPrefs and the game's statics at their start values.</summary>
public abstract class GameTest
{
	protected GameTest()
	{
		foreach (FieldInfo f in typeof(GameManager).Assembly.GetTypes().Where(t => !t.Name.Contains('<'))
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).Where(f => !f.IsLiteral && !f.Name.Contains('<')))
		{
			if (f.GetValue(null) is IList list) list.Clear();
			else if (f.GetValue(null) is IDictionary map) map.Clear();
			else if (!f.IsInitOnly) f.SetValue(null, f.FieldType == typeof(string) ? "" : f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		}
		Scenes.start();
	}

	/// <summary>Runs the player's actions, one a line, as the example reads them.</summary>
	protected static string play(params string[] actions)
	{
		foreach (string action in actions) Assert.Null(Player.run(action));
		return Player.screen();
	}

	protected static bool played(string clip) { return Host.log.Contains("PlayOneShot " + clip); }

	/// <summary>From the menu into a level of the first vehicle, the level before it passed.</summary>
	protected static string startLevel(int id)
	{
		if (id > 0) PlayerModel.instance.setLevelExp("Hyundai Santa Fe", id - 1, 1);
		return play("tap NextToLevels", "tap " + id, "wait 80");
	}

	protected static GameObject find(string name) { return Host.live().First(o => o.name == name); }
	protected static T the<T>() { return Host.live().Select(o => o.GetComponent<T>()).First(c => c != null); }

	/// <summary>Drives level 1's car into its parking spot and stops there.</summary>
	protected static string park() { return play("key UpArrow 80", "key DownArrow 89", "wait 180"); }
}
