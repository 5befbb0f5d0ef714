using UnityEngine;

public static class TimerUtil {

	public static string timeToString(float seconds) {
		// Fractions are dropped and minutes are not capped: 125.9 gives 02:05 and 6000 gives
		// 100:00.
		int total = (int)seconds;
		return string.Format("{0:00}:{1:00}", total / 60, total % 60);
	}

	public static void pause() {
		Time.timeScale = 0;
	}

	public static void stopTime() {
		Time.timeScale = 0;
	}

	public static void release() {
		Time.timeScale = 1;
	}
}
