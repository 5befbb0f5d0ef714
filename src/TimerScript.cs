/*
 * Shows and advances the level timer kept in GameManager.timerTime. A positive starting value
 * makes it count down; otherwise it counts up. Only an instance with isCounterMainTimer changes
 * the time, once per FixedUpdate. Every instance redraws the time when time tracking is needed.
 */
using UnityEngine;

public class TimerScript : MonoBehaviour {
	public bool isCounterMainTimer = true;
	private bool isDownTimer;
	private TextMesh textMesh;

	// Use this for initialization
	void Start () {
		if (GameManager.instance.timerTime > 0)
		{
			isDownTimer = true;
		}

		textMesh = GetComponent<TextMesh>();

		if (!GameManager.instance.isTimeTrackerNeeded())
		{
			// When the level needs no timer, level id 6 shows a faded, smaller "Free Mode" label;
			// other levels show blank text.
			if (GameManager.instance.getCurrentLevel().id == 6)
			{
				textMesh.text = "Free Mode";
				textMesh.color = new Color(textMesh.color.r, textMesh.color.g, textMesh.color.b, 0.3f);
				textMesh.characterSize = textMesh.characterSize * 0.75f;
			}
			else
			{
				textMesh.text = string.Empty;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (GameManager.instance.isTimeTrackerNeeded())
		{
			textMesh.text = TimerUtil.timeToString(GameManager.instance.timerTime);
		}
	}

	void FixedUpdate()
	{
		if (!isCounterMainTimer)
		{
			return;
		}

		if (isDownTimer)
		{
			GameManager.instance.timerTime -= Time.fixedDeltaTime;
		}
		else
		{
			GameManager.instance.timerTime += Time.fixedDeltaTime;
		}

		// A countdown that passes zero is clamped to 0 and reports timerFinished; for example,
		// 0.01 minus a 0.02 step gives -0.01.
		if (GameManager.instance.timerTime < 0)
		{
			GameManager.instance.timerTime = 0;
			GameManager.instance.timerFinished();
		}
	}
}
