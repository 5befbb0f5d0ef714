using UnityEngine;
using System;

/// <summary>
/// The static text is shared by all instances. It keeps growing and is logged even while guiMode is
/// off.
/// </summary>
public class Debuger : MonoBehaviour {

	public bool guiMode = false;
	private static string text = String.Empty;
	// Use this for initialization

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI()
	{
		if (guiMode)
		{
			// Fixed box at (10,10), 100 wide and 700 tall. Longer text gets cut off.
			GUI.Label(new Rect(10, 10, 100, 700), text);
		}
	}

	public static void Log(string log)
	{
		text += "\n" + log;
	}


}
