/*
 * Shows the game-over canvas with the high score, elapsed time and distance taken from
 * GameControl's data, and offers restart and main-menu buttons. Start stores the instance in the
 * static inst so other code can call showGameOver.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOverScreen : MonoBehaviour {

	public static GameOverScreen inst;

	void Start(){
		inst = this;
	}

	public void showGameOver(){
		UIManager.inst.gameOverScreen.enabled = true;

		// Elapsed time is origTime minus the remaining time; 125 seconds shows as 2:05.
		int minutes = (int)Mathf.Floor((GameControl.inst.data.origTime - GameControl.inst.data.time) / 60);
		int seconds = (int)(GameControl.inst.data.origTime - GameControl.inst.data.time) % 60;
		UIManager.inst.gameOverScreen.enabled = true;
		UIManager.inst.pauseBtn.gameObject.SetActive (false);

		UIManager.inst.gameOverScreen.transform.GetChild (2).GetComponent<Text> ().text = " High Score: \t" +GameControl.inst.data.highScore+ "" +
			"\n Time: \t\t\t"  + minutes+ ":" + seconds.ToString("00") + "" +
			"\n Distance: \t\t"  + (long)GameControl.inst.data.distance+"" +"m";
		
		Time.timeScale = 0;
	}

	public void restartBtn(){
		// Each button restores the time scale that showGameOver set to 0.
		Time.timeScale = 1;
		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex);
	}
	public void mainMenuBtn(){
		Time.timeScale = 1;
		SceneManager.LoadScene ("Menu");
	}
}
