/*
 * Forwards a click to notifyObject, passing this object's name as the button.
 */
using UnityEngine;

public class MenuButton : UIElement {
	public UIElement notifyObject;
	public override void Click () {
		notifyObject.notifyClickOnButton(gameObject.name);
	}
}
