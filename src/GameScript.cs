/*
 * Runs the driving scene. Awake starts the attempt through GameManager and turns on the level
 * object. It then spawns the selected vehicle prefab at the StartPosition-tagged marker, tunes the
 * vehicle controller from the vehicle's stats and adds snow effects in winter scenes. Each Update
 * ends the attempt on too much damage or a crash flag. It also disables vehicle audio while time
 * is stopped and publishes gear, speed, rpm and position through Registry. FixedUpdate turns
 * InputManager axes into steering, throttle and brake. Registry is the store shared with other
 * components, through keys such as "damage" and "FullyDamaged".
 */
using UnityEngine;
using EVP;

public class GameScript : MonoBehaviour {

	public EVP.VehicleCameraController cameraController;

	private EVP.VehicleController currentVehicleController;
	private EVP.VehicleAudio currentVehicleAudio;
	private EVP.VehicleDamage currentVehicleDamage;

	void Awake() {
		// Must run first, because it resolves the current level and fills in a default vehicle,
		// and the lookups below depend on both.
		GameManager.instance.awakeGame ();

        try {
			// Clears damage left from a previous attempt, so the damage-limit check in Update does
			// not fire at once.
			Registry.setFloat("damage", 0);
			// Turns on the first child of the object named "Levels" plus the vehicle name. If that
			// object is missing, the lookup throws and the error is logged.
			GameObject.Find ("Levels"+Registry.getSelectedVehicle ()).transform.GetChild (0).gameObject.SetActive (true);
		} catch (System.Exception e) {
            Debug.LogError("Level object not created in editor " + e.ToString());
        }

		Transform vehicleTF;
		var vehResource = Resources.Load("Vehicles/"+Registry.getSelectedVehicle());
		GameObject vehGO = (GameObject)Instantiate (vehResource); // Creates vehicle from level
		vehicleTF = vehGO.transform;
		Transform startPointTransform = GameObject.FindGameObjectWithTag ("StartPosition").transform;
		// The vehicle is placed 0.2 units above the start marker and given the marker's rotation.
		vehicleTF.position = startPointTransform.position + Vector3.up * 0.2f;
		vehicleTF.rotation = startPointTransform.rotation;

		// position vehicle at start and setup controllers
		currentVehicleController = vehicleTF.GetComponent<VehicleController> ();

		currentVehicleAudio = vehicleTF.GetComponent<VehicleAudio> ();

		currentVehicleDamage = vehicleTF.GetComponent<VehicleDamage> ();

		cameraController.target = vehicleTF;

        // Must come after the controller is fetched above, since it writes straight into it.
        setupVehicleParams();

		// weather
		if (GameManager.instance.getCurrentLevel ().scene == "winter") {
			var snowResource = Resources.Load("Weather/Snow");
			GameObject snowGO = (GameObject)Instantiate (snowResource);
			snowGO.transform.parent = vehGO.transform;
			// After parenting, the prefab's own world position and rotation become offsets from
			// the vehicle, so the effect travels with it.
			snowGO.transform.localPosition = snowGO.transform.position;
			snowGO.transform.localRotation = snowGO.transform.rotation; 

            snowResource = Resources.Load("Weather/SnowWind");
            snowGO = (GameObject)Instantiate(snowResource);
            snowGO.transform.parent = vehGO.transform;
            snowGO.transform.localPosition = snowGO.transform.position;
            snowGO.transform.localRotation = snowGO.transform.rotation;

        }
        else if (GameManager.instance.getCurrentLevel().scene == "mountains")
        {
        }

		cameraController.transform.position = vehicleTF.position;
		vehGO.SetActive (true);
		cameraController.gameObject.SetActive (true);
		// The camera is reset twice: almost at once, and again after 0.1 s.
		Invoke ("afterInitActions", 0.001f);
		Invoke ("afterInitActions", 0.1f);
	}

    void setupVehicleParams()
    {
        Vehicle veh = Vehicles.instance.getByName(Registry.getSelectedVehicle());

        // Stat examples: brakes 0.5 gives a brake force of 4000, and brake assist turns on at 0.5
        // or above. Engine 1 gives 3000 + 3300 + 800 = 7100 drive force, while 0.5 gives 4650.
        // Speed 1 gives 70 forward and 25 reverse.
        currentVehicleController.maxBrakeForce = 2500 + veh.brakes * 3000;
        currentVehicleController.brakeAssistRatio = 0.3f;
        if (veh.brakes >=0.5f)
        {
            currentVehicleController.brakeAssist = true;
        }
        else
        {
            currentVehicleController.brakeAssist = false;
        }

        // engine
        currentVehicleController.maxDriveForce = 3000 + veh.engine * 3300 + (veh.engine == 1 ? 800 : 0);
        currentVehicleController.maxSpeedForward = 5 + veh.speed * 65;
        currentVehicleController.maxSpeedReverse = 5 + veh.speed * 20;
        // Higher controls lower the centre of mass: controls 1 gives 0.084. Traction control turns
        // on at 0.4 or above.
        currentVehicleController.centerOfMassHeightOffset = 0.184f - veh.controls * 0.10f;
        currentVehicleController.tractionControlRatio = 0.3f;
        if (veh.controls >= 0.4f)
        {
            currentVehicleController.tractionControl = true;
        }
        else
        {
            currentVehicleController.tractionControl = false;
        }

        currentVehicleController.aeroDrag = 1.5f;
        // misc
        currentVehicleController.wheelPositionMode = VehicleController.PositionMode.Fast;
        currentVehicleController.spinUpdateRate = VehicleController.UpdateRate.OnUpdate;
    }

	void afterInitActions() {
		cameraController.ResetCamera ();
	}

	void Update () {
		if(currentVehicleController == null){
			return;
		}
        float fDamage = Registry.getFloat("damage");

        // Only "car" levels die from damage. Resetting damage to 0 keeps this from firing again
        // each frame, and time stops 2 s later.
        if (GameManager.instance.getCurrentLevel().gameType == "car" && fDamage > GameManager.instance.getCurrentLevel().damageLimit) {
			Registry.setFloat("damage", 0);
			GameManager.instance.doDeathAction ("Too much damage ...");
			Invoke ("stopTime", 2);
		}

		// Once the attempt ends the camera stops following, and the position update below stops as
		// well.
		if (GameManager.instance.isGameFinished) {
			cameraController.target = null;
		}


        // The flag is cleared after it is used, so the crash death and the 5 s stop are scheduled
        // once.
        if (Registry.getInt("FullyDamaged") == 1 && !GameManager.instance.isGameFinished)
        {
            GameManager.instance.doDeathAction("CRASH...");
            Registry.setInt("FullyDamaged", 0);
            Invoke("stopTime", 5);
        }

        // Vehicle audio is silenced while time is stopped (timeScale 0).
        if (Time.timeScale == 0)
        {
            currentVehicleAudio.enabled = false;
        }
        else
        {
            currentVehicleAudio.enabled = true ;

        }

        // Written every frame for other readers of Registry.
        Registry.setInt ("show_gear", currentVehicleAudio.simulatedGear);
		Registry.setFloat ("show_speed", Mathf.Abs(currentVehicleController.speed));
		Registry.setFloat ("show_motor_rpm", currentVehicleAudio.simulatedEngineRpm);

		if (cameraController.target != null) {
			Registry.vehicleCurrentPosition = cameraController.target.position;
		}
		Registry.cameraRotation = cameraController.transform.rotation;


		doBasicButtonInput ();

	}

	void FixedUpdate() {
		if(currentVehicleController == null){
			return;
		}
        
        doKeyboardInput();
	}

	void doBasicButtonInput() {
		// The reset button repairs damage and resets the vehicle together.
		if(InputManager.refresh) {
			this.currentVehicleDamage.Repair();
			this.currentVehicleController.ResetVehicle();
		}
		
		if(InputManager.switchCamera) {
			this.cameraController.NextCameraMode();
		}
	}

	void doTouchInput() {
		
	}

	/// <summary>
	/// Runs from FixedUpdate. Above 0.1 forward speed, throttle and brake pass through unchanged.
	/// At lower speed, brake above 0.1 becomes negative throttle (reverse): speed 0 with brake 0.8
	/// gives a throttleInput of -0.8. Throttle while rolling backwards faster than 0.1 becomes
	/// braking. With neither input above 0.1 near standstill, both inputs stay 0.
	/// </summary>
	void doKeyboardInput() {
		float steering = Mathf.Clamp(InputManager.roll, -1f, 1f);
		float handbrake = Mathf.Clamp01(InputManager.handBrake);
		
		float throttle = 0f;
		float brake = 0f;
		
		
			// get separate input to determine allowed throttle and brakes
			throttle = Mathf.Clamp01(InputManager.forward);
			brake = Mathf.Clamp01(InputManager.reverse);
			
			// depending on drive mode combine separate throttle and brake to give relative inputs
			float combinedThrottle = 0f;
			float combinedBrake = 0f;
			
		// brake threshold determines speed to which vehicle will break if brake button is held down but throttle is not
		float brakeThreshold = 0.1f;
		// throttle threshold determines the activation from where the throttle will be activated.
		float throttleThreshold = 0.1f;
			
			if(currentVehicleController.speed > brakeThreshold) {
				// use normal relative brake controls
				combinedThrottle = throttle;
				combinedBrake = brake;
			} else 	if(brake > throttleThreshold) {
				// braking input
				combinedThrottle = -brake;
				combinedBrake = 0;
			} else 	if(throttle > throttleThreshold) {
			if(currentVehicleController.speed < -brakeThreshold) {
					// vehicle is moving backwards and d throttle is down
					combinedThrottle = 0;
					combinedBrake = throttle;
				} else {
					// use normal throttle controls
					combinedThrottle = throttle;
					combinedBrake = 0;
				}
			}
			
			// set input on vehicle
			currentVehicleController.steerInput = steering;
			currentVehicleController.throttleInput = combinedThrottle;
			currentVehicleController.brakeInput = combinedBrake;
			currentVehicleController.handbrakeInput = handbrake;
	}

    void stopTime()
    {

        TimerUtil.stopTime();
    }
}
