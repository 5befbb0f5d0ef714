// Stand-in for the vehicle-physics package's VehicleController: plain box driving, no wheels.
using UnityEngine;

namespace EVP
{
	public class VehicleController : MonoBehaviour
	{
		public enum PositionMode { Accurate, Fast }
		public enum UpdateRate { OnUpdate, OnFixedUpdate }

		public float maxBrakeForce;
		public float brakeAssistRatio;
		public bool brakeAssist;
		public float maxDriveForce;
		public float maxSpeedForward;
		public float maxSpeedReverse;
		public float centerOfMassHeightOffset;
		public float tractionControlRatio;
		public bool tractionControl;
		public float aeroDrag;
		public PositionMode wheelPositionMode;
		public UpdateRate spinUpdateRate;

		public float steerInput;
		public float throttleInput;
		public float brakeInput;
		public float handbrakeInput;

		public float speed { get; private set; }

		Rigidbody rb;

		void Awake()
		{
			rb = GetComponent<Rigidbody>();
		}

		void FixedUpdate()
		{
			float dt = Time.fixedDeltaTime;
			float v = Vector3.Dot(rb.velocity, transform.forward);
			v += throttleInput * maxDriveForce / rb.mass * dt;
			// Brakes slow toward standstill and never push the other way.
			float brake = (brakeInput + handbrakeInput) * maxBrakeForce / rb.mass * dt;
			v = v > 0 ? Mathf.Clamp(v - brake, 0, v) : Mathf.Clamp(v + brake, v, 0);
			v = Mathf.Clamp(v, -maxSpeedReverse, maxSpeedForward);

			Vector3 angles = transform.rotation.eulerAngles;
			transform.rotation = Quaternion.Euler(new Vector3(angles.x, angles.y + steerInput * v * 4 * dt, angles.z));

			rb.velocity = transform.forward * v;
			speed = v;
		}

		public void ResetVehicle()
		{
			rb.velocity = Vector3.zero;
			speed = 0;
			transform.rotation = Quaternion.Euler(new Vector3(0, transform.rotation.eulerAngles.y, 0));
		}
	}
}
