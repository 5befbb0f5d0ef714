/*
 * Shows the selected vehicle's name in this TextMesh each time the object is enabled.
 */
using UnityEngine;

public class SelectedTitleScript : MonoBehaviour {
	void OnEnable() {
		gameObject.GetComponent<TextMesh>().text = Registry.getSelectedVehicle();
	}
}
