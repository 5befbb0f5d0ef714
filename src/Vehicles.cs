/*
 * Holds a fixed catalogue of 15 vehicles in a singleton created on first access. Each vehicle's id
 * is its row and its price is id times 1000, so the first is free and the last costs 14000.
 * Ownership is stored in PlayerPrefs per id, and id 0 always counts as owned. buyVehicle spends
 * PlayerModel money. getUnlockedVehicle finds a vehicle whose price a gain in money has just
 * reached.
 */
using System.Collections.Generic;
using UnityEngine;

public class Vehicles {

	private static Vehicles _instance;

	public static Vehicles instance {
		get {
			if (_instance == null) {
				_instance = new Vehicles();
			}
			return _instance;
		}
	}

	private List<Vehicle> vehicles = new List<Vehicle>();

	private Vehicles() {
		// name, brand, engine, speed, brakes, controls; the id is the row and the price id * 1000
		add("Hyundai Santa Fe", "Hyundai", 0.3f, 0.3f, 0.3f, 0.3f);
		add("Hummer H2", "Hummer", 0.35f, 0.35f, 0.35f, 0.35f);
		add("Honda CRV", "Honda", 0.4f, 0.4f, 0.4f, 0.4f);
		add("Ford Escape", "Ford", 0.45f, 0.45f, 0.45f, 0.45f);
		add("Nissan Pathfinder", "Nissan", 0.5f, 0.5f, 0.5f, 0.5f);
		add("Infiniti JX35", "Infiniti", 0.55f, 0.55f, 0.5f, 0.5f);
		add("Jeep Grand Cherokee", "Jeep", 0.6f, 0.6f, 0.55f, 0.55f);
		add("Toyota Land Cruiser", "Toyota", 0.65f, 0.65f, 0.6f, 0.6f);
		add("Dodge", "Dodge", 0.7f, 0.7f, 0.65f, 0.65f);
		add("Ford Excursion", "Ford", 0.75f, 0.75f, 0.7f, 0.7f);
		add("Nissan Xterra", "Nissan", 0.8f, 0.8f, 0.75f, 0.75f);
		add("Range Rover", "Land Rover", 0.85f, 0.85f, 0.8f, 0.8f);
		add("BMW X5", "BMW", 0.9f, 0.9f, 0.85f, 0.8f);
		add("Land Rover", "Land Rover", 0.95f, 0.95f, 0.85f, 0.85f);
		add("Porche Cayene", "Porche", 1f, 1f, 0.9f, 0.9f);
	}

	void add(string name, string brand, float engine, float speed, float brakes, float controls) {
		Vehicle v = new Vehicle(vehicles.Count, name, brand, engine, speed, brakes, controls);
		v.price = v.id * 1000;
		vehicles.Add(v);
	}

	public Vehicle getByName(string name) {
		// The name must match exactly, case included; null when no vehicle has that name.
		return vehicles.Find(v => v.name == name);
	}

	public Vehicle getByIndex(int id) {
		if (id < 0 || id >= vehicles.Count) {
			return null;
		}
		return vehicles[id];
	}

	public IEnumerable<string> getVehicleNames() {
		foreach (Vehicle v in vehicles) {
			yield return v.name;
		}
	}

	/// <summary>
	/// Returns the saved int, not a bool: any value above 0 means owned, and an id never saved
	/// reads 0.
	/// </summary>
	public int isBought(int id) {
		if (id == 0) {
			return 1;
		}
		return PlayerPrefs.GetInt("vehicle_bought_" + id);
	}

	public bool buyVehicle(int id) {
		// Buying a vehicle already owned succeeds without charging.
		if (isBought(id) > 0) {
			return true;
		}
		Vehicle v = getByIndex(id);
		int money = PlayerModel.instance.getTotalMoney();
		// Failure leaves money and ownership unchanged; an exact balance is enough, so 3000 buys
		// id 3 and leaves 0.
		if (v == null || money < v.price) {
			return false;
		}
		PlayerModel.instance.setTotalMoney(money - v.price);
		PlayerPrefs.SetInt("vehicle_bought_" + id, 1);
		return true;
	}

	public Vehicle getUnlockedVehicle(int oldMoney, int newMoney) {
		// A vehicle counts when its price lies in (oldMoney, newMoney]: going from 1500 to 2300
		// yields id 2 at 2000. Only the first such vehicle is returned, or null when none
		// qualifies.
		return vehicles.Find(v => oldMoney < v.price && v.price <= newMoney);
	}
}
