using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingSkip : MonoBehaviour {
	
	public string nextscene;

	// Update is called once per frame
	void Update () {
		// Lets the player skip the wait with the Fire1 button.
		if(Input.GetButtonDown("Fire1")){
			SceneManager.LoadScene("" + nextscene);
		}
	}
}
