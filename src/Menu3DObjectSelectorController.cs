/*
 * Drives the menu's vehicle picker. Slides are collected from the container and ordered by the
 * vehicle list, and one is shown at a time with its price, lock state and buy button. The shown
 * slide is written to Registry as the selected vehicle and sets the level group. Next and Prev do
 * not switch at once: they set a command that Update runs through a fade to dark, call by method
 * name, then fade back to light.
 */
using UnityEngine;
using System.Collections.Generic;

public class Menu3DObjectSelectorController : UIElement {

	public GameObject slidesContainer;
	public TextMesh title;
	public GameObject nextButton;
	public GameObject lockedImage;
	public GameObject BuyButton;
	List<GameObject> slideGameObjects = new List<GameObject>();
	int current3DObjectIndex;
	int moneyToBuy;
	Color initialTitleColor;
	public TextMesh totalMoney;
	public TextMesh VehicleCost;
	string command;
	public Material darkMaterial;
	/// <summary>
	/// Fade opacity of darkMaterial, from 0 (clear) to 1 (black); both fade methods share it, so
	/// the return fade starts where the darkening stopped.
	/// </summary>
	float alpha;
	public enum State {
		Dark, Light
	}
	public float speed;
	
	public State activeState;
	
	
	void setActiveState(State state) {
		activeState = state;
	}
	
	//SLIDING
	void Start () {
		setActiveState(State.Light);
		// Start fully clear, matching alpha's initial 0, so the first fade begins from
		// transparent.
		darkMaterial.color = new Color(0f, 0f, 0f, 0f);
		initialTitleColor = title.color;
		
		setupSlides();
		
		//select default
		if(Registry.getSelectedOrSavedVehicle() == string.Empty) {
			// Needs at least one slide, or index 0 is out of range.
			Registry.setSelectedVehicle(slideGameObjects[0].name);
		}
		Debug.Log(Registry.getSelectedVehicle());
		// Slide indices are not vehicle ids; a saved vehicle without a slide falls back to the first.
		show(System.Math.Max(0, slideGameObjects.FindIndex(o => o.name == Registry.getSelectedVehicle())));
		Levels.instance.setGroup(Registry.getSelectedVehicle());
	}
	
	void Update () {
		// With no pending command the fade does not run, so the background only darkens after a
		// Next or Prev press.
		if(command == "next" || command == "prev")
		switch(activeState) {
		case State.Light:
			makeDarkBackground();
			break;
		case State.Dark:
			makeLightBackground();
			break;
		}
	}
	
	void makeDarkBackground() {
		
		// Each frame closes the fraction Time.deltaTime * speed of the gap to 1; with speed 5 and
		// 0.02 s frames that is 10%, so alpha goes 0, 0.1, 0.19.
		alpha = Mathf.Lerp(alpha, 1f, Time.deltaTime * speed);
		darkMaterial.color = new Color(0f, 0f, 0f, alpha);
		
		// Lerp never quite reaches 1, so the cutoff snaps it, and the slide swap happens here
		// while the screen is dark. Invoke finds the method by name, so command must match next or
		// prev exactly.
		if(alpha > 0.98f) {
			alpha = 1f;
			darkMaterial.color = new Color(0f, 0f, 0f, alpha);
			Invoke(command, 0f);
			
			setActiveState(State.Dark);
		}
	}
	
	void makeLightBackground() {
		// Fades back at 80% of the darkening speed.
		alpha = Mathf.Lerp(alpha, 0f, Time.deltaTime * speed * 0.8f);
		darkMaterial.color = new Color(0f, 0f, 0f, alpha);
		
		// Clearing command here stops Update from fading again until the next press.
		if(alpha <= 0.15f) {
			alpha = 0f;
			darkMaterial.color = new Color(0f, 0f, 0f, alpha);
			command = null;
			setActiveState(State.Light);
		}
	}
	
	void setupSlides() {
		MenuSlideEffect[] slideScripts = slidesContainer.GetComponentsInChildren<MenuSlideEffect>(true);
		
		Dictionary<string, GameObject> objectNamesGameObjects = new Dictionary<string, GameObject>();
		
		//fill dictionary
		for (int i = 0; i < slideScripts.Length; i++) {
			// Add throws on a repeated key, so slide names must be unique.
			objectNamesGameObjects.Add(slideScripts[i].name, slideScripts[i].gameObject);
		}
		
		//fill slideGameObjects array IN ORDERED way
		foreach (string name in Vehicles.instance.getVehicleNames()) {
			GameObject o;
			if(objectNamesGameObjects.TryGetValue(name, out o)) {
				slideGameObjects.Add(o);
			}
		}
	}

	void next() {
		
		int next = current3DObjectIndex + 1;
		
		// Wraps forward: with three slides, index 2 goes to 0.
		if(next >= slideGameObjects.Count) {
			next = 0;
		}
		
		hide(current3DObjectIndex);
		show(next);
		
		

	}

	void prev() {
		
		int prev = current3DObjectIndex - 1;
		
		// Wraps backward: index 0 goes to Count - 1, which is 2 with three slides.
		if(prev < 0) {
			prev = slideGameObjects.Count - 1;
		}
		
		hide(current3DObjectIndex);
		show(prev);
		
		

	}
	
	
	public override void notifyClickOnButton(string buttonName) {
		//Swipe
		if(buttonName == "Next") {
			command = "next";
			SoundEffects.instance.playSound (SoundEffects.instance.carChangeSound);
		} else if(buttonName == "Prev") {
			command = "prev";
			SoundEffects.instance.playSound (SoundEffects.instance.carChangeSound);
		} else if(buttonName == "BuyButton") {
			// buyVehicle takes the vehicle id of the slide shown, not the slide index.
			if(Vehicles.instance.buyVehicle(Vehicles.instance.getByName(slideGameObjects[current3DObjectIndex].name).id)) {
				SoundEffects.instance.playSound (SoundEffects.instance.buttonClick);
				lockedImage.SetActive(false);
				BuyButton.SetActive(false);
				nextButton.SetActive(true);
				title.color = initialTitleColor;
				totalMoney.text = PlayerModel.instance.getTotalMoney() + "$";
			} else {
				SoundEffects.instance.playSound (SoundEffects.instance.buttonClickFail);
			}
		}
		// For Next and Prev this still names the old slide, because the swap runs later in Update;
		// show then updates the selection again.
		Registry.setSelectedVehicle(slideGameObjects[current3DObjectIndex].name);
	}
	
	public void show (int i) {
		title.text = slideGameObjects[i].name;
		slideGameObjects[i].GetComponent<MenuSlideEffect>().show();
		current3DObjectIndex = i;
		Vehicle vehicle = Vehicles.instance.getByName(slideGameObjects[i].name);
		VehicleCost.text = vehicle.price + "$";
		
		// A positive isBought result counts as owned: the price turns white and Next replaces Buy.
		if(Vehicles.instance.isBought(vehicle.id) > 0) {
			VehicleCost.color = Color.white;
			nextButton.SetActive(true);
			BuyButton.SetActive(false);
			lockedImage.SetActive(false);
			title.color = initialTitleColor;
		} else {
			// An unowned vehicle the player cannot afford, such as price 1000 with 800 money,
			// shows its title and price in red; an affordable one shows the price in orange.
			if(PlayerModel.instance.getTotalMoney() < vehicle.price) {
				VehicleCost.color = Color.red;
				title.color = Color.red;
			} else {
				title.color = initialTitleColor;
				VehicleCost.color = new Color(0.9f, 0.6f, 0.02f );
			}

			lockedImage.SetActive(true);
			BuyButton.SetActive(true);
			nextButton.SetActive(false);
		}
		Registry.setSelectedVehicle(slideGameObjects[i].name);
		// Keeps the level group in step with the vehicle shown.
		Levels.instance.setGroup(Registry.getSelectedVehicle());
	}
	
	public void hide (int i) {
		slideGameObjects[i].GetComponent<MenuSlideEffect>().hide();
	}
}
