using System;
using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// Immediate-mode main menu drawn every OnGUI pass. Exactly one of gameMainMenu, localhighscore and
/// gameoptions is meant to be true; each screen clears the others when it draws, so a click takes
/// effect on the next pass.
/// </summary>
public class MenuCC : MonoBehaviour {

    public GUISkin skin;

    private int bottonN;
    private int levelx;
    private int levely;
    private int levelxy;

    private int fontSizeMenu;
    private int fontSizeMenuSmall;
    private int fontSizeDummy;
    private int fontSizeTitel;

    private float startX;
    private float startY;
    private float bottonW;
    private float bottonH;
    private float bottomgapW;
    private float bottomgapH;
    private float mouseofx;
    private float mouseofy;
    private float ttw;
    private float selectionWH;

    private float formwidth;
    private float formheight;
    private float ratiowidth;
    private float ratioheight;
    private float ratio;

    protected string tooltip;

    protected string text;

    protected string versionN;

    private bool gameMainMenu;
    private bool levelselection;
    private bool localhighscore;
    private bool gameoptions;

    private bool gameoverscreen;
    private bool successcreen;

    private bool drawHighScore;
    private bool drawGameOptions;
    private bool drawStart;
    private bool drawGlobal;
    private bool drawLocal;
    private bool drawMainMenu;
    private bool drawMenu;
    private bool drawVersion;

    private bool playthrough;

    private bool globalHS;

    private int counter;

    private int levelselected;
    private int levelstart;

    /// <summary>
    /// Level numbers that exist in the grid. A number not listed here is drawn with the "Unavi"
    /// style and cannot be clicked.
    /// </summary>
    private int[] levels = { 1, 2, 7, 9, 19, 20 };
    /// <summary>
    /// Subset of levels the player may pick. A value here that is not also in levels is never
    /// drawn, because the levels check runs first.
    /// </summary>
    private int[] unlocked = { 1, 2, 7 };
    // Use this for initialization
    void Start () {

        // Grid is levelx rows of levely cells, so the cells are numbered 1 to 20. Levels above
        // levelxy never appear.
        levelx = 2;
        levely = 10;
        levelxy = levelx * levely;

        // Base row for the menu buttons. Each screen draws its buttons at offsets from bottonN, so
        // changing it moves the whole column.
        bottonN = 4;

        // Reference aspect 16:9 used to scale the layout; only the ratio matters, not the absolute
        // values.
        ratiowidth = 1920;
        ratioheight = 1080;

        gameMainMenu = true;
        drawHighScore = false;
        drawGameOptions = false;
        drawLocal = false;
        drawGlobal = false;
        drawStart = false;
        drawMainMenu = false;
        drawMenu = false;
        drawVersion = false;
        versionN = "0.1"; 

        globalHS = false;

        levelselected = 1;
        levelstart = 1;

        playthrough = true;
    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Runs several times per frame, once for each GUI event. Layout and font sizes are recomputed
    /// every pass, so a window resize takes effect at once.
    /// </summary>
    void OnGUI() {

        //empty tooltip when we start a new oninput loop
        tooltip = string.Empty;

        // use the GUI skin you have given
        GUI.skin = skin;

        // The ratio is about 1.778. At 1920x1080 the screen gives formwidth 1080*1.778 = 1920 and
        // formheight 1920*1.778 = 3413. The height is scaled from the width, not the screen
        // height.
        ratio = ratiowidth / ratioheight;

        formwidth = Screen.height * ratio;
        formheight = Screen.width * ratio;

        // define the size of botton based on screen size
        bottonW = formwidth / 8;
        // With formheight 3413 each button is 3413/24, about 142 px tall, and the gap is about 24
        // px.
        bottonH = formheight / 24;
        bottomgapW = bottonW / 6;
        bottomgapH = bottonH / 6;
        mouseofx = bottomgapW / 20;
        mouseofy = bottomgapH / 20;
        ttw = 200;
        // Thickness of the highlight frame drawn around a selected item, about 19 px at 1920x1080.
        selectionWH = formheight / 180;

        // define the location of botton based on screen size 
        startX = (bottonW + bottomgapW)/4;
        startY = 0;

        // define dynamic font size
        fontSizeMenu = Convert.ToInt32(bottonH / 6);
        // Convert.ToInt32 rounds to the nearest even integer on .5, so a button height of 142
        // gives menu font 24 and title font 36.
        fontSizeMenuSmall = Convert.ToInt32(bottonH / 8);
        fontSizeDummy = Convert.ToInt32(bottonH / 10);
        fontSizeTitel = Convert.ToInt32(bottonH / 4);

        // apply the newly calculated font sizes to our skin
        skin.GetStyle("Menu").fontSize = fontSizeMenu;
        skin.GetStyle("MenuSmall").fontSize = fontSizeMenuSmall;
        skin.GetStyle("DummyB").fontSize = fontSizeDummy;
        skin.GetStyle("Titel").fontSize = fontSizeTitel;
        skin.GetStyle("Unavi").fontSize = fontSizeMenu;
        skin.GetStyle("Selected").fontSize = fontSizeMenu;
        skin.GetStyle("SelectedSq").fontSize = fontSizeMenu;
        skin.GetStyle("Dummy").fontSize = fontSizeMenu;
        skin.GetStyle("Locked").fontSize = fontSizeMenu;



        // The play-through toggle sits beside the title. When it is on, a frame is drawn around
        // it, and clicking it switches to single-level mode.
        if (playthrough) {
            Rect selectSq = new Rect(startX + (bottonW + bottomgapW) - selectionWH, startY + 1 * (bottonH + bottomgapH) / 2 - selectionWH, bottonW / 2 + 2 * selectionWH, bottonH / 2 + 2 * selectionWH);
            GUI.Box(selectSq, string.Empty, skin.GetStyle("SelectedSq"));
            Event disV = Event.current;
            Rect disVLabel = new Rect(startX + (bottonW + bottomgapW), startY + 1 * (bottonH + bottomgapH)/2, bottonW / 2, bottonH / 2);
            GUI.Box(disVLabel, "Play- Through", skin.GetStyle("MenuSmall"));
            if (disVLabel.Contains(disV.mousePosition)) {
                // check if a mouse button has been pressed
                if (disV.type == EventType.MouseDown) {
                    playthrough = false;
                }
            }
        } else {
            Event disV = Event.current;
            Rect disVLabel = new Rect(startX + (bottonW + bottomgapW), startY + 1 * (bottonH + bottomgapH)/2, bottonW / 2, bottonH / 2);
            GUI.Box(disVLabel, "Play- Through", skin.GetStyle("MenuSmall"));
            if (disVLabel.Contains(disV.mousePosition)) {
                // check if a mouse button has been pressed
                if (disV.type == EventType.MouseDown) {
                    playthrough = true;
                }
            }
        }

        int i = 0;
        int j = 0;

        // Cells are numbered row by row, so elVal = j*levely + i + 1; row 1, column 0 gives 11.
        for (j = 0; j < levelx; j++) {
            for (i = 0; i < levely; i++) {

                int elVal = (j * levely) + i + 1;

                if (Array.Exists(levels, element => element == elVal)) {

                    if (Array.Exists(unlocked, element => element == elVal)) {
                        // Only the chosen start level gets a frame, and only while play-through is
                        // off.
                        if (elVal == levelstart && !playthrough) {
                            Rect selectSq = new Rect(startX + (bottonW + bottomgapW) + bottomgapH/2 + (i + 2) * (bottonH + bottomgapH) / 2 - selectionWH, startY + (j + 1) * (bottonH + bottomgapH) / 2 - selectionWH, bottonH / 2 + 2 * selectionWH, bottonH / 2 + 2 * selectionWH);
                            GUI.Box(selectSq, string.Empty, skin.GetStyle("SelectedSq"));
                        }
                        Event disVUnlocked = Event.current;
                        // define the area in which to display our text elements
                        Rect disVLabelUnlocked = new Rect(startX + (bottonW + bottomgapW) + bottomgapH/2 + (i + 2) * (bottonH + bottomgapH) / 2, startY + (j + 1) * (bottonH + bottomgapH) / 2, bottonH / 2, bottonH / 2);
                        GUI.Box(disVLabelUnlocked, string.Empty + elVal, skin.GetStyle("Menu"));

                        if (disVLabelUnlocked.Contains(disVUnlocked.mousePosition)) {
                            // check if a mouse button has been pressed
                            if (disVUnlocked.type == EventType.MouseDown) {

                                levelselected = elVal;

                                if (Array.Exists(unlocked, element => element == elVal) && elVal != 0) {
                                    levelselected = elVal;
                                }
                                // Clicking the framed level again turns play-through back on;
                                // clicking any other unlocked level selects it and turns
                                // play-through off.
                                if (elVal == levelstart && !playthrough) {
                                    playthrough = true;
                                } else {
                                    levelstart = elVal;
                                    playthrough = false;
                                }


                            }
                        }
                    } else {
                        Event disVLocked = Event.current;
                        // define the area in which to display our text elements
                        Rect disVLabelLocked = new Rect(startX + (bottonW + bottomgapW) + bottomgapH/2+ (i + 2) * (bottonH + bottomgapH) / 2, startY + (j + 1) * (bottonH + bottomgapH) / 2, bottonH / 2, bottonH / 2);
                        GUI.Box(disVLabelLocked, string.Empty, skin.GetStyle("Locked"));
                        if (disVLabelLocked.Contains(disVLocked.mousePosition)) {
                        }
                    }
                } else {
                    Event disVUnavi = Event.current;
                    // define the area in which to display our text elements
                    Rect disVLabelUnavi = new Rect(startX + (bottonW + bottomgapW) + bottomgapH/2+ (i + 2) * (bottonH + bottomgapH) / 2, startY + (j + 1) * (bottonH + bottomgapH) / 2, bottonH / 2, bottonH / 2);
                    GUI.Box(disVLabelUnavi, string.Empty, skin.GetStyle("Unavi"));
                    if (disVLabelUnavi.Contains(disVUnavi.mousePosition)) {
                    }
                }
            }
        }

        // first run of script, we will display the intro menu
        if (gameMainMenu) {
            // The main menu uses bottonN 5, so High Score sits on row 2, Options on row 3, Start
            // on row 4 and Quit on row 5.
            bottonN = 5;
            Rect disVMainTitel = new Rect(startX, startY + .5f * (bottonH + bottomgapH), bottonW, bottonH);
            GUI.Box(disVMainTitel, "Main Menu", skin.GetStyle("MenuTitel"));
            localhighscore = false;
            gameoptions = false;
            levelselection = false;
            drawHighScore = true;
            drawGameOptions = true;
            drawGlobal = false;
            drawLocal = false;
            drawStart = true;
            drawMainMenu = false;
            drawMenu = true;
            drawVersion = true;
            DrawHighScore();
            DrawGameOptions();
            DrawStart();
            DrawMenu();
            DrawVersion();

        }

        // The high-score screen keeps the bottonN left by the previous screen, so its rows line up
        // with the main menu layout.
        if (localhighscore) {
            Rect disVMainTitel = new Rect(startX, startY + .5f * (bottonH + bottomgapH), bottonW, bottonH);
            GUI.Box(disVMainTitel, "High Score", skin.GetStyle("Titel"));
            gameMainMenu = false;
            gameoptions = false;
            levelselection = false;
            drawHighScore = false;
            drawGameOptions = false;
            drawLocal = true;
            drawGlobal = true;
            drawStart = false;
            drawMainMenu = true;
            drawMenu = true;
            drawVersion = true;

            DrawHighScore();
            DrawGameOptions();
            DrawGlobal();
            DrawLocal();
            DrawStart();
            DrawMainMenu();
            DrawMenu();
            DrawVersion();
        }

        if (gameoptions) {
            Rect disVMainTitel = new Rect(startX, startY + .5f * (bottonH + bottomgapH), bottonW, bottonH);
            GUI.Box(disVMainTitel, "Game Options", skin.GetStyle("Titel"));

            bottonN = 5;
            gameMainMenu = false;
            localhighscore = false;
            levelselection = false;
            drawHighScore = false;
            drawGameOptions = false;
            drawStart = false;
            drawMainMenu = true;
            drawMenu = true;
            drawVersion = true;
            DrawHighScore();
            DrawGameOptions();
            // These flags are cleared after DrawHighScore and DrawGameOptions have already run.
            // Both of those were turned off just above, so the order has no effect here.
            drawGlobal = false;
            drawLocal = false;
            DrawStart();
            DrawMainMenu();
            DrawMenu();
            DrawVersion();
        }

    }

    void DrawHighScore() {
        if (drawHighScore) {
            Event disVHighScore = Event.current;
            // define the area in which the "high score" botton will be displayed
            Rect disVLabelHighScore = new Rect(startX, startY + (bottonN - 3) * (bottonH + bottomgapH), bottonW, bottonH);
            GUI.Box(disVLabelHighScore, "High Score", skin.GetStyle("Menu"));

            // define what happens if the mouse cursor clicks inside the "high score" text
            if (disVLabelHighScore.Contains(disVHighScore.mousePosition)) {
                // check if a mouse button has been pressed
                if (disVHighScore.type == EventType.MouseDown) {
                    localhighscore = true;
                    
                }

            }
        }
    }

    void DrawGameOptions() {
        if (drawGameOptions) {
            Event disVGameOption = Event.current;
            // define the area in which the "game options" botton will be displayed
            Rect disVLabelGameOption = new Rect(startX, startY + (bottonN - 2) * (bottonH + bottomgapH), bottonW, bottonH);
            GUI.Box(disVLabelGameOption, "Game Options", skin.GetStyle("Menu"));

            // define what happens if the mouse cursor clicks inside the "game options" text
            if (disVLabelGameOption.Contains(disVGameOption.mousePosition)) {
                // check if a mouse button has been pressed
                if (disVGameOption.type == EventType.MouseDown) {
                    gameoptions = true;

                }

            }
        }
    }

    void DrawGlobal() {
        if (drawGlobal) {
            // Global and Local share the rows used by High Score and Options. A frame marks
            // whichever one globalHS currently selects.
            if(globalHS){
                Rect selectSq = new Rect(startX - selectionWH, startY + (bottonN - 3) * (bottonH + bottomgapH) - selectionWH, bottonW + 2 * selectionWH, bottonH + 2 * selectionWH);
                GUI.Box(selectSq, string.Empty, skin.GetStyle("Selected"));

                Event disVGlobalHS = Event.current;
                // define the area in which the "global" botton will be displayed
                Rect disVLabelGlobalHS = new Rect(startX, startY + (bottonN - 3) * (bottonH + bottomgapH), bottonW, bottonH);
                GUI.Box(disVLabelGlobalHS, "Global", skin.GetStyle("Menu"));

                // define what happens if the mouse cursor clicks inside the "global" text
                if (disVLabelGlobalHS.Contains(disVGlobalHS.mousePosition)) {
                    // check if a mouse button has been pressed
                    if (disVGlobalHS.type == EventType.MouseDown) {
                        globalHS = false;
                    }

                }
            }else{
                Event disVGlobalHS = Event.current;
                // define the area in which the "global" botton will be displayed
                Rect disVLabelGlobalHS = new Rect(startX, startY + (bottonN - 3) * (bottonH + bottomgapH), bottonW, bottonH);
                GUI.Box(disVLabelGlobalHS, "Global", skin.GetStyle("Menu"));

                // define what happens if the mouse cursor clicks inside the "global" text
                if (disVLabelGlobalHS.Contains(disVGlobalHS.mousePosition)) {
                    // check if a mouse button has been pressed
                    if (disVGlobalHS.type == EventType.MouseDown) {
                        globalHS = true;
                    }
                }
            }
        }
    }

    void DrawLocal() {
        if (drawLocal) {
            if(!globalHS){
                Rect selectSq = new Rect(startX - selectionWH, startY + (bottonN - 2) * (bottonH + bottomgapH) - selectionWH, bottonW + 2 * selectionWH, bottonH + 2 * selectionWH);
                GUI.Box(selectSq, string.Empty, skin.GetStyle("Selected"));

                Event disVLocalHS = Event.current;
                // define the area in which the "local" botton will be displayed
                Rect disVLabelLocalHS = new Rect(startX, startY + (bottonN - 2) * (bottonH + bottomgapH), bottonW, bottonH);
                GUI.Box(disVLabelLocalHS, "Local", skin.GetStyle("Menu"));

                // define what happens if the mouse cursor clicks inside the "local" text
                if (disVLabelLocalHS.Contains(disVLocalHS.mousePosition)) {
                    // check if a mouse button has been pressed
                    if (disVLocalHS.type == EventType.MouseDown) {
                        globalHS = true;
                    }

                }
            }else{
                Event disVLocalHS = Event.current;
                // define the area in which the "local" botton will be displayed
                Rect disVLabelLocalHS = new Rect(startX, startY + (bottonN - 2) * (bottonH + bottomgapH), bottonW, bottonH);
                GUI.Box(disVLabelLocalHS, "Local", skin.GetStyle("Menu"));

                // define what happens if the mouse cursor clicks inside the "local" text
                if (disVLabelLocalHS.Contains(disVLocalHS.mousePosition)) {
                    // check if a mouse button has been pressed
                    if (disVLocalHS.type == EventType.MouseDown) {
                        globalHS = false;   
                    }
                }
            }
        }
    }

    void DrawStart() {
        if (drawStart) {
            // A level counts only if it is in unlocked; zero is rejected as a level number.
            if (Array.Exists(unlocked, element => element == levelselected) && levelselected != 0) {
                levelstart = levelselected;
            }

            // Both modes start at levelstart: the Start button loads "scene" + levelstart, scene1
            // at first.
            if (playthrough) {
                tooltip = "Start New Game";
            } else {
                tooltip = "Start Level " + levelstart;
            }
            text = "scene" + levelstart;
            Event disVDrawStart = Event.current;
            // define the area in which the "start" botton will be displayed
            Rect disVLabelDrawStart = new Rect(startX, startY + (bottonN - 1) * (bottonH + bottomgapH), bottonW, bottonH);
            GUI.Box(disVLabelDrawStart, string.Empty + tooltip, skin.GetStyle("Menu"));

            // define what happens if the mouse cursor clicks inside the "start" text
            if (disVLabelDrawStart.Contains(disVDrawStart.mousePosition)) {
                // check if a mouse button has been pressed
                if (disVDrawStart.type == EventType.MouseDown) {
                    // The scene name is "scene" followed by the level number, for example
                    // "scene7". That scene must be in the build settings for LoadScene to find it.
                    SceneManager.LoadScene(text);
                }

            }
        }
    }

    void DrawMainMenu() {
        if (drawMainMenu) {
            Event disVMainMenu = Event.current;
            // define the area in which the "main menu" botton will be displayed
            Rect disVLabelMainMenu = new Rect(startX, startY + (bottonN - 1) * (bottonH + bottomgapH), bottonW, bottonH);
            GUI.Box(disVLabelMainMenu, "Main Menu", skin.GetStyle("Menu"));

            // define what happens if the mouse cursor clicks inside the "main menu" text
            if (disVLabelMainMenu.Contains(disVMainMenu.mousePosition)) {
                // check if a mouse button has been pressed
                if (disVMainMenu.type == EventType.MouseDown) {
                    gameMainMenu = true;
                }

            }
        }
    }

    void DrawMenu() {
        if (drawMenu) {
            Event disVQuit = Event.current;
            // define the area in which the "quit" botton will be displayed
            Rect disVQuitLabel = new Rect(startX, startY + (bottonN) * (bottonH + bottomgapH), bottonW, bottonH);
            GUI.Box(disVQuitLabel, "Quit", skin.GetStyle("Menu"));

            // define what happens if the mouse cursor clicks inside the "quit" text
            if (disVQuitLabel.Contains(disVQuit.mousePosition)) {
                // check if a mouse button has been pressed
                if (disVQuit.type == EventType.MouseDown) {
                    // quit game
                    Application.Quit();
                }

            }
        }
    }

    void DrawVersion() {
        if (drawVersion) {
            Event disV = Event.current;

            // Anchored to the bottom-right corner using the raw screen size, not the scaled form
            // size.
            Rect disVLabel = new Rect(Screen.width - bottonW, Screen.height - bottonH, bottonW, bottonH);
            GUI.Box(disVLabel, "Crashed Captain v." + versionN, skin.GetStyle("DummyB"));
        }
    }
}
