/*
 * Button handlers for the end-of-level screen: they advance to the next level, return to the menu,
 * or confirm a name and record the run's high score.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class HighScoreMenu : MonoBehaviour {

	public void nextLVLBtn(){
		GameControl.inst.gameData.nextLVL ();
		Debug.Log("load"+GameControl.inst.gameData.currentLVL);
		Time.timeScale = 1;
		// Scene numbers start at one, so after nextLVL raises currentLVL to 1 this loads level_2.
		SceneManager.LoadScene("level_" + (GameControl.inst.gameData.currentLVL+1));
	}
	
	public void mainMenuBtn(){
		Time.timeScale = 1;
		SceneManager.LoadScene ("Menu");
	}

	public void ConfirmBtn(){
		// An empty input falls back to a fixed name before the score is stored and saved.
		if (UIManager.inst.playerInput.GetComponentInChildren<Text> ().text == string.Empty) {
			GameControl.inst.gameData.highScoreName = "Tom";
		} else {
			GameControl.inst.gameData.highScoreName = UIManager.inst.playerInput.GetComponentInChildren<Text> ().text;
		}
		Debug.Log (GameControl.inst.gameData.highScoreName);

		GameControl.inst.gameData.SetHighScore (GameControl.inst.data.highScore);

	
		UIManager.inst.playerInput.enabled = false;
		UIManager.inst.highScoreScreen.enabled = true;
		UIManager.inst.highScoreScreen.transform.GetChild(0).GetComponent<Text>().text = GameControl.inst.gameData.SetHighScoreString();

	}

}
