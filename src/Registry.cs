/*
 * A process-wide store of floats and ints that reads 0 for unknown keys and keeps nothing across
 * runs. It also holds the selected vehicle, which is saved to PlayerPrefs as well.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Registry {

	static readonly Dictionary<string, float> floats = new Dictionary<string, float>();
	static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

	public static Vector3 vehicleCurrentPosition;
	public static Quaternion cameraRotation;

	/// <summary>
	/// Empty means nothing has been selected in this run; getSelectedOrSavedVehicle then falls back
	/// to the saved name.
	/// </summary>
	static string selectedVehicle = string.Empty;

	public static float getFloat(string key) {
		float value;
		return floats.TryGetValue(key, out value) ? value : 0;
	}

	public static void setFloat(string key, float value) {
		floats[key] = value;
	}

	public static int getInt(string key) {
		int value;
		return ints.TryGetValue(key, out value) ? value : 0;
	}

	public static void setInt(string key, int value) {
		ints[key] = value;
	}

	public static string getSelectedVehicle() {
		return selectedVehicle;
	}

	public static void setSelectedVehicle(string name) {
		selectedVehicle = name;
		PlayerPrefs.SetString("selected_vehicle", name);
	}

	public static string getSelectedOrSavedVehicle() {
		// The saved name is cached once it is read; if it is empty too, the next call reads
		// PlayerPrefs again.
		if (selectedVehicle == string.Empty) {
			selectedVehicle = PlayerPrefs.GetString("selected_vehicle");
		}
		return selectedVehicle;
	}
}
