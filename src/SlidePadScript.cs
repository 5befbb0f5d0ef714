/*
 * Turns horizontal drags into button notifications. Drag deltas add up and decay each frame; past
 * a threshold based on screen size, they send leftButton's or rightButton's name to notifyObject,
 * then input locks briefly.
 */
using UnityEngine;

public class SlidePadScript : UIElement {
	public GameObject leftButton;
	public GameObject rightButton;
	public UIElement notifyObject;
	
	bool lockMode = false;
	float slideTotalDelta = 0f;
	float minInchesToSlide = 10f;
	public override void Slide (Vector2 deltaPosition) {

		if(lockMode) {
			Invoke("unlock", 0.2f);
			return;
		}
		
		slideTotalDelta+=deltaPosition.x;
	}
	
	void unlock() {
		lockMode = false;
	}
	
	void Update() {
		slideTotalDelta = Mathf.Lerp(slideTotalDelta, 0f, Time.deltaTime);

		// The threshold is 10 * width / dpi pixels, so 1080 wide at 432 dpi gives 25. A rightward
		// drag sends leftButton.
		if (slideTotalDelta > minInchesToSlide * (Screen.width/Screen.dpi)) {
			slideTotalDelta = 0f;
			lockMode = true;
			notifyObject.notifyClickOnButton(leftButton.name);
		} else if (slideTotalDelta < -minInchesToSlide * (Screen.width/Screen.dpi)) {
			slideTotalDelta = 0f;
			lockMode = true;
			notifyObject.notifyClickOnButton (rightButton.name);
		}
	}
}
