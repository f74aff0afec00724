/*
 * Runs the in-game pause overlay. Start looks up the overlay canvases by name and hides them, and
 * Update toggles the pause menu on Escape or Cancel. The public methods switch between the level
 * selection, high score and options sub-menus, reload a scene or quit. Pausing sets Time.timeScale
 * to 0, and closing the menu, returning to the main menu or restarting sets it back to 1. Start
 * must run before TogglePauseMenu, because pauseMenu and currentLVL are only assigned there.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {
    /// <summary>
    /// Static handle set to whichever instance last ran Start; it is null until then.
    /// </summary>
    public static UIManager inst;
    public Canvas pauseMenuBtn;
    public Canvas highScoreScreen;
    public Canvas gameOverScreen;
    public Canvas lVLSelection;
    public Canvas playerInput;

    public Button pauseBtn;
    Canvas pauseMenu;
    Text currentLVL;

    // Use this for initialization
    void Start() {
        inst = this;
        // FindChild only searches direct children by name, so if a child is missing or renamed,
        // GetComponent is called on null and throws.
        pauseMenu = transform.FindChild("PauseMenu").GetComponent<Canvas>();
        highScoreScreen = transform.FindChild("HighScore").GetComponent<Canvas>();
        gameOverScreen = transform.FindChild("GameOver").GetComponent<Canvas>();
        pauseBtn = transform.FindChild("PauseBtn").GetComponent<Button>();

        // This canvas comes from a scene-wide name search, so unlike the others it need not be a
        // child of this object.
        pauseMenuBtn = GameObject.Find("PauseMenuButtons").GetComponent<Canvas>();
        currentLVL = pauseMenu.transform.FindChild("LVLCount").GetComponent<Text>();

        lVLSelection = pauseMenu.transform.FindChild("MenuLVLSelection").GetComponent<Canvas>();
        playerInput = transform.FindChild("PlayerInput").GetComponent<Canvas>();


        // Every overlay starts hidden, so the scene opens with no menu showing.
        pauseMenu.enabled = false;
        pauseMenuBtn.enabled = false;
        gameOverScreen.enabled = false;
        highScoreScreen.enabled = false;
        lVLSelection.enabled = false;
        playerInput.enabled = false;
    }

    // Update is called once per frame
    void Update() {
        // One press toggles once: Escape going down, or Cancel (bound to Escape) when Escape didn't.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            TogglePauseMenu();
        }

        else if (Input.GetButtonDown("Cancel")) {
            Debug.Log("escape");
            TogglePauseMenu();
        }
    }

    public void TogglePauseMenu() {
        if (pauseMenu.enabled) {
            pauseMenu.enabled = false;
            pauseMenuBtn.enabled = false;
            pauseBtn.gameObject.SetActive(true);
            // The sub-menus are closed as well, so the next pause opens on the main pause canvas
            // alone. They are searched by name on each call and must exist in the scene.
            GameObject.Find("MenuLVLSelection").GetComponent<Canvas>().enabled = false;
            GameObject.Find("MenuHighScore").GetComponent<Canvas>().enabled = false;
            GameObject.Find("MenuOptions").GetComponent<Canvas>().enabled = false;
            
            Time.timeScale = 1;
        }else{
            pauseMenu.enabled = true;
            pauseMenuBtn.enabled = true;
            // The stored level index is shown plus one, so an index of 0 displays as "Level: 1".
            currentLVL.text = "Level: " + (GameControl.inst.gameData.currentLVL + 1);
            pauseBtn.gameObject.SetActive(false);
            // A time scale of 0 stops Time.deltaTime and physics steps, which freezes gameplay
            // while the UI still responds.
            Time.timeScale = 0;
        }
    }

    public void ReturnToMain() {
        pauseMenu.enabled = false;
        // Time.timeScale is global and survives scene loads, so it is reset first; otherwise the
        // loaded scene would start frozen.
        Time.timeScale = 1;
        SceneManager.LoadScene("Menu");
    }

    public void RestartLevel() {
        pauseMenu.enabled = false;
        Time.timeScale = 1;
        // Reloading the active scene by its build index restarts the current level from scratch.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void highScoreBtn() {
        if (GameObject.Find("MenuHighScore").GetComponent<Canvas>().enabled) {
            // Already showing High Score
            return;
        }

        // change menu if showing other

        if (GameObject.Find("MenuLVLSelection").GetComponent<Canvas>().enabled || GameObject.Find("MenuOptions").GetComponent<Canvas>().enabled) {
             // Already showing LVLSelection or Options
            GameObject.Find("MenuLVLSelection").GetComponent<Canvas>().enabled = false;
            GameObject.Find("MenuHighScore").GetComponent<Canvas>().enabled = true;
            GameObject.Find("MenuOptions").GetComponent<Canvas>().enabled = false;
        } else {
            GameObject.Find("MenuHighScore").GetComponent<Canvas>().enabled = true;
        }

        // update local highscores in menu
        GameObject.Find("MenuHighScore").GetComponentInChildren<Text>().text = GameControl.inst.gameData.SetHighScoreString();
        GameObject.Find("MenuHighScore").transform.GetChild(1).GetComponent<Text>().text = GameControl.inst.gameData.GetCurrentLVL().HighScoreToString();
    }

    public void gameOptionBtn() {
        if (GameObject.Find("MenuOptions").GetComponent<Canvas>().enabled) {
            // Already showing Options
            Debug.Log("Options");
            return;
        }

        // change menu if showing other
        if (GameObject.Find("MenuLVLSelection").GetComponent<Canvas>().enabled || GameObject.Find("MenuHighScore").GetComponent<Canvas>().enabled) {
            GameObject.Find("MenuLVLSelection").GetComponent<Canvas>().enabled = false;
            GameObject.Find("MenuHighScore").GetComponent<Canvas>().enabled = false;
            GameObject.Find("MenuOptions").GetComponent<Canvas>().enabled = true;
        } else {
            GameObject.Find("MenuOptions").GetComponent<Canvas>().enabled = true;
        }

    }

    public void lVLSelectionBtn() {

        if (GameObject.Find("MenuLVLSelection").GetComponent<Canvas>().enabled) {
            // Already showing LVLSelection
            return;
        }

        // change menu if showing other
        if (GameObject.Find("MenuOptions").GetComponent<Canvas>().enabled || GameObject.Find("MenuHighScore").GetComponent<Canvas>().enabled) {
            GameObject.Find("MenuLVLSelection").GetComponent<Canvas>().enabled = true;
            GameObject.Find("MenuHighScore").GetComponent<Canvas>().enabled = false;
            GameObject.Find("MenuOptions").GetComponent<Canvas>().enabled = false;

        } else {
            GameObject.Find("MenuLVLSelection").GetComponent<Canvas>().enabled = true;
        }

    }

    public void quitBtn() {
        Application.Quit();
    }
}
