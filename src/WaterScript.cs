using UnityEngine;

/*
 * Water script, causes to restart car if its fall down
 * 
*/

[RequireComponent(typeof(Collider))]//Ensure attached collider
public class WaterScript : MonoBehaviour {

    void OnTriggerEnter(Collider collider)
    {
        // Only colliders on the Player layer end the run with a crash.
        if (collider.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            GameManager.instance.doDeathAction("CRASH...");
        }
    }
}
