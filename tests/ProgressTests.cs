/*
 * Tests of progress: SaveData, held by GameControl and written to playerInfo.dat under
 * Application.persistentDataPath; the rule that only one GameControl exists; finishing a level at
 * the Goal; and the HighScoreMenu and MainMenu buttons that change level and scene. Some tests use
 * a bare GameControl in a fresh engine, others open a built scene through Host.Open. Engine.Reset
 * with the same folder put back acts as a restart that reads the earlier save.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void SaveThenLoadByAFreshGameControl()
    {
        Host.Fresh();
        GameControl first = new GameObject("GameControl").AddComponent<GameControl>();
        // saved is the live save data of the first GameControl, so the changes below apply to it
        // directly.
        SaveData saved = first.gameData;
        saved.clearedLVL = 3;
        saved.currentLVL = 2;
        saved.isMusicOn = true;
        saved.highScoreName = "Ada";
        saved.musicVolume = -12;
        saved.soundVolume = -30;
        // SetHighScore is expected to write the save file.
        saved.SetHighScore(700);
        Assert.True(File.Exists(Application.persistentDataPath + "/playerInfo.dat"));

        // A second GameControl is expected to be gone after one frame, with inst still pointing at
        // the first.
        GameControl second = new GameObject("GameControl").AddComponent<GameControl>();
        Engine.Frame();
        Assert.True(second == null);
        Assert.Same(first, GameControl.inst);

        // A restart: a new engine that keeps the same save folder.
        string folder = Application.persistentDataPath;
        Engine.Reset();
        Application.persistentDataPath = folder;
        // The timeScale is set to 0 to show that loading a save sets it back to 1.
        Time.timeScale = 0;
        GameControl loaded = new GameObject("GameControl").AddComponent<GameControl>();
        Assert.Same(loaded, GameControl.inst);
        SaveData data = loaded.gameData;
        // currentLVL comes back as 0 although 2 was saved; the other fields keep their saved
        // values.
        Assert.Equal((3, 0, true, "Ada", -12f, -30f), (data.clearedLVL, data.currentLVL, data.isMusicOn, data.highScoreName, data.musicVolume, data.soundVolume));
        // The 700 sits in levels[2] because currentLVL was 2 when it was recorded, and that one
        // score counts as one play.
        Assert.Equal("1. Ada\t700\n", data.levels[2].HighScoreToString());
        Assert.Equal(1, data.levels[2].playcount);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(loaded.data.origTime, loaded.data.time);

        // A corrupt save: a new one, time flowing, and the next save replaces the file.
        File.WriteAllText(folder + "/playerInfo.dat", "not a save");
        Engine.Reset();
        Application.persistentDataPath = folder;
        Time.timeScale = 0;
        GameControl fresh = new GameObject("GameControl").AddComponent<GameControl>();
        Assert.Equal((0, 1f), (fresh.gameData.clearedLVL, Time.timeScale));
        // The corrupt file must not stop the next save.
        fresh.gameData.SetHighScore(1);
    }

    [Fact]
    public void FinishALevelAndConfirmTheScore()
    {
        Host.Open("level_1");
        PlayerData data = GameControl.inst.data;
        (data.hp, data.time, data.distance) = (5000, 100, 2000);
        Time.timeScale = 0;
        Engine.Frame();
        Assert.Equal(51 * 1000 * 2, data.highScore);

        Time.timeScale = 1;
        // The body's collider reaching the Goal shows the player input canvas, hides the pause
        // button and stops time.
        GameObject.Find("Goal").SendMessage("OnTriggerEnter2D", GameObject.Find("body").GetComponent<Collider2D>());
        UIManager ui = UIManager.inst;
        Assert.True(ui.playerInput.enabled);
        Assert.False(ui.pauseBtn.gameObject.activeSelf);
        Assert.Equal(0, Time.timeScale);

        // 135 s used shows as 2:15 in the result text.
        data.time = data.origTime - 135;
        GameObject.Find("HighScore").GetComponent<HighScoreMenu>().ConfirmBtn();
        // The score is stored in level 0 under the name Tom.
        Assert.Equal("1. Tom\t102000\n", GameControl.inst.gameData.levels[0].HighScoreToString());
        Assert.True(ui.highScoreScreen.enabled);
        Assert.False(ui.playerInput.enabled);
        Assert.Equal("High Score: 102000\nTime: \t\t2:15\nDistance: \t2000m", ui.highScoreScreen.transform.GetChild(0).GetComponent<Text>().text);
    }

    [Fact]
    public void TheGoalShowsTheLastNameFromTheSecondLevelOn()
    {
        Host.Open("level_2");
        GameControl.inst.gameData.highScoreName = "Ada";
        // In level_2, while currentLVL is still 0, the name field stays empty; once currentLVL is
        // 1, both the text and the placeholder show the last name.
        GameObject.Find("Goal").GetComponent<HighScore>().showHighScore();
        Assert.Equal("", Host.Find<Text>("Text").text);
        GameControl.inst.gameData.currentLVL = 1;
        GameObject.Find("Goal").GetComponent<HighScore>().showHighScore();
        Assert.Equal(("Ada", "Ada"), (Host.Find<Text>("Text").text, Host.Find<Text>("Placeholder").text));
    }

    [Fact]
    public void TheGoalIgnoresOthersAndARunThatIsOver()
    {
        Host.Open("level_1");
        GameObject goal = GameObject.Find("Goal");
        // A rock's collider, or the body after the run is over, must not open the player input.
        goal.SendMessage("OnTriggerEnter2D", GameObject.Find("Rock").GetComponent<Collider2D>());
        GameControl.inst.data.gameOver = true;
        goal.SendMessage("OnTriggerEnter2D", GameObject.Find("body").GetComponent<Collider2D>());
        Assert.False(UIManager.inst.playerInput.enabled);
    }

    [Fact]
    public void OneEntryPerNameKeepsItsBestScoreBestFirst()
    {
        Host.Fresh();
        GameControl control = new GameObject("GameControl").AddComponent<GameControl>();
        SaveData save = control.gameData;
        // Ada scores twice; only her better 200 is kept, and the list runs from the best score
        // down.
        foreach ((string name, long score) in new[] { ("Ada", 100L), ("Bob", 300L), ("Ada", 200L) })
        {
            save.highScoreName = name;
            save.SetHighScore(score);
        }
        Assert.Equal("1. Bob\t300\n2. Ada\t200\n", save.GetCurrentLVL().HighScoreToString());

        // With the file deleted, Ada's 150, below her 200, leaves the list as it was and writes no
        // file, while the play count still counts all four calls.
        File.Delete(Application.persistentDataPath + "/playerInfo.dat");
        save.SetHighScore(150);
        Assert.Equal("1. Bob\t300\n2. Ada\t200\n", save.GetCurrentLVL().HighScoreToString());
        Assert.Equal(4, save.GetCurrentLVL().playcount);
        Assert.False(File.Exists(Application.persistentDataPath + "/playerInfo.dat"));
    }

    [Fact]
    public void NextLevelLoadsTheNextSceneWithTimeFlowing()
    {
        Host.Open("level_1");
        Time.timeScale = 0;
        // Called with time stopped; the next level's load restores the time, raises both counters
        // to 1 and writes the save.
        GameObject.Find("HighScore").GetComponent<HighScoreMenu>().nextLVLBtn();
        Engine.Frame();
        Assert.Equal("level_2", Host.Scene);
        Assert.Equal((1, 1, 1f), (GameControl.inst.gameData.currentLVL, GameControl.inst.gameData.clearedLVL, Time.timeScale));
        Assert.True(File.Exists(Application.persistentDataPath + "/playerInfo.dat"));

        Time.timeScale = 0;
        // The main menu button is also expected to set time back to 1.
        GameObject.Find("HighScore").GetComponent<HighScoreMenu>().mainMenuBtn();
        Engine.Frame();
        Assert.Equal(("Menu", 1f), (Host.Scene, Time.timeScale));
    }

    [Fact]
    public void NextLevelStopsAtTheLastAndClearedNeverShrinks()
    {
        Host.Fresh();
        SaveData save = new GameObject("GameControl").AddComponent<GameControl>().gameData;
        (save.currentLVL, save.clearedLVL) = (0, 3);
        Assert.True(save.nextLVL());
        Assert.Equal((1, 3), (save.currentLVL, save.clearedLVL));
        (save.currentLVL, save.clearedLVL) = (4, 4);
        Assert.False(save.nextLVL());
        Assert.Equal((4, 4), (save.currentLVL, save.clearedLVL));
    }

    [Fact]
    public void LevelSelectionUnlocksUpToClearedAndPlaysTheChosenLevel()
    {
        Host.Open("Menu");
        GameControl.inst.gameData.clearedLVL = 2;
        // One frame builds the grid: children named 0 to 4, labelled 1 to 5, with only those up to
        // clearedLVL clickable.
        Engine.Frame();
        Transform grid = GameObject.Find("LevelSelectionMenu").transform;
        Assert.Equal(5, grid.childCount);
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(("" + i, "" + (i + 1)), (grid.GetChild(i).name, grid.GetChild(i).GetComponentInChildren<Text>().text));
            Assert.Equal(i <= 2, grid.GetChild(i).GetComponent<Button>().interactable);
        }
        // The fourth button, index 3, loads level_4 and sets currentLVL to 3.
        grid.GetChild(3).GetComponent<LVLBtn>().StartLVLBtn();
        Engine.Frame();
        Assert.Equal(("level_4", 3), (Host.Scene, GameControl.inst.gameData.currentLVL));
    }

    [Fact]
    public void MainMenuOpensOneSubMenuAtATime()
    {
        Host.Open("Menu");
        MainMenu menu = Host.Find<MainMenu>("MainMenu");
        Transform buttons = menu.btnMenu.transform;
        // At start only the menu's own canvas and the button menu show; the fifth button is
        // disabled and its image hidden.
        Assert.True(menu.inst.enabled && menu.btnMenu.enabled);
        Assert.All(new[] { menu.highScoreScreen, menu.lVLSelection, menu.optionsMenu, menu.credits, menu.story, menu.instructions }, c => Assert.False(c.enabled));
        Assert.False(buttons.GetChild(4).GetComponent<Button>().enabled || buttons.GetChild(4).GetComponent<Image>().enabled);

        // The score is added to level 0, whose table the high-score screen's third child shows.
        GameControl.inst.gameData.levels[0].highscore.Add(new SaveData.ScoreEntry { name = "Ada", score = 9 });
        menu.highScoreBtn();
        Assert.True(menu.highScoreScreen.enabled);
        Assert.Equal("1. Ada\t9\n", menu.highScoreScreen.transform.GetChild(2).GetComponent<Text>().text);
        // While a sub-menu is open, buttons 2 to 4 cannot be clicked; ReturnBtn restores them.
        Assert.All(new[] { 2, 3, 4 }, i => Assert.False(buttons.GetChild(i).GetComponent<Button>().interactable));
        menu.ReturnBtn();
        Assert.False(menu.highScoreScreen.enabled);
        Assert.All(new[] { 2, 3, 4 }, i => Assert.True(buttons.GetChild(i).GetComponent<Button>().interactable));

        menu.OptionsBtn();
        // Opening Story from Options replaces Options, and BackToOptionsBtn swaps them back.
        menu.StoryBtn();
        Assert.True(menu.story.enabled && !menu.optionsMenu.enabled);
        menu.BackToOptionsBtn();
        Assert.True(!menu.story.enabled && menu.optionsMenu.enabled);

        bool quit = false;
        Application.quitting += () => quit = true;
        menu.QuitBtn();
        // currentLVL is set to 3 so the test can show that Play starts level_1 and resets it to 0.
        GameControl.inst.gameData.currentLVL = 3;
        menu.PlayBtn();
        Engine.Frame();
        Assert.True(quit);
        Assert.Equal(("level_1", 0), (Host.Scene, GameControl.inst.gameData.currentLVL));
    }
}
