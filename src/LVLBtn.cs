/*
 * On click, stores the button's name as the zero-based level index and loads the scene whose name
 * is built from the button's label text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LVLBtn : MonoBehaviour {

	public void StartLVLBtn () {
		Debug.Log ("level_" + transform.name);
		GameControl.inst.gameData.currentLVL = int.Parse (transform.name);
		SceneManager.LoadScene ("level_" +  transform.GetChild(0).GetComponent<Text>().text);
	}
}
