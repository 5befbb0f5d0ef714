using UnityEngine;

/// <summary>
/// Each showStars call plays a click and advances currentStar by one.
/// </summary>
public class StarsManager : MonoBehaviour {

	private int currentStar;
	private Transform starHolder;
	private int frameCounter;

	// Use this for initialization
	void Start () {
		if (GameManager.instance.isWin)
		{

		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void showStars()
	{
		SoundEffects.instance.playSound(SoundEffects.instance.buttonClick3);
		currentStar++;
	}
}
