/*
 * Recomputes the score every frame from hp, remaining time and distance. When the Player enters
 * this trigger before game over, it opens the name-entry UI and freezes time.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScore : MonoBehaviour {

    public int minutes;
    public int seconds;


    void Update()
    {
        // hp / 100 is integer division. Example: hp 5000, time 30 and distance 200 give (50 + 1) ×
        // 300 × 200 / 1000 = 3060.
        GameControl.inst.data.highScore = (long) (((GameControl.inst.data.hp / 100) + 1) * (GameControl.inst.data.time * 10) * GameControl.inst.data.distance / 1000);
        
    }

    

     void OnTriggerEnter2D (Collider2D collider) 
     {

         if (GameControl.inst.data.gameOver) { return;}

        if (collider.tag == "Player")
            showHighScore();
     }

     public void showHighScore()
     {
         UIManager.inst.playerInput.enabled = true;
         if(GameControl.inst.gameData.currentLVL >= 1)
         {
             UIManager.inst.playerInput.transform.GetChild(0).GetComponent<Text>().text = GameControl.inst.gameData.highScoreName;
             UIManager.inst.playerInput.transform.GetChild(1).GetComponent<Text>().text = GameControl.inst.gameData.highScoreName;
         }
         UIManager.inst.pauseBtn.gameObject.SetActive(false);
         // A timeScale of 0 halts physics and scaled timers until something restores it.
         Time.timeScale = 0;

     }

   
}
