// Stand-in for the vehicle-physics package's VehicleAudio: gear and engine rpm made up from the speed, no sound.
using UnityEngine;

namespace EVP
{
	public class VehicleAudio : MonoBehaviour
	{
		public int simulatedGear;
		public float simulatedEngineRpm;

		VehicleController controller;

		void Awake()
		{
			controller = GetComponent<VehicleController>();
		}

		void Update()
		{
			float v = controller.speed;
			float abs = Mathf.Abs(v);
			if (v < -0.1f) {
				simulatedGear = -1;
			} else if (abs <= 0.1f) {
				simulatedGear = 0;
			} else {
				simulatedGear = abs >= 40 ? 5 : 1 + (int)(abs / 10);
			}
			simulatedEngineRpm = 800 + (abs % 10) * 500;
		}
	}
}
