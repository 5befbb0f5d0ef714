/*
 * Shows the selected vehicle's controls, speed and brakes as three bars, each drawn by the first
 * child of its bar object. Start records each child's starting position and scale. Update polls
 * the selected vehicle and redraws only when it changes.
 */
using UnityEngine;

public class ObjectParameterManager : MonoBehaviour {
	public GameObject speedProgress;
	public GameObject brakesProgress;
	public GameObject controlsProgress;
	Vector3 controlPos;
	Vector3 brakesPos;
	Vector3 speedPos;
	Vector3 controlScale;
	Vector3 speedScale;
	Vector3 brakesScale;
	/// <summary>
	/// Starts null, so the first Update draws the bars once a vehicle is found.
	/// </summary>
	Vehicle currentVehicle;
	// Use this for initialization
	void Start () {
		controlPos = controlsProgress.transform.GetChild(0).transform.localPosition;
		brakesPos = brakesProgress.transform.GetChild(0).transform.localPosition;
		speedPos = speedProgress.transform.GetChild(0).transform.localPosition;
		
		controlScale = controlsProgress.transform.GetChild(0).transform.localScale;
		speedScale = speedProgress.transform.GetChild(0).transform.localScale;
		brakesScale = brakesProgress.transform.GetChild(0).transform.localScale;
	}
	
	void Update() {
		// This compares references, so a redraw happens whenever getByName returns a different
		// object from last time.
		if(currentVehicle != Vehicles.instance.getByName(Registry.getSelectedVehicle())) {
			currentVehicle = Vehicles.instance.getByName(Registry.getSelectedVehicle());
			setProgressBar(currentVehicle.controls, currentVehicle.speed, currentVehicle.brakes);
		}
	}
	
	/// <summary>
	/// Bar width is value + 0.4, and x shifts by getDelta from the recorded start; controls 0.5
	/// gives scale x 0.9 and a shift of 0.4.
	/// </summary>
	public void setProgressBar(float controls, float speed, float brakes) {
		resetPositions();
		controlsProgress.transform.GetChild(0).transform.localScale = new Vector3(controls + 0.4f, controlScale.y, controlScale.z);
		controlsProgress.transform.GetChild(0).transform.localPosition = new Vector3(controlPos.x + getDelta(controls) , controlPos.y, controlPos.z);
		speedProgress.transform.GetChild(0).transform.localScale = new Vector3(speed + 0.4f, speedScale.y, speedScale.z);
		speedProgress.transform.GetChild(0).transform.localPosition = new Vector3(speedPos.x + getDelta(speed), speedPos.y, speedPos.z);
		brakesProgress.transform.GetChild(0).transform.localScale = new Vector3(brakes + 0.4f, brakesScale.y, brakesScale.z);
		brakesProgress.transform.GetChild(0).transform.localPosition = new Vector3(brakesPos.x + getDelta(brakes), brakesPos.y, brakesPos.z);
	}
	
	/// <summary>
	/// Amount 0 gives 0.15, and amount 1 gives 0.65.
	/// </summary>
	public float getDelta(float amount) {
		return (amount + 0.3f) / 2.0f;
	}
	
	/// <summary>
	/// Restores the values recorded in Start; if Start has not run yet, they are all zero vectors.
	/// </summary>
	public void resetPositions() {
		controlsProgress.transform.GetChild(0).transform.localPosition = controlPos;
		controlsProgress.transform.GetChild(0).transform.localScale = controlScale;
		speedProgress.transform.GetChild(0).transform.localPosition = speedPos;
		speedProgress.transform.GetChild(0).transform.localScale = speedScale;
		brakesProgress.transform.GetChild(0).transform.localPosition = brakesPos;
		brakesProgress.transform.GetChild(0).transform.localScale = brakesScale;
	}

}
