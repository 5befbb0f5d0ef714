/*
 * Shows the game manager's failure reason in this popup's text each time the popup is enabled.
 */
using UnityEngine;

public class DeathPopupScript : MonoBehaviour {
	public TextMesh failureText;

	void OnEnable()
	{
		failureText.text = GameManager.instance.failureReason;
	}
}
