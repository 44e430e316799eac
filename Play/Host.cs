// The host example: does what the Unity player does for this game and no more. It builds the scenes as they
// would hold the game's objects, runs frames at 60 a second and plays typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Stands in for the Unity player around the game's scripts. Start registers a builder for each
/// scene with SceneManager, loads the chosen scene and runs frames. Do turns one typed command into
/// simulated touches, a key, a button press, a wait or a printout. The builders create the objects,
/// wire the game's fields and button listeners, and reset the shared static state (buttons, layers,
/// gameplay, levelParent) that Do and Show read later. Game scripts only run while Run or Touch
/// steps Player.Frame, so nothing happens between commands.
/// </summary>
public static class Host
{
    /// <summary>
    /// Keyed by the name given to Button, which is also the text after "press". A later Button with
    /// the same name replaces the entry, so names must stay distinct across all layers; the ones
    /// built here are.
    /// </summary>
    public static readonly Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();
    public static GameplayController gameplay;
    public static GameObject levelParent;
    /// <summary>
    /// Every layer made by Layer, in build order; Show prints the names of those that are active
    /// themselves.
    /// </summary>
    static readonly List<GameObject> layers = new List<GameObject>();
    static GameObject canvas;

    // Builds the scene at the end of a frame, as a scene load does, then runs one second of frames.
    public static void Start(string scene, params string[] wallPaths)
    {
        // Registered on each Start; the composer builder captures wallPaths, so every reload of
        // that scene rebuilds the same walls.
        SceneManager.builders["GameplayScene"] = BuildGameplayScene;
        SceneManager.builders["ComposerScene"] = () => BuildComposerScene(wallPaths);
        SceneManager.LoadScene(scene);
        // This frame performs the load and runs the builder, so Run(60) already steps the built
        // scene.
        Player.Frame();
        Run(60);
    }

    static void BuildGameplayScene()
    {
        // A reload builds fresh objects, so entries left from an earlier build would point at the
        // previous scene's objects.
        buttons.Clear();
        layers.Clear();
        levelParent = null;
        new GameObject("EventSystem").AddComponent<EventSystem>();
        GameObject main = new GameObject("GameplayController");
        // Kept so CurrentWall can read the controller's private currentWall field.
        GameplayController gc = gameplay = main.AddComponent<GameplayController>();
        main.AddComponent<Purchaser>();
        gc.housePrefab = Resources.Load<GameObject>("Prefabs/House");
        gc.cameraAncer = new GameObject("CameraAncer");
        gc.cam = Child(gc.cameraAncer, "Camera", true);
        gc.cam.transform.localPosition = new Vector3(0, 6, -41);
        gc.ground = new GameObject("Ground");
        gc.ground.AddComponent<GroundController>().gradient = Child(gc.ground, "Gradient", true);
        canvas = new GameObject("Canvas");

        // Menu and gameplay layers start active and every other layer starts hidden, leaving the
        // game to switch them.
        gc.ui_Menu = Layer("menu", true);
        gc.ui_Menu.AddComponent<CanvasGroup>();
        gc.ui_Menu.AddComponent<UIMenu>();
        Button(gc.ui_Menu, "settings", gc.didSelectMenuSettings);

        gc.ui_Gameplay = Layer("gameplay", true);
        // The skip-wall button starts hidden; UIGameplay.showSkipWallButton is what activates it.
        gc.ui_Gameplay.AddComponent<UIGameplay>().skipWallButton = Button(gc.ui_Gameplay, "skip wall", gc.didSelectSkipWallVideoButton, false);

        gc.ui_Tutorial = Layer("tutorial", false);
        gc.ui_Tutorial.AddComponent<CanvasGroup>();

        gc.ui_LevelCompleted = Layer("level completed", false);
        gc.ui_LevelCompleted.AddComponent<CanvasGroup>();
        // Handed to UILevelCompleted so refreshRemoveAdsButton can hide it once ads are removed;
        // the settings popup does the same at its own button.
        gc.ui_LevelCompleted.AddComponent<UILevelCompleted>().removeAdsButton = Button(gc.ui_LevelCompleted, "remove ads", gc.didSelectLevelCompletedRemoveAds);
        Button(gc.ui_LevelCompleted, "next", gc.didSelectLevelCompletedNext);

        gc.ui_PurchasesLoading = Layer("purchases loading", false);

        gc.ui_SettingsLayer = Layer("settings", false);
        SettingsLayerController settings = gc.ui_SettingsLayer.AddComponent<SettingsLayerController>();
        settings.popup = Child(gc.ui_SettingsLayer, "popup", true);
        Button(settings.popup, "settings back", gc.didSelectSettingsBack);
        settings.removeAdsButton = Button(settings.popup, "settings remove ads", gc.didSelectSettingsRemoveAds);
        Button(settings.popup, "restore purchases", gc.didSelectSettingsRestorePurchases);

        gc.ui_ExitLayer = Layer("exit", false);
        ExitLayerController exit = gc.ui_ExitLayer.AddComponent<ExitLayerController>();
        exit.popup = Child(gc.ui_ExitLayer, "popup", true);
        exit.yesButton = Button(exit.popup, "exit yes", gc.didSelectExitLayerYes);
        exit.noButton = Button(exit.popup, "exit no", gc.didSelectExitLayerNo);

        gc.ui_AndroidRateLayer = Layer("android rate", false);
        AndroidRateController rate = gc.ui_AndroidRateLayer.AddComponent<AndroidRateController>();
        rate.popup = Child(gc.ui_AndroidRateLayer, "popup", true);
        // The loop variable is copied into stars because all the lambdas would otherwise share i,
        // which is 6 once the loop ends; with the copy, "star 3" calls didSelectStar(3).
        for (int i = 1; i <= 5; i++)
        {
            int stars = i;
            Button(rate.popup, "star " + stars, () => rate.didSelectStar(stars));
        }
        Button(rate.popup, "rate", gc.didSelectAndroidRateRate);
        Button(rate.popup, "rate close", gc.didSelectAndroidRateClose);
    }

    static void BuildComposerScene(string[] wallPaths)
    {
        // A null gameplay and a set levelParent make Show print every wall under levelParent
        // instead of the current wall.
        gameplay = null;
        layers.Clear();
        levelParent = new GameObject("levelParent");
        foreach (string path in wallPaths)
            UnityEngine.Object.Instantiate(Resources.Load(path), levelParent.transform);
        new GameObject("ComposerController").AddComponent<ComposerController>().levelParent = levelParent;
    }

    static GameObject Child(GameObject parent, string name, bool active)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the child's local position, rotation and scale as set rather than
        // converting them to keep its world placement.
        go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    static GameObject Layer(string name, bool active)
    {
        GameObject layer = Child(canvas, name, active);
        layers.Add(layer);
        return layer;
    }

    /// <summary>
    /// Every button gets a click listener and a ButtonScale and is registered in buttons under its
    /// name; active defaults to shown.
    /// </summary>
    static GameObject Button(GameObject parent, string name, UnityAction click, bool active = true)
    {
        GameObject go = Child(parent, name, active);
        go.AddComponent<Button>().onClick.AddListener(click);
        go.AddComponent<ButtonScale>();
        buttons[name] = go;
        return go;
    }

    // Runs frames at 60 a second; stops when the game quits.
    public static void Run(int frames)
    {
        // A count of zero or less runs no frame, and a quit request stops the loop part-way.
        for (int i = 0; i < frames && !Application.quitRequested; i++) Player.Frame();
    }

    // One command a line; each runs one second of frames after it (wait runs more).
    public static void Do(string command)
    {
        // Empty entries are dropped, so extra spaces are harmless, and rest is rejoined with
        // single spaces: "press  skip   wall" still finds "skip wall".
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = string.Join(" ", words.Skip(1));
        // Swipes move 200 pixels from this point, well past WallController's 50-pixel
        // swipeThreshold.
        Vector2 center = new Vector2(540, 960);
        int frames = 60;
        switch (words.FirstOrDefault())
        {
            // Touch spends three frames, so the tap's total stays at 60 frames (57 more are run
            // afterwards).
            case "tap": frames -= Touch(center, center); break;
            case "swipe":
                // Anything other than left, right or up, including "down" or a misspelling, swipes
                // down.
                Vector2 to = rest == "left" ? new Vector2(340, 960) : rest == "right" ? new Vector2(740, 960) : rest == "up" ? new Vector2(540, 1160) : new Vector2(540, 760);
                frames -= Touch(center, to);
                break;
            // Only the horizontal offset is given: "drag 30" moves 30 pixels, below the 50-pixel
            // threshold, so no move happens, while "drag -80" moves left. float.Parse follows the
            // current culture and throws on text that is not a number.
            case "drag": frames -= Touch(center, new Vector2(center.x + float.Parse(rest), center.y)); break;
            case "press":
                // activeInHierarchy means a button inside a hidden layer or popup counts as not
                // shown, even when the button itself is active.
                if (buttons.TryGetValue(rest, out GameObject button) && button.activeInHierarchy) Player.Press(button);
                else Console.WriteLine("no button shown: " + rest);
                break;
            // The key name is matched ignoring case; an unknown name makes Enum.Parse throw.
            case "key": Input.SetKey(Enum.Parse<KeyCode>(rest, true)); break;
            // Seconds become frames and the cast truncates: "wait 0.5" runs 30 frames, while "wait
            // 0.01" runs none.
            case "wait": frames = (int)(float.Parse(rest) * 60); break;
            // show and blank lines run no frames, so they never change the game's state.
            case "show": Show(); return;
            case null: return;
            default: Console.WriteLine("unknown command: " + command); return;
        }
        Run(frames);
    }

    /// <summary>
    /// Began, Moved and Ended each get their own frame, so scripts see the press, the movement and
    /// the release separately; the return value is the number of frames spent.
    /// </summary>
    static int Touch(Vector2 from, Vector2 to)
    {
        Input.SetTouch(TouchPhase.Began, from);
        Player.Frame();
        Input.SetTouch(TouchPhase.Moved, to);
        Player.Frame();
        Input.SetTouch(TouchPhase.Ended, to);
        Player.Frame();
        return 3;
    }

    static void Show()
    {
        Console.WriteLine("level " + Var.getLevel());
        if (levelParent != null)
        {
            // In the composer scene each wall is printed with its name; the gameplay branch below
            // is never reached there.
            foreach (Transform wall in levelParent.transform)
                Console.WriteLine(wall.name + "\n" + Board(wall.GetComponent<WallController>()));
            return;
        }
        // activeSelf is used, so a layer is listed when it is switched on itself, regardless of
        // its parent.
        Console.WriteLine("layers: " + string.Join(", ", layers.Where(l => l.activeSelf).Select(l => l.name)));
        Console.WriteLine(Board(CurrentWall()));
    }

    /// <summary>
    /// Type.GetField returns null when no such private field exists, so renaming currentWall makes
    /// this throw a NullReferenceException.
    /// </summary>
    public static WallController CurrentWall() => (WallController)typeof(GameplayController)
        .GetField("currentWall", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(gameplay);

    // Top row first: # blocked, P painter, * painted, . free.
    public static string Board(WallController wall)
    {
        BoardController board = wall.board;
        List<string> rows = new List<string>();
        // The board's size is taken from its scale: a board scaled 3 by 4 prints 4 rows of 3
        // characters, starting with z = 3.
        for (int z = (int)board.transform.localScale.z - 1; z >= 0; z--)
        {
            string row = "";
            for (int x = 0; x < (int)board.transform.localScale.x; x++)
            {
                TileController tile = board.GetTile(x, z);
                // The painter is only drawn while its object is active, and P takes precedence
                // over the tile's own state.
                bool painter = board.painter.gameObject.activeSelf && board.painter.x_pos == x && board.painter.z_pos == z;
                row += painter ? 'P' : tile.isUsed ? '#' : tile.isPainted ? '*' : '.';
            }
            rows.Add(row);
        }
        return string.Join("\n", rows);
    }
}
