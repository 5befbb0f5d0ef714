/*
 * Clicking a free-world icon points level slot 6 at the scene named after this object, then starts
 * it.
 */
using UnityEngine;

public class FreeWorldIconScript : UIElement {
	public override void Click () {
		SoundEffects.instance.playSound (SoundEffects.instance.buttonClick2);
		NativeController.trackEvent("Free Mode " + Registry.getSelectedVehicle ());
		NativeController.trackEvent("Free World " + gameObject.name);
		Levels.instance.getByIndex(6).scene = gameObject.name;
		MenuPageManager.openGame(6);
	}
}
