/*
 * Builds one disabled button per saved level under this object, named by its zero-based index and
 * labelled from one. On every frame, Update makes the buttons up to clearedLVL clickable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelectionMenu : MonoBehaviour {

	public Button copyInstance;

	void Start () {
		CreateLVLBtn ();
	}
	void Update () {
		// With a clearedLVL of 2, buttons 0 to 2 become clickable.
		for (int i = 0; i <= GameControl.inst.gameData.clearedLVL; i++) {
			transform.GetChild (i).GetComponent<Button> ().interactable = true;
		}
	}

	public void CreateLVLBtn () {
		Debug.Log ("a");
		for (int i = 0; i < GameControl.inst.gameData.levels.Count; i++) {
			Button spawn = Instantiate (copyInstance);
			spawn.transform.parent = gameObject.transform;
			spawn.transform.name = "" + i;
			spawn.interactable = false;
			transform.GetChild (i).GetComponentInChildren<Text> ().text = "" + (i + 1);
		}
	}

}
