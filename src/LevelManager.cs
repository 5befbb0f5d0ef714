/*
 * Manages mission objects under this object, each named by a numeric level id. In the menu, every
 * enable calls setupForMenu on each mission whose level exists. In a game, Awake activates only
 * the mission whose id matches the current level, inactive children included, and deactivates the
 * rest.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
	public bool dontDeactivateTestMode;
	MissionObjectScript[] levels;
	public bool isForMenu = true;

	void OnEnable() {
		if(isForMenu) {
			setupForMenu();
		}
	}

	void Awake () {
		if(isForMenu) {
		} else {
			setupForGame();
		}
	}
	
	void setupForMenu() {
		levels = gameObject.GetComponentsInChildren<MissionObjectScript>();
		int id;
		foreach (MissionObjectScript mObject in levels) {
			// A name that is not a number fails to parse and leaves id at 0.
			int.TryParse(mObject.gameObject.name, out id);
			Level level = Levels.instance.getByIndex(id);
			if(level != null) {
				mObject.setupForMenu();
			}
		}
	}

	void setupForGame() {
		levels = gameObject.GetComponentsInChildren<MissionObjectScript>(true);
		int id;
		foreach (MissionObjectScript level in levels) {
			int.TryParse(level.gameObject.name, out id);
			if(GameManager.instance.getCurrentLevel().id != id) {
				if(level.gameObject.activeSelf) {
					level.gameObject.SetActive(false);
				}
			} else {
				if(!level.gameObject.activeSelf) {
					level.gameObject.SetActive(true);
				}
			}
		}
	}
}
