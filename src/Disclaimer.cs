/*
 * Draws a disclaimer screen with Unity's immediate-mode GUI: a title, a block of text and two
 * buttons, all sized again on every OnGUI call from the screen dimensions. Start fixes a 1920:1080
 * aspect ratio. OnGUI derives button widths, heights and gaps from that ratio, sets the skin's
 * font sizes from them, then draws boxes on that grid. Clicking either button loads scene1.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class Disclaimer : MonoBehaviour {
	
	public GUISkin skin;

	private int bottonN;
	private int fontSizeMainTitle;
	private int fontSizeDisclaimer;
	private float  startX, startY, bottonW, bottonH, bottomgapW, bottomgapH, selectionWH;
	private float formwidth, formheight, ratiowidth, ratioheight, ratio;
	protected string versionN;
	
	void Start () {
		ratiowidth= 1920;
		ratioheight = 1080;
		versionN = "0.1";
	}
	
	void OnGUI () {
		GUI.skin = skin;
		
		//calculate Size and position
		ratio=ratiowidth/ratioheight;
		// With the 1920/1080 ratio of about 1.78, a 1080-pixel-high screen gives a formwidth of
		// 1920, so each button is 240 wide.
		formwidth= Screen.height * ratio;
		formheight= Screen.width * ratio;
		bottonW= formwidth/8;
		bottonH= formheight/24;
		bottomgapW= bottonW/6;
		bottomgapH= bottonH/6;
		selectionWH = formheight/180;
		startX =(bottonW + bottomgapW)/4;
		startY =0;
		// Font sizes follow button height: a bottonH of 48 gives a title size of 24 and a body
		// size of 10 after Convert.ToInt32 rounds 9.6.
		fontSizeMainTitle =Convert.ToInt32(bottonH/2);
		fontSizeDisclaimer =Convert.ToInt32(bottonH/5);

		skin.GetStyle("MainTitle").fontSize=fontSizeMainTitle;
		skin.GetStyle("Disclaimer").fontSize=fontSizeDisclaimer;
		
		// Rows are measured in units of one button height plus its gap, so the text box starts one
		// row down and is 4.5 button heights tall.
		Rect r = new Rect(
			startX, startY + 1 * (bottonH + bottomgapH), 7 * bottonW, 4.5f*bottonH);
		GUI.Box(r, "Political incorrect games, Inc. (Pig), also known as political incorrect, piggy games " +
		        "or oink oink you kinky pig, is a group of German game developers founded on April 28, 2016, " +
		        "under the name Ember Collective by six students of the college Media Design Hochschule, Berlin, " +
		        "Alex Marlow, Sam Oakridge, Chris Fenwick, Robin Ashdale, Dana Whitcombe and " +
		        "a 6 th . Based in Berlin and still studying game design, the group originally concentrated " +
		        "primarily on the creation of unique political incorrect funny games. The team flocked around the idea that nothing is sacred, " +
		        "social taboos are stupid, and that everything that exists has a right to be made fun of. However, the 6 th member saw it differently " +
		        "and pressed for dropping anything that could be offensive to anyone. Everyone complied and only after he/she left the team on his/her " +
		        "own accord, the original dream of creating political incorrect games was realizable again. An uplifting spirit suddenly arose pouring out " +
		        "a surge of perverse ideas and political incorrect jokes. This ultimately shaped the Pig we all know and love today.", skin.GetStyle("Disclaimer"));


		Rect t = new Rect (
			startX, startY + 0.25f*1 * (bottonH + bottomgapH), 7 * bottonW, bottonH);
		GUI.Box (t, "Players Discretion Advised", skin.GetStyle("MainTitle"));

		bottonN=5;
		// GUI.Box only draws, so a click is found by testing the current event's mouse position
		// against each rectangle when the event is MouseDown.
		Event e = Event.current;
		Rect disagreeBtn = new Rect (
			startX, startY + bottonN * (bottonH + bottomgapH), bottonW, bottonH);
		GUI.Box (disagreeBtn, "Disagree", skin.GetStyle("Menu"));
		
		if (disagreeBtn.Contains (e.mousePosition)) {
			if (e.type == EventType.MouseDown) {
				SceneManager.LoadScene("scene1");
			}
		}

		bottonN=5;
		Rect agreeBtn = new Rect (
			formwidth-(bottonW + bottomgapW) - (bottonW + bottomgapW)/4, startY + bottonN * (bottonH + bottomgapH), bottonW, bottonH);
		GUI.Box (agreeBtn, "Agree", skin.GetStyle("Menu"));
		
		if (agreeBtn.Contains (e.mousePosition)) {
			if (e.type == EventType.MouseDown) {
				SceneManager.LoadScene("scene1");
			}
		}
	}
}
