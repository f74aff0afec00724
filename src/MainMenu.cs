/*
 * Controls the main menu's canvases and shows one overlay at a time above the button menu. Start
 * looks up each child canvas by name, resets the time scale, hides every overlay, and hides the
 * fifth button if no level has been cleared. Opening an overlay enables its canvas and makes
 * buttons 2 to 4 of the button menu non-interactable, and ReturnBtn closes the overlay and makes
 * them interactable again. Credits, story and instructions each replace the options menu, and
 * BackToOptionsBtn returns to it.
 */
using UnityEngine;
using UnityEngine.UI; 
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

	public Canvas inst;
	public Canvas btnMenu;
	public Canvas highScoreScreen;
	public Canvas lVLSelection;
	public Canvas optionsMenu;
	public Canvas credits;
	public Canvas story;
	public Canvas instructions;

	void Start (){
		inst = transform.GetComponent<Canvas> ();
		highScoreScreen = transform.FindChild ("HighScoreMenu").GetComponent<Canvas> ();
		lVLSelection = transform.FindChild ("LevelSelectionMenu").GetComponent<Canvas> ();
		btnMenu = transform.FindChild ("ButtonsMenu").GetComponent<Canvas> ();
		optionsMenu = transform.FindChild ("OptionsMenu").GetComponent<Canvas> ();
		credits = transform.FindChild ("Credits").GetComponent<Canvas> ();
		story = transform.FindChild ("Story").GetComponent<Canvas> ();
		instructions = transform.FindChild ("Instructions").GetComponent<Canvas> ();
		// The last frame of a finished level can freeze time after the click that loads the menu.
		Time.timeScale = 1;
	
		// Child 4 of the button menu, both its Button and its Image, stays hidden until clearedLVL
		// is above zero.
		if(GameControl.inst.gameData.clearedLVL<=0){
			btnMenu.transform.GetChild (4).GetComponent<Button> ().enabled = false;
			btnMenu.transform.GetChild (4).GetComponent<Image> ().enabled = false;
		}

			inst.enabled = true;
			highScoreScreen.enabled = false;
			lVLSelection.enabled = false;
			optionsMenu.enabled = false;
			credits.enabled = false;
			story.enabled = false;
			instructions.enabled = false;
			btnMenu.enabled = true;
	}

	/// <summary>
	/// Each overlay is checked on its own, so every open one is closed, and buttons 2 to 4 become
	/// interactable again.
	/// </summary>
	public void ReturnBtn () {
		if (highScoreScreen.enabled) {
			
			highScoreScreen.enabled = false;
			for (int i = 2; i < 5; i++) {
				btnMenu.transform.GetChild (i).GetComponent<Button> ().interactable = true;
			}
		}
		if (lVLSelection.enabled) {
			
			lVLSelection.enabled = false;
			for (int i = 2; i < 5; i++) {
				btnMenu.transform.GetChild (i).GetComponent<Button> ().interactable = true;
			}
		}
		if (optionsMenu.enabled) {
			
			optionsMenu.enabled = false;
			for (int i = 2; i < 5; i++) {
				btnMenu.transform.GetChild (i).GetComponent<Button> ().interactable = true;
			}
		}
	}

	/// <summary>
	/// Only the first open canvas among credits, story and instructions is closed, checked in that
	/// order, before the options menu is shown again.
	/// </summary>
	public void BackToOptionsBtn (){ 
		if (credits.enabled) {
			credits.enabled = false;
		} else if (story.enabled) {
			story.enabled = false;
		} else if (instructions.enabled) {
			instructions.enabled = false;
		}
		optionsMenu.enabled = true;
		
	}

	public void highScoreBtn () {
		highScoreScreen.enabled = true;
		for (int i = 2; i < 5; i++) {
			btnMenu.transform.GetChild (i).GetComponent<Button> ().interactable = false;
		}
		// Fills child 2 of the HighScoreMenu object with the ranked score list of the level at
		// currentLVL.
		GameObject.Find ("HighScoreMenu").transform.GetChild (2).GetComponent<Text> ().text = GameControl.inst.gameData.GetCurrentLVL ().HighScoreToString ();
	}
	public void OptionsBtn () {
		optionsMenu.enabled = true;
		for (int i = 2; i < 5; i++) {
			btnMenu.transform.GetChild (i).GetComponent<Button> ().interactable = false;
		}
	}
	public void LVLSelectionBtn () {
		lVLSelection.enabled = true;
		for (int i = 2; i < 5; i++) {
			btnMenu.transform.GetChild (i).GetComponent<Button> ().interactable = false;
		}
	}
	
	public void CreditsBtn () {
		credits.enabled = true;
		optionsMenu.enabled = false;
		for (int i = 2; i < 5; i++) {
			btnMenu.transform.GetChild (i).GetComponent<Button> ().interactable = false;
		}
	}
	public void StoryBtn () {
		story.enabled = true;
		optionsMenu.enabled = false;
		for (int i = 2; i < 5; i++) {
			btnMenu.transform.GetChild (i).GetComponent<Button> ().interactable = false;
		}
	}
	public void InstructionsBtn () {
		instructions.enabled = true;
		optionsMenu.enabled = false;
		for (int i = 2; i < 5; i++) {
			btnMenu.transform.GetChild (i).GetComponent<Button> ().interactable = false;
		}
	}
	/// <summary>
	/// Play always starts the first level: index 0 matches scene level_1.
	/// </summary>
	public void PlayBtn () {
		GameControl.inst.gameData.currentLVL = 0;
		SceneManager.LoadScene ("level_1");

	}
	public void QuitBtn () {
		Application.Quit ();
	}
}
