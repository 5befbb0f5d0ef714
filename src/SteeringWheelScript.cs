using UnityEngine;

public class SteeringWheelScript : MonoBehaviour {
	// Update is called once per frame
	void Update () {
		// The z angle is -70 degrees per unit of roll. For example, a roll of 0.5 gives -35
		// degrees.
		transform.rotation = Quaternion.Euler(new Vector3(0, 0, -InputManager.roll * 70));
	}
}
