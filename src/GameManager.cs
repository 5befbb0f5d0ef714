/*
 * Keeps the state of one level attempt in a lazily created singleton: the current level, the
 * finished and win flags, the start time and the timer value. awakeGame resets that state, picks a
 * game-type handler from the level's gameType string and sends start events. The handlers in Types
 * call back into this instance to end the attempt. doWinAction and doDeathAction share the
 * isGameFinished flag, so only the first of them to run takes effect, and a win stores money and
 * experience through PlayerModel. getCurrentLevel, getNextLevelName and setToNextLevel move
 * through level indices inside the selected vehicle's group, then on to the next vehicle's first
 * level.
 */
using System;
using UnityEngine;

public class GameManager
{ 

	private static GameManager _instance;
	/// <summary>
	/// Replaced on each awakeGame only when gameType is "jump", "free", "car" or "speed". For any
	/// other string it keeps the previous handler, or stays null.
	/// </summary>
	public static AbstractType gameTypeHandler;

	/// <summary>
	/// Null until a setter runs or getCurrentLevel loads the default level.
	/// </summary>
	private Level currentLevel = null;

	public bool isGameFinished = false;
	public bool isWin = false;

    /// <summary>
    /// Time.time at awakeGame. Handlers subtract it from Time.time to get the seconds spent on the
    /// attempt.
    /// </summary>
    public float gameStartTime = 0;
	/// <summary>
	/// Starts as the level's gameTimeLimit. The checkpoint and offroad handlers compare it against
	/// goodFinishTime.
	/// </summary>
	public float timerTime = 0;
	public string failureReason = string.Empty;
	public Vector3 goalPosition;
    public string checkPointInfo = string.Empty;
    /// <summary>
    /// Index used by getCurrentLevel when no level has been set.
    /// </summary>
    public int defaultLevel = 0;
    /// <summary>
    /// Stored as the selected vehicle when Registry holds none.
    /// </summary>
    public string defaultCar = string.Empty;

    public GameManager()
    {
       
    }

    public static GameManager instance
    {

        get
        {
            if (_instance == null)
            {
                _instance = new GameManager();
            }
            return _instance;
        }


    }

	public void awakeGame(){
        // setup basic level params
        Application.targetFrameRate = 50;
        // An empty selection, as on a first run, is replaced by defaultCar before anything reads
        // the vehicle name.
        if(Registry.getSelectedVehicle() == string.Empty)
        {
            Registry.setSelectedVehicle(defaultCar);
        }

        // Puts time back to normal speed and clears every outcome field, so a restarted level
        // begins unfinished.
        Time.timeScale = 1;
        this.isGameFinished = false;
		this.isWin = false;
        checkPointInfo = string.Empty;
        this.failureReason = string.Empty;

		// Any exception, including a null level from getCurrentLevel, is logged here, and
		// MusicScript.pause below still runs.
		try {
            this.timerTime = this.getCurrentLevel().gameTimeLimit;
            this.gameStartTime = Time.time;

            // instance is this same object, and currentLevel was already loaded by the
            // getCurrentLevel call above.
            if (instance.currentLevel.gameType == "jump") {
                gameTypeHandler = new JumpType ();
				gameTypeHandler.gameStart ();
			} else if (instance.currentLevel.gameType == "free") {
                gameTypeHandler = new FreeType ();
                gameTypeHandler.gameStart ();
            } else if (instance.currentLevel.gameType == "car") {
                gameTypeHandler = new CarType ();
                gameTypeHandler.gameStart ();
            } else if (instance.currentLevel.gameType == "speed") {
                gameTypeHandler = new SpeedType ();
                gameTypeHandler.gameStart ();
            }

            // Free levels skip the per-vehicle event. For a vehicle "V" on level id 3 the event is
            // "level_start V_3".
            if (instance.currentLevel.gameType != "free") {
                NativeController.trackEvent("level_start "+Registry.getSelectedVehicle()+"_" + currentLevel.id);
            }
            NativeController.trackEvent("level_start");

        } catch(Exception e) {
			Debug.LogError ("awake game failed " + e.ToString());
		}

        MusicScript.pause();
    }

	/// <summary>
	/// Most handlers end the attempt with a "TIME PASSED" death. FreeType inherits the empty base
	/// method, so nothing happens for it.
	/// </summary>
	public void timerFinished(){
		gameTypeHandler.timerFinished ();
	}

	/// <summary>
	/// Guarded so a win after a death, or a second win in the same attempt, cannot award money or
	/// experience.
	/// </summary>
	public void doWinAction(){
		if (isGameFinished) {
			return;
		}

		isGameFinished = true;
		isWin = true;
		
		// Money comes from the level's moneyForLevel, not from the handler's calculateLevelMoney.
		int levelMoney = currentLevel.moneyForLevel;
		int levelExp = gameTypeHandler.calculateLevelExp();

		SoundEffects.instance.playSound(SoundEffects.instance.winSound);
		Vehicle v = null;
		// save money for level progress
		if (!isPassed()) {
			int oldMoneyCount = PlayerModel.instance.getTotalMoney();
			PlayerModel.instance.setLevelMoney(Registry.getSelectedVehicle(), currentLevel.id, levelMoney);
			PlayerModel.instance.setTotalMoney(oldMoneyCount + levelMoney);

			int newMoneyCount = PlayerModel.instance.getTotalMoney();

			// get unlocked vehicle by its requirements
			v = Vehicles.instance.getUnlockedVehicle (oldMoneyCount, newMoneyCount);
		}

		// save experience only if higher than before
		if (levelExp > PlayerModel.instance.getLevelExp(Registry.getSelectedVehicle(), currentLevel.id)) {
			// Only the gain goes into the total. With 6 stored and a new result of 9, the total
			// rises by 3 and the level stores 9.
			PlayerModel.instance.setTotalExp(PlayerModel.instance.getTotalExp() + levelExp - PlayerModel.instance.getLevelExp(Registry.getSelectedVehicle(), currentLevel.id));
			PlayerModel.instance.setLevelExp(Registry.getSelectedVehicle(), currentLevel.id, levelExp);

			NativeController.trackEvent("level_win_"+Registry.getSelectedVehicle()+"_" + currentLevel.id);

		} else {

			NativeController.trackEvent("level_win_again_"+Registry.getSelectedVehicle()+"_" + currentLevel.id);
		}
        NativeController.trackEvent("level_win");
    }

	public void doDeathAction(string reason){

		// Also returns after a win, so a late crash cannot turn a win into a loss.
		if (isGameFinished) {
			return;
		}
		isGameFinished = true;
		failureReason = reason;
		SoundEffects.instance.playSound(SoundEffects.instance.deathSound);

        NativeController.trackEvent("level_loose");
        NativeController.trackEvent("level_loose_" + reason);
        NativeController.trackEvent("level_loose_" + Registry.getSelectedVehicle() + "_" + currentLevel.id);

    }

    public static void showHint(string hint)
    {
    }

    /// <summary>
    /// Returns false when no level is loaded, and true when the level has a time limit or a target
    /// time.
    /// </summary>
    public bool isTimeTrackerNeeded(){
		if (currentLevel == null) {
			return false;
		}

		if (currentLevel.gameTimeLimit != 0 || currentLevel.goodFinishTime != 0) {
			return true;
		}
		return false;
    }

    public void setCurrentLevel(int id)
    {
        // id is an index within the group that Levels currently holds.
        currentLevel = Levels.instance.getByIndex(id);
    }

    public void setCurrentLevel(Level level)
    {
        currentLevel = level;
    }

    /// <summary>
    /// Falls back to defaultLevel from the group of the selected or saved vehicle. On an exception
    /// it logs the error and returns null.
    /// </summary>
    public Level getCurrentLevel()
    {
        if (currentLevel == null)
        {
            try {
                Levels.instance.setGroup(Registry.getSelectedOrSavedVehicle());

                currentLevel = Levels.instance.getByIndex(defaultLevel);
            }
            catch (Exception e)
            {
                Debug.LogError("default level loading failed " + e.ToString());
            }
        }

        return currentLevel;
    }

    /// <summary>
    /// The current id is used as an index, so the next level is id + 1, and its 1-based display
    /// number is id + 2: id 0 shows "Level 2". Past the last level it offers level 1 of the vehicle
    /// with the next id, but only if the player can already afford its price; otherwise it returns
    /// an empty string.
    /// </summary>
    public string getNextLevelName()
    {
        Level next = Levels.instance.getByIndex(getCurrentLevel().id + 1);
        if (next == null)
        {
            Vehicle nextVeh = Vehicles.instance.getByIndex(Vehicles.instance.getByName(Registry.getSelectedVehicle()).id + 1);
            if(nextVeh == null)
            {
                return string.Empty;
            }
            else
            {
                if (nextVeh.price <= PlayerModel.instance.getTotalMoney())
                {
                    return nextVeh.name + " - Level 1";
                }
                else return string.Empty;
            }
        }
        else return Registry.getSelectedVehicle() +" - Level " + (getCurrentLevel().id + 2) ;
    }

    /// <summary>
    /// Past the last level this switches the selected vehicle and the Levels group to the next
    /// vehicle and loads its index 0, without checking the price. With no next vehicle,
    /// currentLevel stays as it is.
    /// </summary>
    public void setToNextLevel()
    {
       
        Level next = Levels.instance.getByIndex(getCurrentLevel().id +1);
        if (next == null)
        {
            Vehicle nextVeh = Vehicles.instance.getByIndex(Vehicles.instance.getByName(Registry.getSelectedVehicle()).id + 1);
            if (nextVeh == null)
            {
               return;
            }
            Registry.setSelectedVehicle(nextVeh.name);
            Levels.instance.setGroup(nextVeh.name);

            next = Levels.instance.getByIndex(0);

            currentLevel = next;
            
            return;
        }
        else currentLevel = next;

    }

    /// <summary>
    /// A level counts as passed once any experience above zero is stored for this vehicle and
    /// level.
    /// </summary>
    public bool isPassed()
    {
        return PlayerModel.instance.getLevelExp(Registry.getSelectedVehicle(), getCurrentLevel().id) > 0;
    }

}
