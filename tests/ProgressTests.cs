using System.IO;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void SaveThenLoadByAFreshGameControl()
    {
        Host.Fresh();
        GameControl first = new GameObject("GameControl").AddComponent<GameControl>();
        SaveData saved = first.gameData;
        saved.clearedLVL = 3;
        saved.currentLVL = 2;
        saved.isMusicOn = true;
        saved.highScoreName = "Ada";
        saved.musicVolume = -12;
        saved.soundVolume = -30;
        saved.SetHighScore(700);
        Assert.True(File.Exists(Application.persistentDataPath + "/playerInfo.dat"));

        GameControl second = new GameObject("GameControl").AddComponent<GameControl>();
        Engine.Frame();
        Assert.True(second == null);
        Assert.Same(first, GameControl.inst);

        string folder = Application.persistentDataPath;
        Engine.Reset();
        Application.persistentDataPath = folder;
        Time.timeScale = 0;
        GameControl loaded = new GameObject("GameControl").AddComponent<GameControl>();
        Assert.Same(loaded, GameControl.inst);
        SaveData data = loaded.gameData;
        Assert.Equal((3, 0, true, "Ada", -12f, -30f), (data.clearedLVL, data.currentLVL, data.isMusicOn, data.highScoreName, data.musicVolume, data.soundVolume));
        Assert.Equal("1. Ada\t700\n", data.levels[2].HighScoreToString());
        Assert.Equal(1, data.levels[2].playcount);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(loaded.data.origTime, loaded.data.time);
    }
}
