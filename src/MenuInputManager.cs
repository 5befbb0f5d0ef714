/*
 * Turns the first touch into menu input. A touch that ends over a collider calls Click on its
 * UIElement, and a moving touch calls Slide and also sets the shared scrollerVector. The static
 * disableEvents flag stops both while a level loads.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class MenuInputManager : MonoBehaviour {
	
	float resolution;
	
	/// <summary>
	/// Static so MenuPageManager.openGame can block input without a reference; Start clears it each
	/// time this component starts.
	/// </summary>
	public static bool disableEvents = false;
	Ray clickBegunRay;
	private Vector2 clickBegunPosition;
	LayerMask layerMask;
	//private
	Camera uiCamera;
	
	public static Vector3 scrollerVector = Vector3.zero;
	
	public float sensetivity = 3f;
	public float inertionFactor = 5f;
	
	void Awake() {
		uiCamera = GetComponent<Camera>();
	}
	
	void Start () {
		disableEvents = false;
	}
	
	void Update() {
		// The scroll eases off once the finger stops moving.
		scrollerVector = Vector3.Lerp(scrollerVector, Vector3.zero, Time.deltaTime * inertionFactor);
		if (disableEvents) {
			return;
		}
		
		//touch end
		Ray ray = new Ray();
		if(Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Ended) {
				// Rays come from Camera.main, so that camera must see the UI colliders.
				ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit)) {
					// Hits on colliders without a UIElement are ignored; a handler's own error is
					// logged, not swallowed.
					UIElement element = hit.collider.gameObject.GetComponent<UIElement>();
					if(element != null) {
						element.Click();
					}
				}
				
			}
		}
		
		//touch move
		if(Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Moved) {
				scrollerVector = Input.GetTouch(0).deltaPosition * sensetivity;
				ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit)) {
					UIElement element = hit.collider.gameObject.GetComponent<UIElement>();
					if(element != null) {
						element.Slide(Input.GetTouch(0).deltaPosition);
					}
				}
				
			}
		}
	}	
	
}
