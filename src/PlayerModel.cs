/*
 * A lazily created singleton that stores player settings and progress in PlayerPrefs: sensitivity,
 * experience and money for each level keyed by group and level id, and totals. Its first creation
 * on a new install writes default settings.
 */
using UnityEngine;

public class PlayerModel {
	private static PlayerModel _instance;
	private PlayerModel () {
		// GetInt returns 0 for a missing key, so this branch runs once per install, until
		// PlayerPrefs is cleared.
		if (PlayerPrefs.GetInt("player_first_run") == 0) {
			PlayerPrefs.SetInt("player_first_run", 1);
			setSensetivity("Fast");
			GameSettings.setControlType(GameSettings.controlType.LRButtons);
			GameSettings.setSpeedUnits(GameSettings.speedUnits.KMH);
			NativeController.trackEvent("Install");
		} else {
			
		}
	}

	public static PlayerModel instance {
		get {
			if (_instance == null) {
				_instance = new PlayerModel();
			}
			return _instance;
		}
	}

	public string getSensetivity() {
		return PlayerPrefs.GetString("sensetivity");
	}

	public void setSensetivity(string type) {
		PlayerPrefs.SetString("sensetivity", type);
	}

	public int getLevelExp(string levelGroupName, int level_id) {
		// The key joins group and id, so group G and id 3 give level_exp_G_3; a level with no
		// saved value reads 0.
		return PlayerPrefs.GetInt("level_exp_" + levelGroupName + "_" + level_id, 0);
	}

	public void setLevelExp(string levelGroupName, int level_id, int expCount) {
		PlayerPrefs.SetInt("level_exp_" + levelGroupName + "_" + level_id, expCount);
	}

	public int getLevelMoney(string levelGroupName, int level_id) {
		return PlayerPrefs.GetInt("level_money_" + levelGroupName + "_" + level_id, 0);
	}

	public void setLevelMoney(string levelGroupName, int level_id, int expCount) {
		PlayerPrefs.SetInt("level_money_" + levelGroupName + "_" + level_id, expCount);
	}

	public int getTotalExp() {
		return PlayerPrefs.GetInt("total_exp", 0);
	}

	public void setTotalExp(int expCount) {
		PlayerPrefs.SetInt("total_exp", expCount);
	}

	public int getTotalMoney() {
		// A player who has never saved money starts with 1000.
		return PlayerPrefs.GetInt("total_money", 1000);
	}

	public void setTotalMoney(int money) {
		PlayerPrefs.SetInt("total_money", money);
	}
}
