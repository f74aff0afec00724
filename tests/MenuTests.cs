/*
 * Tests of the screens outside a level: the immediate-mode main menu, the disclaimer, the sound
 * sliders, the dialog, the typewriter text and the load screens. Most tests build their own
 * objects with Host.Make in a fresh engine. They register scene names in SceneManager.scenes so
 * that loads succeed, and mark objects DontDestroyOnLoad when these must outlive a load. GUI tests
 * read GUI.boxes, the boxes drawn by the last OnGUI pass, through Screen and Framed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// The whole drawn screen as one string of text:style pairs joined by "|", so page contents can
    /// be compared with StartsWith, EndsWith or equality.
    /// </summary>
    static string Screen() { return string.Join("|", GUI.boxes.Select(b => b.text + ":" + b.style)); }

    /// <summary>
    /// True when a box of the given frame style contains the centre of the Menu-styled box with
    /// this text, that is, a frame drawn around it; First throws if no such Menu box was drawn.
    /// </summary>
    static bool Framed(string text, string frame)
    {
        Rect r = GUI.boxes.First(b => b.text == text && b.style == "Menu").rect;
        return GUI.boxes.Any(b => b.style == frame && b.rect.Contains(new Vector2(r.x + r.width / 2, r.y + r.height / 2)));
    }

    [Fact]
    public void TheGuiMenuPicksALevelAndStartsIt()
    {
        Host.Fresh();
        // scene1 gets build index 0 and scene7 index 1.
        SceneManager.scenes.AddRange(new[] { "scene1", "scene7" });
        MenuCC menu = Host.Make<MenuCC>();
        menu.skin = new GUISkin();
        // Keeps the menu alive through the scene loads that Start New Game and Start Level 7 cause
        // later.
        Object.DontDestroyOnLoad(menu.gameObject);
        Engine.Frame();
        // Only three boxes have a one- or two-character text: the level squares 1, 2 and 7.
        Assert.Equal(new[] { "1", "2", "7" }, GUI.boxes.Where(b => b.text.Length is 1 or 2).Select(b => b.text));
        Assert.Equal((3, 14), (GUI.boxes.Count(b => b.style == "Locked"), GUI.boxes.Count(b => b.style == "Unavi")));
        Assert.StartsWith(":SelectedSq|Play- Through:MenuSmall", Screen());
        Assert.EndsWith("Main Menu:MenuTitel|High Score:Menu|Game Options:Menu|Start New Game:Menu|Quit:Menu|Crashed Captain v.0.1:DummyB", Screen());
        // The font size is 24 at the default screen width; the end of the test expects 12 after
        // the width becomes 960.
        Assert.Equal(24, menu.skin.GetStyle("Menu").fontSize);

        string main = Screen();
        // Clicks on locked and unavailable squares must leave the screen exactly as it was.
        Host.Click("", "Locked");
        Host.Click("", "Unavi");
        Assert.Equal(main, Screen());
        // Click runs the frame that handles the click; the extra frame draws the new page, so
        // GUI.boxes shows it.
        Host.Click("High Score");
        Engine.Frame();
        Assert.EndsWith("High Score:Titel|:Selected|Global:Menu|Local:Menu|Main Menu:Menu|Quit:Menu|Crashed Captain v.0.1:DummyB", Screen());
        // The click on High Score also falls on Global, drawn in its place in the same pass.
        Assert.True(Framed("Global", "Selected"));
        Host.Click("Local");
        Engine.Frame();
        Assert.True(Framed("Local", "Selected") && !Framed("Global", "Selected"));
        Host.Click("Main Menu");
        Engine.Frame();
        Host.Click("Game Options");
        Engine.Frame();
        Assert.EndsWith("Game Options:Titel|Main Menu:Menu|Quit:Menu|Crashed Captain v.0.1:DummyB", Screen());
        Host.Click("Main Menu");
        Engine.Frame();
        Assert.Equal(main, Screen());

        // The scene has already changed when Click returns, because the load takes effect at the
        // end of the click's own frame.
        Host.Click("Start New Game");
        Assert.Equal("scene1", Host.Scene);
        // Selecting square 7 frames it and offers Start Level 7; after that load, clicking 7 again
        // is expected to clear the selection and show the main page.
        Host.Click("7");
        Engine.Frame();
        Assert.True(Framed("7", "SelectedSq"));
        Host.Click("Start Level 7");
        Assert.Equal("scene7", Host.Scene);
        Host.Click("7");
        Engine.Frame();
        Assert.False(Framed("7", "SelectedSq"));
        Assert.Contains("Start New Game", Screen());

        bool quit = false;
        // The quitting event is the only sign of Quit in the test.
        Application.quitting += () => quit = true;
        Host.Click("Quit");
        // The width changes between the click and the next frame, which is expected to halve the
        // font size.
        UnityEngine.Screen.width = 960;
        Engine.Frame();
        Assert.True(quit);
        Assert.Equal(12, menu.skin.GetStyle("Menu").fontSize);
    }

    [Fact]
    public void TheDisclaimerLoadsTheFirstSceneOnEitherAnswer()
    {
        Host.Fresh();
        SceneManager.scenes.Add("scene1");
        int loads = 0;
        // Counts loads, so the test can show that both answers load the scene.
        SceneManager.sceneLoaded += scene => loads++;
        Disclaimer disclaimer = Host.Make<Disclaimer>();
        disclaimer.skin = new GUISkin();
        Object.DontDestroyOnLoad(disclaimer.gameObject);
        Engine.Frame();
        Assert.StartsWith("Political incorrect games", GUI.boxes[0].text);
        Assert.Equal(new[] { "Players Discretion Advised", "Disagree", "Agree" }, GUI.boxes.Skip(1).Select(b => b.text));
        // Disagree and Agree each load scene1, which gives two loads.
        Host.Click("Disagree");
        Host.Click("Agree");
        Assert.Equal(("scene1", 2), (Host.Scene, loads));
    }

    [Fact]
    public void SoundSlidersStartAtTheSavedVolumesAndSetTheMixer()
    {
        Host.Fresh();
        GameControl control = new GameObject("GameControl").AddComponent<GameControl>();
        (control.gameData.musicVolume, control.gameData.soundVolume) = (-10, -50);
        control.Save();
        Scenes.Open("Menu");
        SoundManager sound = Host.Find<SoundManager>("OptionsMenu");
        Slider music = Host.Find<Slider>("MusicSlider");
        Assert.Equal((-10f, -50f), (music.value, Host.Find<Slider>("SoundEffectSlider").value));
        sound.masterMixer.GetFloat("musicVolume", out float musicVolume);
        sound.masterMixer.GetFloat("soundVolume", out float soundVolume);
        // The test expects -10 to reach the mixer unchanged, but the saved -50 to arrive there as
        // -200.
        Assert.Equal((-10f, -200f), (musicVolume, soundVolume));

        // Changing the slider alone does nothing until MusicVolume is called; then -40 reaches the
        // mixer as -200 and is stored as -40 in the save data.
        music.value = -40;
        sound.MusicVolume();
        sound.masterMixer.GetFloat("musicVolume", out musicVolume);
        Assert.Equal((-200f, -40f), (musicVolume, GameControl.inst.gameData.musicVolume));
    }

    [Fact]
    public void TheDialogShowsOneLineAtATimeThenHides()
    {
        Host.Fresh();
        DialogHandler dialog = Host.Make<DialogHandler>();
        dialog.textBox = new GameObject("Box");
        dialog.theText = dialog.textBox.AddComponent<Text>();
        // Three lines, shown one at a time.
        dialog.textFile = new TextAsset { text = "Hello\nCaptain\nBye" };
        Engine.Frame();
        Assert.Equal("Hello", dialog.theText.text);
        // Return is expected to take two frames to move on to the next line.
        Input.PressKey(KeyCode.Return);
        Host.Frames(2);
        Assert.Equal("Captain", dialog.theText.text);
        // A touch that begins and then moves, over the following frames, also advances the dialog.
        Host.Touch(TouchPhase.Began, 0, 0);
        Engine.Frame();
        Host.Touch(TouchPhase.Moved, 0, 0);
        Host.Frames(2);
        Assert.Equal("Bye", dialog.theText.text);
        Assert.True(dialog.textBox.activeSelf);
        // Return on the last line hides the box rather than showing more text.
        Input.PressKey(KeyCode.Return);
        Engine.Frame();
        Assert.False(dialog.textBox.activeSelf);
    }

    [Fact]
    public void TheTypewriterAddsOneLetterEachPause()
    {
        Host.Fresh();
        Text text = Host.Make<Text>();
        text.text = "Hi!";
        // A pause of 0.1 s with frames of 0.05 s: "H" shows after the first frame, is still alone
        // at 0.15 s, becomes "Hi" at 0.2 s, and 10 more frames finish the text.
        text.gameObject.AddComponent<Autotype>().letterPause = 0.1f;
        Engine.Frame(0.05f);
        Assert.Equal("H", text.text);
        Host.Frames(2, 0.05f);
        Assert.Equal("H", text.text);
        Engine.Frame(0.05f);
        Assert.Equal("Hi", text.text);
        Host.Frames(10, 0.05f);
        Assert.Equal("Hi!", text.text);
    }

    [Fact]
    public void LoadScreensWaitForGameTimeOrFire1()
    {
        Host.Fresh();
        SceneManager.scenes.AddRange(new[] { "Next", "Crash", "Skip" });
        // The LoadScreen is not kept across loads, so only CrashedScreen and LoadingSkip remain
        // after the first load.
        LoadScreen load = Host.Make<LoadScreen>();
        (load.loadingTime, load.nextscene) = (2, "Next");
        CrashedScreen crashed = Host.Make<CrashedScreen>();
        (crashed.loadingTime, crashed.nextscene) = (3, "Crash");
        LoadingSkip skip = Host.Make<LoadingSkip>();
        skip.nextscene = "Skip";
        Object.DontDestroyOnLoad(crashed.gameObject);
        Object.DontDestroyOnLoad(skip.gameObject);
        // 19 frames of 0.1 s is 1.9 s, below the 2 s wait; three more pass it and load Next.
        Host.Frames(19, 0.1f);
        Assert.Null(Host.Scene);
        Host.Frames(3, 0.1f);
        Assert.Equal("Next", Host.Scene);
        // The crash screen counts from the start, and at 3.2 s it is past its 3 s wait.
        Host.Frames(10, 0.1f);
        Assert.Equal("Crash", Host.Scene);
        // Fire1 skips straight to the skip screen's scene in one frame.
        Input.PressButton("Fire1");
        Engine.Frame();
        Assert.Equal("Skip", Host.Scene);
    }
}
