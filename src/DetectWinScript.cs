/*
 * Declares a win while a Player-layer collider stays inside this trigger. Three conditions must
 * all hold: the vehicle body, two parents above the collider, is moving slower than the velocity
 * limit; the collider is within the distance limit of this object; and it faces along or against
 * this object within the angle limit. When they do, it calls the game manager's win action and
 * zeroes the vehicle's velocity.
 */
using UnityEngine;

public class DetectWinScript : MonoBehaviour {
	public float minVelocityForWin = 0.5f;
	public float minAngleForWin = 30f;
	public float minDistanceForWin = 0.5f;

	void OnTriggerStay(Collider collider) 
	{
		if (collider.gameObject.layer == LayerMask.NameToLayer("Player"))
		{
			Vector3 vehiclePosition = Registry.vehicleCurrentPosition;
			Rigidbody vehicleRigidBody = collider.transform.parent.parent.gameObject.GetComponent<Rigidbody>();
			float angle = Vector3.Angle(collider.transform.forward, transform.forward);
			float distance = Vector3.Distance (collider.transform.position, transform.position);

			if (vehicleRigidBody.velocity.magnitude < minVelocityForWin)
			{
				// Either facing passes: with a limit of 30, angles below 30 or above 150 are
				// accepted.
				if (angle < minAngleForWin || angle > 180 - minAngleForWin)
				{
					if (distance <= minDistanceForWin)
					{
						GameManager.instance.doWinAction();
						vehicleRigidBody.velocity = new Vector3(0, 0, 0);
					}
				}
			}
		}
	}
}
