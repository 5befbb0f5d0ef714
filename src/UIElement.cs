using UnityEngine;

//inherits to clickable 3d object
public abstract class UIElement : MonoBehaviour {
	/// <summary>
	/// Empty defaults let the input manager call any handler on any UIElement.
	/// </summary>
	public virtual void Click() {}
	public virtual void notifyClickOnButton(string clickedGameObjectName) {}
	public virtual void Slide(Vector2 deltaPosition) {}
}
