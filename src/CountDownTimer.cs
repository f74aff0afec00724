/*
 * Counts the shared run time down each physics step and shows it as minutes and zero-padded
 * seconds. Once it falls below one second, it flags game over.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountDownTimer : MonoBehaviour {

    public Text CountDownTimerText;

    private int minutes;
    private int seconds;

	void FixedUpdate () 
	{
        if (GameControl.inst.data.time >= 1)
        {
            GameControl.inst.data.time -= Time.deltaTime;

            minutes = (int)Mathf.Floor(GameControl.inst.data.time / 60);
            // The cast applies before the modulo; e.g. 125.7 seconds becomes 125, shown as 2:05.
            seconds = (int)GameControl.inst.data.time % 60;
            CountDownTimerText.text = minutes.ToString() + ":" + seconds.ToString("00");

        }
        else
        {

            GameControl.inst.data.gameOver = true;
            
        }
	}
}
