// Stand-in for the phone-side app-store bridge: logs which app it would open.
using UnityEngine;

public static class NativeFunctions
{
	public static void openMissionSniperApp() { openApp("MissionSniper"); }
	public static void openGunCamera3DApp() { openApp("GunCamera3D"); }
	public static void openOffroadApp() { openApp("Offroad"); }
	public static void openSniperCamera3DApp() { openApp("SniperCamera3D"); }
	public static void openMotoApp() { openApp("Moto"); }
	public static void openPlanePilotApp() { openApp("PlanePilot"); }
	public static void openCitySniperApp() { openApp("CitySniper"); }
	public static void openHuntApp() { openApp("Hunt"); }
	public static void openTankApp() { openApp("Tank"); }
	public static void openTruckApp() { openApp("Truck"); }

	static void openApp(string name)
	{
		Debug.Log("open app " + name);
	}
}
