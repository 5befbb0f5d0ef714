/*
 * Drives the in-game popups each frame from shared flags. When the game finishes, it hides the
 * gameplay UI and, after 1.5 seconds, shows the win or death menu. Otherwise it opens or closes
 * the pause menu to follow InputManager.pause and pauses or releases TimerUtil to match. Button
 * names left in InputManager.clickedButton are handled here to load scenes, continue, or change
 * control and speed-unit settings. The static isLoadingNewSceen is reset in Start and set once a
 * scene load begins.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PopupMenuScript : MonoBehaviour
{
	public GameObject inputUI;
	public GameObject pauseMenu;
	public GameObject deathMenu;
	public GameObject winMenu;
	public GameObject loadingMenu;
	public GameObject nextLevelButton;
	public TextMesh priceAmount;
	public ProgressBarScript experience;
	public GameObject Speed;
	public GameObject Car;
	public GameObject Jump;
	public GameObject lastLevelMessage;
    private GameObject speedometer;
	private bool gameFinishActionsDone;
	public static bool isLoadingNewSceen = false;
	
	// Use this for initialization
	void Start()
	{
		speedometer = GameObject.FindGameObjectWithTag("Speedometer");
		gameFinishActionsDone = false;
		isLoadingNewSceen = false;

		showGameType();
	}

    // Update is called once per frame
    void Update()
    {
		if (GameManager.instance.isGameFinished)
		{
			// This request repeats every frame between the finish and the appearance of a result
			// or loading menu, which covers the 1.5 second delay.
			if (!winMenu.activeSelf && !deathMenu.activeSelf && !isLoadingNewSceen) {
				NativeController.loadAndShowInterstitial();
			}
			if (speedometer.activeSelf)
			{
				speedometer.SetActive(false);
			}
			
			// Update keeps running after the finish, so this flag schedules the delayed menu only
			// once per scene.
			if (!gameFinishActionsDone)
			{
				Invoke("doGameFinishActions", 1.5f);
				gameFinishActionsDone = true;
			}

			hideGameType();
			inputUI.SetActive(false);
		}
		else if (!loadingMenu.activeSelf)
		{
			// Pause-menu changes happen only on the frame the menu's visibility actually changes,
			// while the timer call below runs every frame.
			if (InputManager.pause)
	    	{
				if (!pauseMenu.activeSelf)
				{
					pauseMenu.SetActive(true);
					hideGameType();
					inputUI.SetActive(false);
				}
				
				MusicScript.resume();
                
				if (speedometer.activeSelf)
				{
					speedometer.SetActive(false);
				}
                TimerUtil.pause();
			}
			else
			{
				if (pauseMenu.activeSelf)
				{
					pauseMenu.SetActive(false);
					inputUI.SetActive(true);
					showGameType();
					MusicScript.pause();
				
					if (!speedometer.activeSelf) {
						speedometer.SetActive(true);
					}
				}

				TimerUtil.release();
			}
		}

		// The scene-loading cases clear clickedButton before loading, so the same click does not
		// start another load on the next frame.
		switch (InputManager.clickedButton)
		{
			case "MenuButton" :
				InputManager.clickedButton = null;
				showLoadingMenu();
				NativeController.trackEvent("game_go_menu");
				SceneManager.LoadSceneAsync("menu");
				break;
			case "RetryButton":
				InputManager.clickedButton = null;
				showLoadingMenu();
				SceneManager.LoadSceneAsync(GameManager.instance.getCurrentLevel().scene);
				NativeController.trackEvent("game_retry");
				break;
			case "NextButton":
				showLoadingMenu();
				InputManager.clickedButton = null;
				// The level is advanced before it is read, so the scene loaded is the next
				// level's.
				GameManager.instance.setToNextLevel();
				SceneManager.LoadSceneAsync(GameManager.instance.getCurrentLevel().scene);
				NativeController.trackEvent("game_next_level");
				break;
			case "ContinueButton":
				InputManager.pause = false;
				break;
			case "LeftRightMode" :
				GameSettings.setControlType(GameSettings.controlType.LRButtons);
				NativeController.trackEvent("set_lr_buttons");
				break;
			case "WheelMode":
				GameSettings.setControlType(GameSettings.controlType.SWheel);
				NativeController.trackEvent("set_swheel");
				break;
			case "GyroMode":
				GameSettings.setControlType(GameSettings.controlType.Gyro);
				NativeController.trackEvent("set_gyro");
				break;
			case "KMHButton":
				GameSettings.setSpeedUnits(GameSettings.speedUnits.KMH);
		    	break;
		    case "MPHButton":
		    	GameSettings.setSpeedUnits(GameSettings.speedUnits.MPH);
		    	break;
		    default:
		    	break;
		}
    }

    void showGameType()
    {
    	// Exactly one indicator is shown when gameType is jump, car or speed, and none is shown
    	// for any other value.
    	Jump.SetActive(GameManager.instance.getCurrentLevel().gameType == "jump");
    	Car.SetActive(GameManager.instance.getCurrentLevel().gameType == "car");
    	Speed.SetActive(GameManager.instance.getCurrentLevel().gameType == "speed");
    }

    void hideGameType()
    {
    	Jump.SetActive(false);
    	Car.SetActive(false);
    	Speed.SetActive(false);
    }

	void doGameFinishActions()
	{
		if (GameManager.instance.isWin)
		{
			if(Time.timeScale != 0)
			{
                string nextLevelName = GameManager.instance.getNextLevelName();
				if (nextLevelName == string.Empty)
				{
					nextLevelButton.SetActive(false);
				}
			}

			MusicScript.resume();
			// Level id 14 shows the last-level message in place of the next-level button.
			if (GameManager.instance.getCurrentLevel().id == 14)
			{
				lastLevelMessage.SetActive(true);
				nextLevelButton.SetActive(false);
			}
			else
			{
				nextLevelButton.SetActive(true);
				lastLevelMessage.SetActive(false);
			}
			winMenu.SetActive(true);
			// Money and experience are looked up by the selected vehicle and the current level id.
			priceAmount.text = "" + PlayerModel.instance.getLevelMoney(Registry.getSelectedVehicle(), GameManager.instance.getCurrentLevel().id);
			experience.setProgressStatus(PlayerModel.instance.getLevelExp(Registry.getSelectedVehicle(), GameManager.instance.getCurrentLevel().id));
            TimerUtil.pause();
		}
		else
		{
			deathMenu.SetActive(true);
            TimerUtil.pause();
		}
	}

    /// <summary>
    /// Sets the static loading flag first, which stops Update requesting interstitials. It then
    /// hides every popup and gameplay indicator, shows the loading menu, and releases TimerUtil.
    /// </summary>
    void showLoadingMenu()
    {
    	isLoadingNewSceen = true;
    	MusicScript.resume();

    	pauseMenu.SetActive(false);
    	deathMenu.SetActive(false);
    	winMenu.SetActive(false);
    	hideGameType();
    	loadingMenu.SetActive(true);
        TimerUtil.release();
    }
}
