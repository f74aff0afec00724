using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Types the Text's starting content back in one character at a time, so set the full message in
/// the editor.
/// </summary>
public class Autotype : MonoBehaviour {
	
	string message; // text you want to type
	Text textComp;
	public float letterPause = 0.2f; //use inspector to make it as fast or as slow as you wish
	
	// Use this for initialization
	void Start () {
		textComp = GetComponent<Text>();
		message = textComp.text;
		textComp.text = "";
		StartCoroutine(TypeText());
	}
	
	
	/// <summary>
	/// Each letter waits one frame plus letterPause, so 10 letters at 0.2 take just over 2 seconds.
	/// </summary>
	IEnumerator TypeText () {
		foreach (char letter in message.ToCharArray()) {
			textComp.text += letter;
			yield return 0;
			yield return new WaitForSeconds (letterPause);
		}
	}
	
}
