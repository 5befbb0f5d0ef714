using UnityEngine;

public class PlatformHider : MonoBehaviour {

	public bool showInEditor = true;
	public bool showInIOS = true;
	public bool showInAndroid = true;
	public bool showInWP8 = true;
	public bool showInWebGL = true;

	void Awake () {
		if (!showInAndroid) {
			gameObject.SetActive(false); 
		}
	}
}
