/*
 * Holds the data for one level: its identity, texts, location, costs and rewards, the game type
 * string that picks a handler, the scene, and its time and damage thresholds. The constructors set
 * only identity, type, scene and, optionally, place and country; all other fields are assigned
 * directly.
 */
using UnityEngine;

public class Level {
	public int id;
	public string name;

    public string description;
    public string hintMessage1;
    public string hintMessage2;

    public string place;
	public string country;
	public int neededExpCount;
	public int neededMoneyCount;
	public int moneyForLevel;
	public string gameType;

	public string scene;

	/// <summary>
	/// When both goodFinishTime and gameTimeLimit are 0, GameManager shows no time tracker.
	/// </summary>
	public float goodFinishTime = 0;
	public float damageLimit = 0;

	public float gameTimeLimit = 0;

    public Level(int id, string name, string gameType, string scene, string place, string country) : base()
    {
        
        this.id = id;
        this.name = name;
        this.gameType = gameType;
		this.scene = scene;
       
        this.place = place;
        this.country = country;
    }

    public Level(int id, string name, string gameType, string scene) : base()
    {
        
        this.id = id;
        this.name = name;
        this.gameType = gameType;
		this.scene = scene;
    }
}
