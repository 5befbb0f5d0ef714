/*
 * Shows or hides its slide by switching the whole object active or inactive.
 */
using UnityEngine;

public class MenuSlideEffect : MonoBehaviour {

	public void show() {
		gameObject.SetActive(true);
	}

	public void hide() {
		gameObject.SetActive(false);
	}
}
