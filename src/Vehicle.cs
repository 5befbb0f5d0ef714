/*
 * Plain data record for a vehicle's id, name, stats and price.
 */
using UnityEngine;

public class Vehicle {

	public int id;
	public string name;
	public string brand;
	public float engine;
	public float speed;
	public float brakes;
	public float controls;
	public string achievementName;
	public int price = 1000;
	
	public Vehicle(int id, string name, string brand,
	               float engine, float speed, float brakes, float controls) {
		this.id = id;
		this.name = name;
		this.brand = brand;
		this.engine = engine;
		this.speed = speed;
		this.brakes = brakes;
		this.controls = controls;
	}
	
	/// <summary>
	/// Leaves the stats at 0 and brand null; price stays at the 1000 default.
	/// </summary>
	public Vehicle(int id, string name) {
		this.id = id;
		this.name = name;
	}

	
}
