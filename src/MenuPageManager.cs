/*
 * Switches the menu between the cars, levels, free-mode and loading pages and launches levels.
 * openGame disables input and stores the level. Update then sees the flag, shows the loading page
 * with an interstitial once, and loads the level's scene 1.5 s later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuPageManager : UIElement {
	
	public GameObject carsPage;
	public GameObject levelsPage;
	public GameObject freeModePage;
	public GameObject loadingPage;

	public TextMesh loadingInnerTitle;
	public TextMesh loadingDescription;
	public TextMesh loadingHint1;
	public TextMesh loadingHint2;

	public TextMesh totalExpText;
	public TextMesh totalMoneyText;

	AsyncOperation async;

	// Use this for initialization
	void Start () {

		totalExpText.text = PlayerModel.instance.getTotalExp () + "";
		totalMoneyText.text = PlayerModel.instance.getTotalMoney () + "";

		// Restores normal speed; Invoke delays use scaled time, so at time scale 0 lateOpenScene
		// would never fire.
		Time.timeScale = 1;
		loadingPage.SetActive(false);
		// With a vehicle already selected, the cars page is skipped and the levels page opens
		// directly.
		if(Registry.getSelectedVehicle() == string.Empty) {
			levelsPage.SetActive(false);
			carsPage.SetActive(true);
		} else {
			carsPage.SetActive(false);
			openLevelsPage();
		}

	}
	
	// Update is called once per frame
	void Update () {

		if(MenuInputManager.disableEvents) { 

			// The loading page's active state guards the Invoke, so the scene load is scheduled
			// only once, while the texts refresh every frame.
			if(!loadingPage.activeSelf) {
				loadingPage.SetActive(true);
				NativeController.loadAndShowInterstitial ();
				Invoke("lateOpenScene", 1.5f);
			}

			loadingInnerTitle.text = GameManager.instance.getCurrentLevel().gameType.ToUpper();
			loadingDescription.text = GameManager.instance.getCurrentLevel().description;

			return;
		}
	}
	
	public override void notifyClickOnButton(string buttonName) {
		if(buttonName == "NextToLevels") {
			SoundEffects.instance.playSound (SoundEffects.instance.buttonClick);
			carsPage.SetActive(false);
			openLevelsPage();
		} else if(buttonName == "FreeModeStart") {
			SoundEffects.instance.playSound (SoundEffects.instance.buttonClick);
			// Hides the cars page and shows the free-world icons.
			carsPage.SetActive(false);
			freeModePage.SetActive(true);
		} else if(buttonName == "FreestyleModeStart") {
			SoundEffects.instance.playSound (SoundEffects.instance.buttonClick);
			NativeController.trackEvent ("Freestyle Mode " + Registry.getSelectedVehicle ());
			// Slot 6 serves both free modes, so its scene is overwritten before each launch.
			Levels.instance.getByIndex(6).scene = "freestyle";
			openGame(6);
		} else if(buttonName == "BackToCars") { 
			SoundEffects.instance.playSound (SoundEffects.instance.buttonClick);
			closeLevelsPage();

			carsPage.SetActive(true);
		}
	}
	
	void openLevelsPage() {
		levelsPage.SetActive(true); 
	}
	void closeLevelsPage() { levelsPage.SetActive(false); }
	
	/// <summary>
	/// Static so other elements such as free-world icons can start a level; this page's Update then
	/// does the loading.
	/// </summary>
	public static void openGame(int level) { 
		MenuInputManager.disableEvents = true;
		GameManager.instance.setCurrentLevel(level);
	}

	void lateOpenScene() {
		if(GameManager.instance.getCurrentLevel() == null) {
			// With no current level, it falls back to the forest scene.
			SceneManager.LoadSceneAsync("forest");
		} else {
			SceneManager.LoadSceneAsync(GameManager.instance.getCurrentLevel().scene);
		}
	}
}
