/*
 * Moves the object's x to half the screen aspect ratio, right or left, once at start and, if
 * refresh is set, every second after that.
 */
using UnityEngine;

public class GameUIAnchor : MonoBehaviour {
	
	public bool right;
	
	public bool left;
	
	private float ratio = 1;
	
	public bool refresh = false;
	
	void Start () {
		doRefresh();
		
		if (refresh) {
			InvokeRepeating("doRefresh", 1.0f, 1.0f);
		}
	}
	
	private void doRefresh() {
		// A 1920 by 1080 screen gives a ratio of about 1.78, so x becomes 0.89 or -0.89.
		ratio = (float)Screen.width / (float)Screen.height;
		if (right) {
			transform.position = new Vector3(ratio / 2, transform.position.y, transform.position.z);
		}
		if (left) {
			transform.position = new Vector3(-ratio / 2, transform.position.y, transform.position.z);
		}
	}
	
}
