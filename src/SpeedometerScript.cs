/*
 * Activates one of four speedometer objects at start, picked by the selected vehicle's name
 * string, with several vehicle names sharing each speedometer. It only turns one on, so the others
 * keep whatever active state they had in the scene.
 */
using UnityEngine;

public class SpeedometerScript : MonoBehaviour {

	public GameObject speedometer1;
	
	public GameObject speedometer2;
	
	public GameObject speedometer3;
	
	public GameObject speedometer4;

	// Use this for initialization
	void Start()
	{
		// Names must match exactly, including case and spelling, or the default case applies.
		string name = Registry.getSelectedVehicle();
		
		switch (name)
		{
			case "Hyundai Santa Fe":
				speedometer1.SetActive(true);
				break;
			
			case "Hummer H2":
				speedometer3.SetActive(true);
				break;
			
			case "Honda CRV":
				speedometer2.SetActive(true);
				break;
			
			case "Ford Escape":
				speedometer4.SetActive(true);
				break;
			
			case "Nissan Pathfinder":
				speedometer3.SetActive(true);
				break;
			
			case "Infiniti JX35":
				speedometer3.SetActive(true);
				break;
			
			case "Jeep Grand Cherokee":
				speedometer1.SetActive(true);
				break;
			
			case "Toyota Land Cruiser":
				speedometer2.SetActive(true);
				break;
			
			case "Dodge":
				speedometer2.SetActive(true);
				break;
			
			case "Ford Excursion":
				speedometer1.SetActive(true);
				break;
			
			case "Nissan Xterra":
				speedometer3.SetActive(true);
				break;
			
			case "Range Rover":
				speedometer4.SetActive(true);
				break;
			
			case "BMW X5":
				speedometer1.SetActive(true);
				break;
			
			case "Land Rover":
				speedometer3.SetActive(true);
				break;
			
			case "Porche Cayene":
				speedometer2.SetActive(true);
				break;
				
			// Any unlisted name, including null, falls through to the fourth speedometer.
			default:
				speedometer4.SetActive(true);
				break;
		}
	}

}
