using UnityEngine;
using UnityEngine.UI;

public class DialogHandler : MonoBehaviour {

	public GameObject textBox;
	public Text theText;
	public TextAsset textFile;
	public string[] textLines;

	public int currentLine;
	public int endLine;

	// Use this for initialization
	void Start () {
		if(textFile != null){
			// Each line of the text file becomes one dialog step.
			textLines = textFile.text.Split('\n');
		}
		// An endLine of zero means "show through the last line".
		if (endLine == 0) {
			endLine = textLines.Length-1;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Indexes textLines with currentLine, so the box must be hidden before currentLine passes
		// the array end.
		theText.text = textLines[currentLine];

		if(Input.GetKeyDown(KeyCode.Return)){
			currentLine ++;
		}
		// A touch advances one line when it begins, however long it is held.
		if(Input.touchCount >0 && Input.GetTouch(0).phase == TouchPhase.Began){
			currentLine ++;
		}

		if(currentLine>endLine){
			textBox.SetActive(false);
		}
	}
}
