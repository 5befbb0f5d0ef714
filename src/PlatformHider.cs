using UnityEngine;

public class PlatformHider : MonoBehaviour {

	public bool showInEditor = true;
	public bool showInIOS = true;
	public bool showInAndroid = true;
	public bool showInWP8 = true;
	public bool showInWebGL = true;

	void Awake () {
		bool show = true;
#if UNITY_EDITOR
		show = showInEditor;
#elif UNITY_IOS
		show = showInIOS;
#elif UNITY_ANDROID
		show = showInAndroid;
#elif UNITY_WP8
		show = showInWP8;
#elif UNITY_WEBGL
		show = showInWebGL;
#endif
		if (!show) {
			gameObject.SetActive(false); 
		}
	}
}
