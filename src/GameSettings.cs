/*
 * Keeps the control scheme and speed units as ints in PlayerPrefs; an unset key reads 0, which
 * gives LRButtons and MPH, so enum order decides the defaults.
 */
using UnityEngine;

public static class GameSettings {

	public enum controlType { LRButtons, SWheel, Gyro }

	public enum speedUnits { MPH, KMH }

	public static bool unlockAll = false;

	public static controlType getControlType() {
		return (controlType)PlayerPrefs.GetInt("control_type");
	}

	public static void setControlType(controlType type) {
		PlayerPrefs.SetInt("control_type", (int)type);
	}

	public static speedUnits getSpeedUnits() {
		return (speedUnits)PlayerPrefs.GetInt("speed_units");
	}

	public static void setSpeedUnits(speedUnits units) {
		PlayerPrefs.SetInt("speed_units", (int)units);
	}
}
