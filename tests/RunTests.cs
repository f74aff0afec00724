/*
 * Tests of a run in a level: the countdown and time-out, the game-over screen and restart, the
 * pause menu toggled by Cancel or Escape, and its sub-menus. Each test opens a built level with
 * Host.Open and reads canvases by name through Menu. The game-over screen is expected one frame
 * after data.gameOver is set.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests
{
    static Canvas Menu(string name) { return Host.Find<Canvas>(name); }

    [Fact]
    public void TheCountdownShowsMinutesAndSecondsAndEndsTheRunBelowOne()
    {
        Host.Open("level_1");
        GameControl.inst.data.time = 136;
        // One frame of a full second takes 136 to 135, shown as 2:15.
        Engine.Frame(1);
        Assert.Equal("2:15", Host.Find<Text>("Timer").text);
        Assert.False(GameControl.inst.data.gameOver);
        // 0.9 s left, below one, ends the run in the next frame, and the screen shows a frame
        // later.
        GameControl.inst.data.time = 0.9f;
        Engine.Frame();
        Assert.True(GameControl.inst.data.gameOver);
        Engine.Frame();
        Assert.True(UIManager.inst.gameOverScreen.enabled);
    }

    [Fact]
    public void GameOverShowsTheResultAndRestartStartsANewRun()
    {
        Host.Open("level_1");
        PlayerData data = GameControl.inst.data;
        data.hp = 0;
        Engine.Frame();
        Assert.True(data.gameOver);
        (data.time, data.distance) = (data.origTime - 135, 0);
        Engine.Frame();
        UIManager ui = UIManager.inst;
        Assert.True(ui.gameOverScreen.enabled);
        Assert.Equal(" High Score: \t0\n Time: \t\t\t2:15\n Distance: \t\t0m", ui.gameOverScreen.transform.GetChild(2).GetComponent<Text>().text);
        Assert.False(ui.pauseBtn.gameObject.activeSelf);
        Assert.Equal(0, Time.timeScale);

        // The restart needs a few frames to give a new run with time flowing and full health of
        // 10000.
        GameOverScreen.inst.restartBtn();
        Host.Frames(3);
        Assert.Equal("level_1", Host.Scene);
        Assert.Equal(1, Time.timeScale);
        Assert.False(GameControl.inst.data.gameOver || UIManager.inst.gameOverScreen.enabled);
        Assert.Equal(10000, GameControl.inst.data.hp);

        // Two frames let the new run reach game over before its main menu button is used.
        GameControl.inst.data.hp = 0;
        Host.Frames(2);
        GameOverScreen.inst.mainMenuBtn();
        Host.Frames(2);
        Assert.Equal(("Menu", 1f), (Host.Scene, Time.timeScale));
    }

    [Fact]
    public void PauseTogglesAndGivesTimeBack()
    {
        Host.Open("level_2");
        UIManager ui = UIManager.inst;
        Assert.All(new[] { "PauseMenu", "PauseMenuButtons", "GameOver", "HighScore", "MenuLVLSelection", "PlayerInput" }, n => Assert.False(Menu(n).enabled));

        // One press of Escape, held 3 frames, with Cancel down on its first.
        Input.PressButton("Cancel");
        for (int i = 0; i < 3; i++)
        {
            Input.PressKey(KeyCode.Escape);
            Engine.Frame();
        }
        Assert.True(Menu("PauseMenu").enabled && Menu("PauseMenuButtons").enabled);
        // The label reads "Level: 1" although the scene is level_2.
        Assert.Equal("Level: 1", Host.Find<Text>("LVLCount").text);
        Assert.False(ui.pauseBtn.gameObject.activeSelf);
        Assert.Equal(0, Time.timeScale);

        // With the level selection open, one Cancel closes the pause menu and every sub-menu,
        // shows the pause button again and restores time.
        ui.lVLSelectionBtn();
        Input.PressButton("Cancel");
        Engine.Frame();
        Assert.False(Menu("PauseMenu").enabled || Menu("PauseMenuButtons").enabled || Menu("MenuLVLSelection").enabled);
        Assert.True(ui.pauseBtn.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ThePauseMenuShowsOneSubMenuAtATime()
    {
        Host.Open("level_1");
        UIManager ui = UIManager.inst;
        ui.TogglePauseMenu();
        // Each sub-menu button hides the one opened before it; the Result text matches
        // SetHighScoreString.
        ui.gameOptionBtn();
        GameControl.inst.gameData.levels[0].highscore.Add(new SaveData.ScoreEntry { name = "Ada", score = 9 });
        ui.highScoreBtn();
        Assert.True(Menu("MenuHighScore").enabled && !Menu("MenuOptions").enabled);
        Assert.Equal(GameControl.inst.gameData.SetHighScoreString(), Host.Find<Text>("Result").text);
        Assert.Equal("1. Ada\t9\n", Host.Find<Text>("Table").text);
        ui.lVLSelectionBtn();
        Assert.True(Menu("MenuLVLSelection").enabled && !Menu("MenuHighScore").enabled);
        ui.gameOptionBtn();
        Assert.True(Menu("MenuOptions").enabled && !Menu("MenuLVLSelection").enabled);

        bool quit = false;
        Application.quitting += () => quit = true;
        ui.quitBtn();
        Assert.True(quit);
        // RestartLevel reloads level_1 with time flowing; UIManager.inst is looked up again after
        // the reload instead of reusing ui.
        ui.RestartLevel();
        Engine.Frame();
        Assert.Equal(("level_1", 1f), (Host.Scene, Time.timeScale));
        Engine.Frame();
        UIManager.inst.TogglePauseMenu();
        UIManager.inst.ReturnToMain();
        Engine.Frame();
        Assert.Equal(("Menu", 1f), (Host.Scene, Time.timeScale));
    }
}
