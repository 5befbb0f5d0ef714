/*
 * Drives one level tile in the mission menu: setupForMenu reads the level index from the
 * GameObject's name, loads that level for the selected vehicle, and shows either the playable
 * icons with experience progress or the lock icon and text. startMission then uses the stored
 * level to open the game if it is unlocked. setupForMenu has to run before startMission or a
 * click, because levelModel is only assigned there.
 */
using UnityEngine;

public class MissionObjectScript : UIElement
{
	public GameObject jumpIcon;
	
	public GameObject lockIcon;
	
	public GameObject carIcon;

	public GameObject speedIcon;
	
	public GameObject playIcon;
	
	public GameObject levelNumberIcon;
	
	public GameObject PriceIcon;
	
	public GameObject LockedText;
	
	public ProgressBarScript ExperienceBar;
	
	public Material initial;
	
	public Material passed;
	
	private Level levelModel;
	
	private bool alwaysOpen = true;
	
	public void startMission() {
		
		int lvl = levelModel.id;
		
		// Level 0 is always open; level n opens once the previous level's experience for the
		// selected vehicle reaches 1, or when GameSettings.unlockAll is set. Example: lvl 3 checks
		// level 2's experience.
		if (lvl == 0 || (PlayerModel.instance.getLevelExp(Registry.getSelectedVehicle(), (lvl <= 0 ? 0 : lvl - 1)) >= 1) || GameSettings.unlockAll) {
			SoundEffects.instance.playSound(SoundEffects.instance.buttonClick2);
			MenuPageManager.openGame(lvl);
		} else {
			SoundEffects.instance.playSound(SoundEffects.instance.buttonClickFail);
		}
		
	}
	
	public void setupForMenu()
    {
        try
        {
            int lvl;
            // A name that is not a number leaves lvl at 0, so such a tile sets up as the first
            // level.
            int.TryParse(gameObject.name, out lvl);

            Levels.instance.setGroup(Registry.getSelectedVehicle());

            levelModel = Levels.instance.getByIndex(lvl);

            // The tile shows as open when the previous level's experience is above zero. The
            // displayed number is one-based, so a tile named 0 shows 1.
            if (lvl == 0 || PlayerModel.instance.getLevelExp(Registry.getSelectedVehicle(), (lvl <= 0 ? 0 : lvl - 1)) > 0)
            {
                int number = lvl + 1;
                levelNumberIcon.SetActive(true);

                // Relies on child order: the level number text is the second child of its icon and
                // the price text is the third child of its icon.
                TextMesh levelNumberIconText = levelNumberIcon.transform.GetChild(1).gameObject.GetComponent<TextMesh>();
                TextMesh priceIconText = PriceIcon.transform.GetChild(2).gameObject.GetComponent<TextMesh>();

                levelNumberIconText.text = "" + number;
                priceIconText.text = levelModel.moneyForLevel + "";

                // One type icon is shown when gameType is jump, car or speed; any other value
                // hides all three.
                jumpIcon.SetActive(levelModel.gameType == "jump");
                carIcon.SetActive(levelModel.gameType == "car");
                speedIcon.SetActive(levelModel.gameType == "speed");

                playIcon.SetActive(true);
                levelNumberIcon.SetActive(true);
                PriceIcon.SetActive(true);

                ExperienceBar.gameObject.SetActive(true);

                // Non-zero experience on this level marks it passed: the bar shows that value and
                // the play icon's first child gets the passed material.
                if (PlayerModel.instance.getLevelExp(Registry.getSelectedVehicle(), lvl) > 0)
                {
                    ExperienceBar.setProgressStatus(PlayerModel.instance.getLevelExp(Registry.getSelectedVehicle(), lvl));
                    playIcon.transform.GetChild(0).GetComponent<MeshRenderer>().material = passed;
                }
                else
                {
                    ExperienceBar.setProgressStatus(0);
                    playIcon.transform.GetChild(0).GetComponent<MeshRenderer>().material = initial;
                }

                lockIcon.SetActive(false);
                LockedText.SetActive(false);
            }
            else
            {
                // A locked tile hides every play-related element and shows only the lock icon and
                // text.
                carIcon.SetActive(false);
                speedIcon.SetActive(false);
                jumpIcon.SetActive(false);
                playIcon.SetActive(false);
                levelNumberIcon.SetActive(false);
                PriceIcon.SetActive(false);
                ExperienceBar.gameObject.SetActive(false);

                lockIcon.SetActive(true);
                LockedText.SetActive(true);
            }
        }
        catch (System.Exception ex)
        {
            // Any exception here, such as a missing child or component, is only logged, and the
            // tile keeps whatever state it had reached.
            Debug.Log(ex.Message);
        }
    }
	
	/// <summary>
	/// GetComponentInParent searches this object first, so it finds this same component and calls
	/// startMission on it.
	/// </summary>
	public override void Click() {
		MissionObjectScript mos = GetComponentInParent<MissionObjectScript>();
		mos.startMission();
	}
	
}
