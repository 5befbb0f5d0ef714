/*
 * Pulses the scale each physics step, easing toward startScale plus scaleSize and then back to
 * startScale, switching direction once x is within 0.005 of the target.
 */
using UnityEngine;

public class SizeChangeAnimationScript : MonoBehaviour {
	private bool back;
	
	private Vector3 startScale;
	
	public Vector3 scaleSize = new Vector3(0.5f, 0.5f, 0.5f);
	
	public float scaleSpeed = 0.1f;
	
	void Start () {
		 startScale = transform.localScale;
	}
	
	void FixedUpdate() {
		
		if (!back) {
			transform.localScale = Vector3.Lerp(transform.localScale, startScale + scaleSize, scaleSpeed);
			// Only x is tested; with scaleSize.x at 0 the direction flips every step.
			if (Mathf.Abs(transform.localScale.x - startScale.x  - scaleSize.x) < 0.005f) {
				back = true;
			}
		} else {
			transform.localScale = Vector3.Lerp(transform.localScale,  startScale, scaleSpeed);
			if (Mathf.Abs(transform.localScale.x - startScale.x) < 0.005f) {
				back = false;
			}
		}
		
	}
	
}
