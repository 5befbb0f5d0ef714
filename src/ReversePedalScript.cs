using UnityEngine;

/// <summary>
/// Shrinks the pedal to 80% while reverse is held and eases it back otherwise.
/// </summary>
public class ReversePedalScript : MonoBehaviour {
	Vector3 scale;
	// Use this for initialization
	void Start () {
		scale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		if (InputManager.reverse == 1)
		{
			// The step is a fraction per frame. From full size, one frame gives 0.94 scale.
			transform.localScale = Vector3.Lerp(transform.localScale, scale * 0.8f, 0.3f);
		}
		else
		{
			transform.localScale = Vector3.Lerp(transform.localScale, scale, 0.4f);
		}
	}
}
