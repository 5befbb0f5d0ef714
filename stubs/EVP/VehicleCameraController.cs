// Stand-in for the vehicle-physics package's VehicleCameraController: follows the target at a fixed offset per mode.
using UnityEngine;

namespace EVP
{
	public class VehicleCameraController : MonoBehaviour
	{
		public enum CameraMode { Behind, Top, Close }

		public Transform target;
		public CameraMode mode = CameraMode.Behind;

		void Update()
		{
			place();
		}

		public void NextCameraMode()
		{
			mode = (CameraMode)(((int)mode + 1) % 3);
		}

		public void ResetCamera()
		{
			place();
		}

		void place()
		{
			if (target == null) {
				return;
			}
			transform.position = target.position + target.rotation * offset();
			transform.rotation = target.rotation;
		}

		Vector3 offset()
		{
			switch (mode) {
			case CameraMode.Top:
				return new Vector3(0, 12, -1);
			case CameraMode.Close:
				return new Vector3(0, 1.5f, -4);
			default:
				return new Vector3(0, 3, -8);
			}
		}
	}
}
