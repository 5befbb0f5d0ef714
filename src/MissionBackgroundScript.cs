 /*
  * Pulses a mission tile by shrinking its x and z scale and darkening its material color each
  * frame, then growing and brightening it, turning around when x moves more than range away from
  * the starting scale. Each instance jitters its step size by up to 10% at start, so tiles drift
  * out of step with each other. A click forwards to the parent MissionObjectScript to start the
  * mission.
  */
 using UnityEngine;
 
 public class MissionBackgroundScript : UIElement {
 	
 	/** storage for animation start parameters **/
 	private Vector3 startScale;
 	private Color startColor;
 	private Transform iconTransform;
 	private MeshRenderer iconMeshRenderer;
 	
 	/** animation: range of icon scale **/
 	private float range = 0.001f; /** units **/
 	/** animation: speed of scale and color change **/
 	/** must be small **/
 	/** may be changed from level to level randomly to add some mess **/
 	private float changeValue = 0.00001f;
 	private int colorChangeParam = 30;
 	
 	/** aux : direction of animation **/
 	private bool toDown = true;
 	
 	void Start () {
 		StartForAnimation();
 	}
 	
 	void Update () {
 		UpdateForAnimation();
 	}
 	
	
	public override void Click() {
		MissionObjectScript mos = GetComponentInParent<MissionObjectScript>();
		mos.startMission();
	}
	
	private void StartForAnimation() {
		startScale = transform.localScale;
 		iconMeshRenderer = GetComponent<MeshRenderer>();
 		iconTransform = GetComponent<Transform>();
 		startColor = iconMeshRenderer.material.color;
 		// Example: the default 0.00001 becomes a value between 0.000009 and 0.000011.
 		changeValue = Random.Range(changeValue - changeValue*0.1f, changeValue + changeValue*0.1f);
	}
	
	private void UpdateForAnimation() {
		
 		if (toDown) {
 			// Y is forced to 1 on every step, and only x decides when the direction turns.
 			iconTransform.localScale = new Vector3(iconTransform.localScale.x - changeValue, 1, iconTransform.localScale.z - changeValue);
 			// The color moves 30 times faster than the scale, about 0.0003 per channel per frame;
 			// no alpha is passed, so alpha becomes 1.
 			iconMeshRenderer.material.color = new Color(iconMeshRenderer.material.color.r - changeValue*colorChangeParam, iconMeshRenderer.material.color.g - changeValue*colorChangeParam, iconMeshRenderer.material.color.b - changeValue*colorChangeParam);
			// The second test also turns the pulse if x would go negative.
			if ((iconTransform.localScale.x < startScale.x - range) || (iconTransform.localScale.x < 0)) {
				toDown = false;
			}
 		} else {
 			iconTransform.localScale = new Vector3(iconTransform.localScale.x + changeValue, 1, iconTransform.localScale.z + changeValue);
 			iconMeshRenderer.material.color = new Color(iconMeshRenderer.material.color.r + changeValue*colorChangeParam, iconMeshRenderer.material.color.g + changeValue*colorChangeParam, iconMeshRenderer.material.color.b + changeValue*colorChangeParam);
 			if (iconTransform.localScale.x > startScale.x + range) {
 				toDown = true;
 			}
 		}
	}
 	
 }
