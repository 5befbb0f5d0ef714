/*
 * Maps button names reported through notifyClickOnButton to NativeFunctions calls that open other
 * apps; any name not listed is ignored.
 */
using UnityEngine;

public class MoreAppsMenuScript : UIElement {

	public override void notifyClickOnButton(string buttonName) {
		switch (buttonName) {
		case "MoreAppsMenu_MissionSniper":
			NativeFunctions.openMissionSniperApp();
			break;
		case "MoreAppsMenu_GunCamera3D":
			NativeFunctions.openGunCamera3DApp();
			break;
		case "MoreAppsMenu_Offroad":
			NativeFunctions.openOffroadApp();
			break;
		case "MoreAppsMenu_SniperCamera3D":
			NativeFunctions.openSniperCamera3DApp();
			break;
		case "MoreAppsMenu_Moto":
			NativeFunctions.openMotoApp();
			break;
		// The Flight button opens the plane pilot app, the one case whose name differs from its
		// call.
		case "MoreAppsMenu_Flight":
			NativeFunctions.openPlanePilotApp();
			break;
		case "MoreAppsMenu_CitySniper":
			NativeFunctions.openCitySniperApp();
			break;
		case "MoreAppsMenu_Hunt":
			NativeFunctions.openHuntApp();
			break;
		case "MoreAppsMenu_Tank":
			NativeFunctions.openTankApp();
			break;
		case "MoreAppsMenu_Truck":
			NativeFunctions.openTruckApp();
			break;
		default:
			break;
		}
	}
}
