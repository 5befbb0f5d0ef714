using UnityEngine;

public class ProgressBarScript : MonoBehaviour {

	private Vector3 fullScale;
	private bool fullScaleKept = false;

	/// <summary>
	/// Experience 0..10 fills the bar in tenths, e.g. 7 gives 70% of the bar's full width.
	/// </summary>
	public void setProgressStatus(int exp) {
		Transform bar = transform.GetChild(0);
		if (!fullScaleKept) {
			fullScale = bar.localScale;
			fullScaleKept = true;
		}
		bar.localScale = new Vector3(fullScale.x * exp / 10f, fullScale.y, fullScale.z);
	}
}
