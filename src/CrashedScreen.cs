/*
 * Waits loadingTime seconds after the scene starts, using a coroutine started from Start, then
 * loads the scene named by nextscene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class CrashedScreen : MonoBehaviour {

	public int loadingTime;
	public string nextscene;

	// Use this for initialization
	void Start () {
		StartCoroutine (loadScreenTime (loadingTime));
	}
	
	
	IEnumerator loadScreenTime(int waitTime){ 
		yield return new WaitForSeconds(waitTime);
		SceneManager.LoadScene ("" + nextscene);
	}
}
