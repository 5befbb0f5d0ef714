/*
 * Caches its TextMesh at start; Update returns at once and does nothing.
 */
using UnityEngine;

public class InfoTextScript : MonoBehaviour {

	private TextMesh textMesh;
	
	private string info = "";

	void Start () {
		textMesh = GetComponent<TextMesh>();
	}
	
	void Update () {
		return;
	}
}
