// The engine's part for the build's scenes: when a scene loads, builds in code the objects that its
// scripts look up, by the names they use, with the public fields a scene would set.
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene from code when SceneManager reports it loaded. The order in which children are
/// added sets their GetChild indexes.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Open registers these names. "Menu" gets the menu objects, and every name starting with
    /// "level_" gets the same objects, so the five levels are built alike.
    /// </summary>
    public static readonly string[] build = { "Menu", "level_1", "level_2", "level_3", "level_4", "level_5" };

    /// <summary>
    /// Order matters: Level takes GetChild(1) as the body, which is "body" at index 1. Moving it
    /// would give the tag and the Rigidbody2D to another part.
    /// </summary>
    static readonly string[] captainParts = { "head", "body", "neck", "arm_left", "arm_right", "hand_left", "hand_right",
        "hip", "leg_left", "leg_right", "knee_left", "knee_right", "foot_left", "foot_right" };

    /// <summary>
    /// Starts the engine afresh with the build's scenes and plays the first frame of the given one.
    /// </summary>
    public static void Open(string first)
    {
        // Reset runs SceneManager.Forget, so the scene list and the handler are added after it.
        // The handler builds nothing for any other scene name.
        Engine.Reset();
        SceneManager.scenes.AddRange(build);
        SceneManager.sceneLoaded += scene => {
            if (scene.name == "Menu") Menu();
            else if (scene.name.StartsWith("level_")) Level();
        };
        SceneManager.LoadScene(first);
        // Frame applies a pending load only at its end and calls Start at the beginning of the
        // next frame, so two frames are needed for the scene to be built and started.
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>
    /// A new object holding a T, under parent when one is given.
    /// </summary>
    public static T Part<T>(string name, Transform parent = null) where T : Component, new()
    {
        // With no parent the object is a root. AddComponent calls Awake at once if the object and
        // its parents are active, before the caller can set any field.
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        return g.AddComponent<T>();
    }

    static void Menu()
    {
        // Added first, so its Awake runs before any other script of the scene is added.
        new GameObject("GameControl").AddComponent<GameControl>();
        Transform root = Part<Canvas>("MainMenu").transform;
        root.gameObject.AddComponent<MainMenu>();
        Transform buttons = Part<Canvas>("ButtonsMenu", root).transform;
        for (int i = 0; i < 5; i++)
            Part<Button>("Button" + i, buttons).gameObject.AddComponent<Image>();
        Transform scores = Part<Canvas>("HighScoreMenu", root).transform;
        for (int i = 0; i < 3; i++)
            Part<Text>("Text" + i, scores);
        LevelSelectionMenu selection = Part<LevelSelectionMenu>("LevelSelectionMenu", root);
        selection.gameObject.AddComponent<Canvas>();
        // This is set after LevelSelectionMenu was added, so its Awake ran without the template
        // and the field is only there from Start on. The same holds for masterMixer, mainCamera
        // and the Health fields below.
        selection.copyInstance = Part<Button>("LVLBtn");
        selection.copyInstance.gameObject.AddComponent<LVLBtn>();
        Part<Text>("Label", selection.copyInstance.transform);
        // The template is a root kept inactive, so Find skips it and Frame gives it no Start or
        // Update. LVLBtn's Awake has already run, because the object was active when LVLBtn was
        // added. Instantiate's copies come out active.
        selection.copyInstance.gameObject.SetActive(false);
        SoundManager sound = Part<SoundManager>("OptionsMenu", root);
        sound.gameObject.AddComponent<Canvas>();
        sound.masterMixer = new AudioMixer();
        Part<AudioSource>("Music", sound.transform);
        Part<Slider>("MusicSlider", sound.transform);
        Part<Slider>("SoundEffectSlider", sound.transform);
        Part<Canvas>("Credits", root);
        Part<Canvas>("Story", root);
        Part<Canvas>("Instructions", root);
        MenuControl background = Part<MenuControl>("Background");
        Part<SpriteRenderer>("Ship", background.transform);
        Part<Rigidbody2D>("Captain", background.transform);
        background.mainCamera = Part<Camera>("Main Camera");
    }

    static void Level()
    {
        // A load destroys every object that is neither marked by DontDestroyOnLoad nor under a
        // marked one. A GameControl from the previous scene therefore remains only if it was
        // marked.
        new GameObject("GameControl").AddComponent<GameControl>();
        Transform ui = Part<UIManager>("UI").transform;
        Transform pause = Part<Canvas>("PauseMenu", ui).transform;
        Part<Text>("LVLCount", pause);
        Part<Canvas>("MenuLVLSelection", pause);
        // The pause menu's high-score and options canvases are stored hidden in the scene.
        Canvas menuScores = Part<Canvas>("MenuHighScore", pause);
        menuScores.enabled = false;
        Part<Text>("Result", menuScores.transform);
        Part<Text>("Table", menuScores.transform);
        Part<Canvas>("MenuOptions", pause).enabled = false;
        Part<Canvas>("PauseMenuButtons", ui);
        Transform result = Part<HighScoreMenu>("HighScore", ui).transform;
        result.gameObject.AddComponent<Canvas>();
        Part<Text>("Result", result);
        Transform gameOver = Part<GameOverScreen>("GameOver", ui).transform;
        gameOver.gameObject.AddComponent<Canvas>();
        Part<Text>("Title", gameOver);
        Part<Text>("Hint", gameOver);
        Part<Text>("Result", gameOver);
        Part<Button>("PauseBtn", ui);
        // Text is added before Placeholder, so GetComponentInChildren<Text> on PlayerInput finds
        // "Text", where the host types the name.
        Transform nameInput = Part<Canvas>("PlayerInput", ui).transform;
        Part<Text>("Text", nameInput);
        Part<Text>("Placeholder", nameInput);
        Part<Canvas>("ScreenError");
        CountDownTimer timer = Part<CountDownTimer>("Timer", ui);
        // The Text sits on the Timer object itself, which is where the host reads the time.
        timer.CountDownTimerText = timer.gameObject.AddComponent<Text>();

        Health captain = Part<Health>("Captain");
        captain.gameObject.AddComponent<MobileControl>();
        captain.gameObject.AddComponent<Collider2D>();
        captain.healthBarSlider = Part<Slider>("HealthBar", ui);
        captain.damagescale = 0.05f;
        captain.blood = new[] { Part<Blood>("Blood").gameObject };
        captain.blood[0].AddComponent<SpriteRenderer>();
        captain.blood[0].SetActive(false);
        foreach (string part in captainParts)
        {
            Collision piece = Part<Collision>(part, captain.transform);
            piece.gameObject.AddComponent<SpriteRenderer>();
            piece.gameObject.AddComponent<Collider2D>();
            piece.crashSounds = new[] { piece.gameObject.AddComponent<AudioSource>() };
        }
        Transform body = captain.transform.GetChild(1);
        body.gameObject.tag = "Player";
        // Only body gets a Rigidbody2D, so each physics step moves body and its children shirt and
        // face. The Captain root and the other parts stay put.
        body.gameObject.AddComponent<Rigidbody2D>();
        Part<SpriteRenderer>("shirt", body);
        Part<SpriteRenderer>("face", body);

        Camera camera = Part<Camera>("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.gameObject.AddComponent<CameraTarget>().target = body;
        body.gameObject.AddComponent<CameraShake>().mainCamera = camera;

        Objects rock = Part<Objects>("Rock");
        rock.objectType = Objects.ObjectTypes.Solid;
        // 60 units to the right of the captain, who starts at the origin.
        rock.transform.position = new Vector3(60, 0, 0);
        rock.gameObject.AddComponent<Collider2D>();
        for (int i = 0; i < 3; i++)
            rock.gameObject.AddComponent<AudioSource>();
        rock.gameObject.AddComponent<ObjectHealth>();

        Part<HighScore>("Goal").gameObject.AddComponent<Collider2D>();
    }
}
