// Stand-in for the vehicle-physics package's VehicleDamage: impacts add up in Registry "damage", no mesh deformation.
using UnityEngine;

namespace EVP
{
	public class VehicleDamage : MonoBehaviour
	{
		void OnCollisionEnter(Collision collision)
		{
			float damage = Registry.getFloat("damage") + collision.relativeVelocity.magnitude / 5;
			Registry.setFloat("damage", damage);
			if (damage >= 10) {
				Registry.setInt("FullyDamaged", 1);
			}
		}

		public void Repair()
		{
			Registry.setFloat("damage", 0);
			Registry.setInt("FullyDamaged", 0);
		}
	}
}
