/*
 * Builds and runs one level of a house-painting game. Start picks four wall prefab paths, from a
 * config entry, a fixed list for levels 1 to 11, a house saved in PlayerPrefs or random
 * generation, and assembles them with roof parts into a scaled house. Each frame Update checks the
 * walls; when one becomes fully painted, wallCompleted turns the camera anchor to the next
 * unpainted wall, enables its painter and rezooms. When all are painted, onLevelCompleted saves
 * the next level, clears the saved house and starts an orbiting camera show. The first touch
 * starts the level, and after completion drags rotate the house.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.EventSystems;

public class GameplayController : MonoBehaviour {

    /*UI PREFABS AND ELEMENTS*/

    [Header("PREFABS")]
    public GameObject housePrefab;
    /// <summary>
    /// Pivot turned around the vertical axis to bring each wall before the camera; cam's local Z is
    /// the zoom distance that scaleCamera sets.
    /// </summary>
    public GameObject cameraAncer;
    public GameObject cam;
    /// <summary>
    /// Its Y is placed under the house base in prepareHouse, and its GroundController gradient is
    /// raised in onLevelCompleted.
    /// </summary>
    public GameObject ground;

    /*UI ELEMENTS*/

    [Header("UI ELEMENTS")]
    public GameObject ui_Menu;
    public GameObject ui_LevelCompleted;
    public GameObject ui_Gameplay;
    public GameObject ui_Tutorial;
    public GameObject ui_PurchasesLoading;
    public GameObject ui_SettingsLayer;
    public GameObject ui_ExitLayer;
    public GameObject ui_AndroidRateLayer;

    /*INTERNAL VARIABLES*/

    // Tween ids
    const int TWEEN_ID_CAMERA_STEP_BACK = 9998;
    /// <summary>
    /// Lets touch_begin detect and kill the endless spin started in onLevelCompleted.
    /// </summary>
    const int TWEEN_ID_HOUSE_ROTATE = 22355;
    /// <summary>
    /// Tags the delayed tutorial reveal so the first successful move can cancel it before it shows.
    /// </summary>
    const int TWEEN_ID_TUTORIAL = 99874;

    //House refference
    HouseController house;

    //Level states
    bool levelCompleted;
    /// <summary>
    /// Set by the first touch in onLevelStarted; until then Escape drives the menu layers and the
    /// skip timer does not run.
    /// </summary>
    bool levelStarted;

    //House rotation
    bool canManualyRotateHouse;
    /// <summary>
    /// Loaded in Start and incremented in onLevelCompleted, so after completion it already holds
    /// the next level number.
    /// </summary>
    int level;
    /// <summary>
    /// Horizontal pixels dragged since the current touch began; Update turns it into degrees at
    /// 0.25 per pixel.
    /// </summary>
    float swipedDistance;
    /// <summary>
    /// Anchor Y angle captured at touch begin, the base to which the drag offset is added.
    /// </summary>
    float rotation_now;
    Vector3 touchBeginPos;

    /// <summary>
    /// Seconds left before the skip-wall button may appear; it counts down only during play and is
    /// reset on wall completion and after a skip.
    /// </summary>
    float timerForSkipButton = SayKitConfigAccess.GetSkipWallButtonAppearDelay();

    /// <summary>
    /// Largest board width (x) and height (y) passed to scaleCamera this level; onLevelCompleted
    /// uses x to pull the camera back.
    /// </summary>
    Vector2 biggestWallSize = new Vector2(0, 0);

    /// <summary>
    /// The wall whose surroundings are shown, set by scaleCurrentWall and painted out by the skip
    /// reward.
    /// </summary>
    WallController currentWall;

    void Start () {

        Application.targetFrameRate = 60;

        level = Var.getLevel();

        // Prepare the house, using the Resources folder
        prepareHouse();

        // The config value is applied once per install: 1 turns sound on, 0 turns it off, any
        // other value leaves the setting as it is; the flag written first keeps later launches
        // from reapplying it.
        int aBTestSoundEnabled = SayKitConfigAccess.GetSoundEnabled();

        if(PlayerPrefs.GetInt("abTestSounds", 0) == 0)
        {
            // abTest finished
            PlayerPrefs.SetInt("abTestSounds", 1);
            
            if (aBTestSoundEnabled == 1)
            {
                SoundSingleton.Instance.setSoundEnabled(true);
            }
            else if (aBTestSoundEnabled == 0)
            {
                SoundSingleton.Instance.setSoundEnabled(false);
            }
        }

        // On Android the rating layer and popup appear at most once, on the first launch whose
        // level exceeds the config threshold; the flag is saved before showing them.
        if (Var.IsAndroid() && PlayerPrefs.GetInt("androidRateShowed", 0) == 0)
        {
            if (level > SayKitConfigAccess.GetRateUsAfterLevel())
            {
                PlayerPrefs.SetInt("androidRateShowed", 1);
                showCustomeAndroidRate();
                SayKit.showCustomRateAppPopup();             
            }
        }
    }    

    /// <summary>
    /// The house prefab acts as a unit box. After parenting, a wall's local position of ±0.5 lands
    /// on a face, because local positions are multiplied by the house scale. That scale takes x
    /// from wall1's board width, y from wall1's board height (its z) and z from wall2's width, so
    /// walls 1 and 3 face each other along z and walls 2 and 4 along x. For a 5-wide wall1 and a
    /// 7-wide wall2 the house scale is (5, h, 7), and wall1 sits 3.5 units in front of the center.
    /// </summary>
    private void prepareHouse()
    {
        // Get a house
        GameObject h = Instantiate(housePrefab);

        // Get house wall paths from saved houses/walls or generate new random ones.
        String[] wallPaths = getHouseWalls();
        // Instante gameobjects from the paths
        GameObject wall1 = (GameObject)Instantiate(Resources.Load(wallPaths[0]));
        GameObject wall2 = (GameObject)Instantiate(Resources.Load(wallPaths[1]));
        GameObject wall3 = (GameObject)Instantiate(Resources.Load(wallPaths[2]));
        GameObject wall4 = (GameObject)Instantiate(Resources.Load(wallPaths[3]));
        //and roof parts
        GameObject roof = (GameObject)Instantiate(Resources.Load("Roofs/FlatRoof"));
        GameObject roofBase = (GameObject)Instantiate(Resources.Load("Roofs/HouseBase"));
        GameObject roofShadow = (GameObject)Instantiate(Resources.Load("Roofs/HouseBaseShadow"));
        GameObject chimney = (GameObject)Instantiate(Resources.Load("Roofs/Chimney"));

        // Get the wall components
        WallController w1 = wall1.GetComponent<WallController>();
        WallController w2 = wall2.GetComponent<WallController>();
        WallController w3 = wall3.GetComponent<WallController>();
        WallController w4 = wall4.GetComponent<WallController>();

        // Scale the house according to wall size
        h.transform.localScale = new Vector3 ( w1.board.transform.localScale.x, w1.board.transform.localScale.z, w2.board.transform.localScale.x);

        house = h.GetComponent<HouseController>();

        // Add the walls to the houses wall list
        house.walls.Add (w1);
        house.walls.Add (w2);
        house.walls.Add (w3);
        house.walls.Add (w4);

        // And prepare the house
        house.prepare ();

        // Position house parts by rotating
        // Each time moving to 'center'

        wall1.transform.localRotation = Quaternion.Euler(-90, 0, 0);
        wall2.transform.localRotation = Quaternion.Euler(-90, -90, 0);
        wall3.transform.localRotation = Quaternion.Euler(-90, 180, 0);
        wall4.transform.localRotation = Quaternion.Euler(-90, 90, 0);

        roof.transform.localRotation = Quaternion.Euler(0, 0, 0);
        roofBase.transform.localRotation = Quaternion.Euler(0, 0, 0);
        roofShadow.transform.localRotation = Quaternion.Euler(0, 0, 0);
        chimney.transform.localRotation = Quaternion.Euler(0, 0, 0);

        // Scale the roof and shadow accordingly to wall size
        roofBase.transform.localScale = new Vector3(h.transform.localScale.x + 0.25f, roofBase.transform.localScale.y, h.transform.localScale.z + 0.25f);
        roofBase.transform.localPosition = new Vector3(0, -roofBase.transform.localScale.y * 0.5f, 0);
        // The shadow extends one unit beyond the house on each axis; the base extends a quarter
        // unit.
        roofShadow.transform.localScale = new Vector3(h.transform.localScale.x + 1f, roofShadow.transform.localScale.y, h.transform.localScale.z + 1f);

        RoofScript rs = roof.GetComponent<RoofScript>();
        if(rs != null)
        {
            rs.scaler.transform.localScale = new Vector3(h.transform.localScale.x, h.transform.localScale.y, h.transform.localScale.z);
        }

        // Make the wall a child of the house
        wall1.transform.parent = this.house.transform;
        wall2.transform.parent = this.house.transform;
        wall3.transform.parent = this.house.transform;
        wall4.transform.parent = this.house.transform;

        // Make the roof a child of the house
        roof.transform.parent = this.house.transform;
        roofBase.transform.parent = this.house.transform;
        roofShadow.transform.parent = this.house.transform;
        chimney.transform.parent = this.house.transform;

        // Make sure house parts are in 'center'
        wall1.transform.localPosition = new Vector3(0, 0, -0.5f);
        wall2.transform.localPosition = new Vector3(0.5f, 0, 0);
        wall3.transform.localPosition = new Vector3(0, 0, 0.5f);
        wall4.transform.localPosition = new Vector3(-0.5f, 0, 0);

        // Local y 0.5 is the top face of the unit box, where the roof sits; the base goes half a
        // house unit lower.
        roof.transform.localPosition = new Vector3(0, 0.5f, 0);
        roofBase.transform.localPosition = new Vector3(0, roofBase.transform.localPosition.y - 0.5f, 0);
        // This uses world position, so the shadow is centered on world x and z at 0, a quarter
        // unit below the base.
        roofShadow.transform.position = new Vector3(0, roofBase.transform.position.y - 0.25f, 0);
        // Chimney coordinates are fractions of the house box, so it stays on the roof's positive-x
        // side whatever the house size.
        chimney.transform.localPosition = new Vector3(
          UnityEngine.Random.Range(0.3f, 0.45f), 
          UnityEngine.Random.Range(0.5f, 0.58f),
          UnityEngine.Random.Range(0f, 0.45f)
        );

        // Prepare walls
        w1.prepare();
        w2.prepare();
        w3.prepare();
        w4.prepare();

        // Hide all boards and prevent painting
        w1.hideBoard ();
        w2.hideBoard ();
        w3.hideBoard ();
        w4.hideBoard ();

        // Painting stays off on all four walls; onLevelStarted enables wall 0, and wallCompleted
        // enables each following wall in turn.
        w1.canPaint = false;
        w2.canPaint = false;
        w3.canPaint = false;
        w4.canPaint = false;

        // Set the ground position
        ground.transform.position = new Vector3(ground.transform.position.x, roofBase.transform.position.y - 0.82f, ground.transform.position.z);

        // Prepare camera position & rotation
        Vector2 wallSize = new Vector2(w1.board.transform.localScale.x, w1.board.transform.localScale.z);

        // The first-wall zoom, set without animation, puts the camera farther back for the menu
        // view; onLevelStarted then animates it in with isFirstWall false.
        scaleCamera (wallSize, 1, false, true);
        // Only wall1's surroundings are shown from the start.
        scaleCurrentWall (w1, false);
    }

    // Return the paths for the walls for the current level
    private String[] getHouseWalls()
    {
        // The paths that are returned to caller

        LevelsFromLauncher.housesData = Var.ParseJson<HousesData>(SayKit.gameConfig.levels_from_launchcer);
        // Both config blocks are parsed on every call and kept in LevelsFromLauncher; bannedWalls
        // is read again by the generation loop below.
        LevelsFromLauncher.bannedWalls = Var.ParseJson<BannedWalls>(SayKit.gameConfig.banned_walls);

        // First see if a house with the level number is defined

        if (LevelsFromLauncher.housesData != null)
        {
            // A config entry for the current level overrides everything below; an entry whose four
            // paths include an empty string is passed over and the search goes on.
            foreach (var house in LevelsFromLauncher.housesData.houses)
            {
                if (house.level == level)
                {
                    bool defined = true;

                    if (house.walls.Length == 4)
                    {
                        foreach (String x in house.walls)
                        {
                            if(x.Length == 0)
                            {
                                defined = false;
                            }
                        }
                    }
                    if(defined)
                    {
                        return house.walls;
                    }
                }
            }

        }

        // Level 1 - 4x4 @square
        if(level == 1)
        {
            // Levels 1 to 11 use fixed houses. Folder names read height x width, the same form
            // generateHouseWalls builds, and array order is the wall1 to wall4 placement used by
            // prepareHouse.
            return new String[] { "Walls/4x4/1", "Walls/4x5/12", "Walls/4x4/filled/1", "Walls/4x5/filled/2" };
        }
        // Level 2 - 4x5 @shield
        if (level == 2)
        {
            return new String[] { "Walls/4x5/9", "Walls/4x5/8", "Walls/4x5/7", "Walls/4x5/filled/2" };
        }
        // Level 3 - 4x5 @gate
        if (level == 3)
        {
            return new String[] { "Walls/4x5/11", "Walls/4x5/5", "Walls/4x5/10", "Walls/4x5/filled/2" };
        }
        // Level 4 - 7x5 @garage door
        if (level == 4)
        {
            return new String[] { "Walls/7x5/3", "Walls/7x5/4", "Walls/7x5/filled/1", "Walls/7x5/filled/2" };
        }
        // Level 5 - 5x6 and 5x8 @garage door & fence
        if (level == 5)
        {
            return new String[] { "Walls/5x6/2", "Walls/5x8/1", "Walls/5x6/filled/3", "Walls/5x8/filled/2" };
        }
        // Level 6 - 7x6 @first floor
        if (level == 6)
        {
            return new String[] { "Walls/7x6/5", "Walls/7x6/3", "Walls/7x6/7", "Walls/7x6/filled/2" };
        }
        // Level 7 - 5x8 @inside wall
        if (level == 7)
        {
            return new String[] { "Walls/5x8/7", "Walls/5x8/2", "Walls/5x8/filled/2", "Walls/5x8/filled/1" };
        }
        // Level 8 - 8x8 and 8x7 @balcony
        if (level == 8)
        {
            return new String[] { "Walls/8x8/6", "Walls/8x7/8", "Walls/8x8/1", "Walls/8x7/filled/2" };
        }
        // Level 9 - 10x7 @mondern floor
        if (level == 9)
        {
            return new String[] { "Walls/10x7/6", "Walls/10x7/2", "Walls/10x7/filled/3", "Walls/10x7/filled/2" };
        }
        // Level 10 - 6x6 @living room
        if (level == 10)
        {
            return new String[] { "Walls/6x6/3", "Walls/6x6/1", "Walls/6x6/5", "Walls/6x6/filled/2" };
        }
        // Level 11 - 12x7 @donut
        if (level == 11)
        {
            return new String[] { "Walls/12x7/6", "Walls/12x7/1", "Walls/12x7/filled/2", "Walls/12x7/filled/3" };
        }

        // RANDOM HOUSE GENERATOR

        // Get the saved house walls
        String savedWall1 = PlayerPrefs.GetString("wall_1");
        String savedWall2 = PlayerPrefs.GetString("wall_2");
        String savedWall3 = PlayerPrefs.GetString("wall_3");
        String savedWall4 = PlayerPrefs.GetString("wall_4");

        // If a house is already saved 
        if (savedWall1.Length > 0 && savedWall2.Length > 0 && savedWall3.Length > 0 && savedWall4.Length > 0)
        {
            // The wall_ keys hold the house of a level still in progress, so reloading mid-level
            // rebuilds the same house; onLevelCompleted clears them.
            return new String[] { savedWall1, savedWall2, savedWall3, savedWall4 };
        }

        else
        {
            // The previous_wall keys keep the last generated house and are not cleared on
            // completion, so a new random house must differ from it at every position.
            String prevWall1 = PlayerPrefs.GetString("previous_wall_1");
            String prevWall2 = PlayerPrefs.GetString("previous_wall_2");
            String prevWall3 = PlayerPrefs.GetString("previous_wall_3");
            String prevWall4 = PlayerPrefs.GetString("previous_wall_4");

            bool isValidHouse = false;

            // generate new house with checking to not same
            // generate while houses are same
            String[] walls = new string[0];

            String wall1;
            String wall2;
            String wall3;
            String wall4;

            // Whole houses are drawn until one has no banned path, no path equal to the previous
            // house at the same position and no two equal paths.
            while (isValidHouse == false)
            {

                walls = generateHouseWalls();

                wall1 = walls[0];
                wall2 = walls[1];
                wall3 = walls[2];
                wall4 = walls[3];

                bool isBanned = false;

                // compare new walls with banned walls from config
                if (LevelsFromLauncher.bannedWalls != null && LevelsFromLauncher.bannedWalls.banned_walls != null)
                {
                    foreach (String bannedWall in LevelsFromLauncher.bannedWalls.banned_walls)
                    {
                        if (bannedWall == wall1 || bannedWall == wall2 || bannedWall == wall3 || bannedWall == wall4)
                        {
                            isBanned = true;
                        }
                    }
                }

                // compare previous and new walls, and new walls with each other
                if (isBanned || prevWall1 == wall1 || prevWall2 == wall2 || prevWall3 == wall3 || prevWall4 == wall4 ||
                    wall1 == wall2 || wall1 == wall3 || wall1 == wall4 || wall2 == wall3 || wall2 == wall4 || wall3 == wall4)
                {
                    isValidHouse = false;
                }
                else
                {
                    isValidHouse = true;
                }
            }

            wall1 = walls[0];
            wall2 = walls[1];
            wall3 = walls[2];
            wall4 = walls[3];

            Debug.Log("WALL 1 " + wall1);
            Debug.Log("WALL 2 " + wall2);
            Debug.Log("WALL 3 " + wall3);
            Debug.Log("WALL 4 " + wall4);

            //save walls
            PlayerPrefs.SetString("wall_1", wall1);
            PlayerPrefs.SetString("wall_2", wall2);
            PlayerPrefs.SetString("wall_3", wall3);
            PlayerPrefs.SetString("wall_4", wall4);

            // The same paths go under both key sets: wall_ is erased when the level completes,
            // while previous_ survives to steer the next generation.
            PlayerPrefs.SetString("previous_wall_1", wall1);
            PlayerPrefs.SetString("previous_wall_2", wall2);
            PlayerPrefs.SetString("previous_wall_3", wall3);
            PlayerPrefs.SetString("previous_wall_4", wall4);

            return new string[] { wall1, wall2, wall3, wall4 };
        }
    }

    // Random house generator method
    private String[] generateHouseWalls()
    {
        int height = 0;
        int width1 = 0;
        int width2 = 0;
        bool isFilled1 = false;
        bool isFilled2 = false;

        // Integer Random.Range excludes its upper bound, hence the +1: a config maximum of 8
        // yields heights 4 to 8.
        int heightMax = SayKitConfigAccess.GetMaxLevelHeight() + 1;

        int chanceFilled1 = SayKitConfigAccess.GetChanceForThirdWall();
        int chanceFilled2 = SayKitConfigAccess.GetChanceForFourthWall();

        // Below the beginner threshold the beginner height cap applies, and chanceFilled2 of 0
        // means a roll of at least 1 never passes the fourth-wall test.
        if (level < SayKitConfigAccess.GetBeginnerLevelThreshold())
        {
            heightMax = SayKitConfigAccess.GetMaxLevelHeightForBeginners() + 1;
            chanceFilled2 = 0;
        }

        // Set random height (min = 4)
        height = UnityEngine.Random.Range(4, heightMax);

        // Set random filled wall prob (chance for wall can be hidden)
        int chance = UnityEngine.Random.Range(1, 101);

        // The less is wall height the more is chance to spawn filled wall

        if(height < 7)
        {
            // Example: a config chance of 20 becomes 50 for heights 4 to 6, so any roll from 1 to
            // 50 sets isFilled1.
            chanceFilled1 += 30;
        }

        // One roll serves both tests, so when chanceFilled2 is not above chanceFilled1, isFilled2
        // being true implies isFilled1 is true as well.
        if (chance <= chanceFilled1) isFilled1 = true;
        if (chance <= chanceFilled2) isFilled2 = true;

        // Set random width from height bound
        width1 = getWallWidth(height);
        // Widths are drawn independently for one shared height. All four walls have that height;
        // walls 1 and 3 get width1 and walls 2 and 4 get width2, which matches the opposite faces
        // set up in prepareHouse.
        width2 = getWallWidth(height);

        // Generate random wall 
        // based on height and width
        String path1 = height + "x" + width1 + "/";
        String path2 = height + "x" + width2 + "/";

        String filled1 = height + "x" + width1 + "/";
        String filled2 = height + "x" + width2 + "/";

        // Prepare walls
        if (!isFilled1)
        {
            filled1 += "filled/";
        }

        if (!isFilled2)
        {
            filled2 += "filled/";
        }

        // The "Walls/" root is prefixed here, and the chosen prefab name is appended at the end,
        // giving a Resources path such as Walls/5x7/ followed by the name.
        path1 = "Walls/" + path1;
        path2 = "Walls/" + path2;
        filled1 = "Walls/" + filled1;
        filled2 = "Walls/" + filled2;

        // Find walls, based on parameters (paths)
        UnityEngine.Object[] foundWalls1 = Resources.LoadAll(path1, typeof(GameObject));
        UnityEngine.Object[] foundWalls2 = Resources.LoadAll(path2, typeof(GameObject));

        UnityEngine.Object[] foundFilledWalls1 = Resources.LoadAll(filled1, typeof(GameObject));
        UnityEngine.Object[] foundFilledWalls2 = Resources.LoadAll(filled2, typeof(GameObject));

        // Make lists of founded walls
        List<UnityEngine.Object> walls1 = new List<UnityEngine.Object>();
        List<UnityEngine.Object> walls2 = new List<UnityEngine.Object>();
        List<UnityEngine.Object> filledWalls1 = new List<UnityEngine.Object>();
        List<UnityEngine.Object> filledWalls2 = new List<UnityEngine.Object>();

        foreach (UnityEngine.Object wall in foundWalls1)
        {
            walls1.Add(wall);
        }

        foreach (UnityEngine.Object wall in foundWalls2)
        {
            walls2.Add(wall);
        }

        foreach (UnityEngine.Object wall in foundFilledWalls1)
        {
            filledWalls1.Add(wall);
        }

        foreach (UnityEngine.Object wall in foundFilledWalls2)
        {
            filledWalls2.Add(wall);
        }

        // Holding names of random walls
        String name1 = "";
        String name2 = "";
        String filledName1 = "";
        String filledName2 = "";

        // Take some number between items to match random wall
        int c = 0;
        int rand = 0;

        // Get a random wall from the first list
        c = 0;
        // Range(0, Count) gives an index from 0 to Count-1; the loop walks to that index and takes
        // its name, so with 3 prefabs a roll of 2 picks the third.
        rand = UnityEngine.Random.Range(0, walls1.Count);

        foreach (GameObject wall in walls1)
        {
            if (c == rand)
            {
                name1 = wall.name;
                break;
            }
            c++;
        }

        c = 0;
        rand = UnityEngine.Random.Range(0, walls2.Count);
        foreach (GameObject wall in walls2)
        {
            if (c == rand)
            {
                name2 = wall.name;
                break;
            }
            c++;
        }

        // Get a random wall from the first filled list
        c = 0;
        rand = UnityEngine.Random.Range(0, filledWalls1.Count);
        foreach (GameObject wall in filledWalls1)
        {
            if (c == rand)
            {
                filledName1 = wall.name;
                break;
            }
            c++;
        }

        // Same for the second filled list
        c = 0;
        rand = UnityEngine.Random.Range(0, filledWalls2.Count);
        foreach (GameObject wall in filledWalls2)
        {
            if (c == rand)
            {
                filledName2 = wall.name;
                break;
            }
            c++;
        }

        // Get paths based on random file names
        path1 += name1;
        path2 += name2;

        filled1 += filledName1;
        filled2 += filledName2;

        return new String[] { path1, path2, filled1, filled2 };
    }

    /// <summary>
    /// Handler for Purchaser.onPurchaseLoadingActivate, subscribed in OnEnable.
    /// </summary>
    private void activatePurchaseLoading(bool activate)
    {
        if (ui_PurchasesLoading != null)
        {
            ui_PurchasesLoading.SetActive(activate);
        }
    }

    /// <summary>
    /// Handler for Purchaser.onPurchaseButtonsRefresh; it asks both layers that show a remove-ads
    /// button to update it.
    /// </summary>
    private void refreshAllPurchaseButtons()
    {
        if (ui_SettingsLayer != null)
        {
            ui_SettingsLayer.GetComponent<SettingsLayerController>().refreshRemoveAdsButton();
        }

        if (ui_LevelCompleted != null)
        {
            ui_LevelCompleted.GetComponent<UILevelCompleted>().refreshRemoveAdsButton();
        }
    }

    /// <summary>
    /// Paints every tile of the current wall not marked isUsed. Completion is not reported here; it
    /// is left to Update's per-frame isFullyPainted check, which then calls wallCompleted. The
    /// button is hidden and the timer restarts at the full delay.
    /// </summary>
    private void afterSkipWallVideoReward()
    {
        for (int i = 0; i < currentWall.board.tiles.Count; i++)
        {
            TileController tile = currentWall.board.tiles[i];
            if (!tile.isUsed)
            {
                tile.isPainted = true;
                currentWall.board.PaintTile(tile);
            }
        }

        ui_Gameplay.GetComponent<UIGameplay>().skipWallButton.SetActive(false);
        timerForSkipButton = SayKitConfigAccess.GetSkipWallButtonAppearDelay();
    }

    /// <summary>
    /// Shuffles in place by swapping each position i with a random one from i to n-1 (Range
    /// excludes n), stopping before the last index, which has nothing left to swap with; for n of
    /// 3, i runs through 0 and 1.
    /// </summary>
    void ShuffleList(List<int> randomList)
    {
        int n = randomList.Count;
        for (int last = n - 1, i = 0; i < last; i++)
        {
            int r = UnityEngine.Random.Range(i, n);
            int tmp = randomList[i];
            randomList[i] = randomList[r];
            randomList[r] = tmp;
        }
    }

    /// <summary>
    /// Maps a height to a random width from a fixed range per height, upper bound excluded: height
    /// 4 gives 4 to 7, and height 5 gives 5 to 10. Heights outside 4 to 12 get 7. The result
    /// becomes part of the Resources folder name built in generateHouseWalls.
    /// </summary>
    private int getWallWidth(int height)
    {
        int width = 4;

        switch (height)
        {
            case 4:
                width = UnityEngine.Random.Range(4, 8);
                break;

            case 5:
                width = UnityEngine.Random.Range(5, 11);
                break;

            case 6:
                width = UnityEngine.Random.Range(6, 9);
                break;

            case 7:
                width = UnityEngine.Random.Range(5, 9);
                break;

            case 8:
                width = UnityEngine.Random.Range(6, 10);
                break;

            case 9:
                width = UnityEngine.Random.Range(5, 8);
                break;

            case 10:
                width = UnityEngine.Random.Range(7, 11);
                break;

            case 11:
                width = UnityEngine.Random.Range(6, 9);
                break;

            case 12:
                width = UnityEngine.Random.Range(7, 9);
                break;

            default:
                width = 7;
                break;
        }

        return width;
    }

    /// <summary>
    /// These events are reached through class names, so they are static; OnDisable removes the same
    /// handlers, so a disabled or destroyed controller is not called after the scene reloads.
    /// </summary>
    void OnEnable () {
        BoardController.onFailedMovement += cameraFailedMovement;
        BoardController.onSuccessMovement += cameraSuccessMovement;

        Purchaser.onPurchaseButtonsRefresh += refreshAllPurchaseButtons;
        Purchaser.onPurchaseLoadingActivate += activatePurchaseLoading;
    }

    void OnDisable () {
        BoardController.onFailedMovement -= cameraFailedMovement;
        BoardController.onSuccessMovement -= cameraSuccessMovement;

        Purchaser.onPurchaseButtonsRefresh -= refreshAllPurchaseButtons;
        Purchaser.onPurchaseLoadingActivate -= activatePurchaseLoading;

    }

    // Update is called once per frame
    void Update () {

        // When the timer runs out it restarts at the full delay, and the button appears only if a
        // rewarded ad is ready; otherwise another full delay passes first.
        if (levelStarted && !levelCompleted)
        {
            timerForSkipButton -= Time.deltaTime;
            if (timerForSkipButton <= 0)
            {
                timerForSkipButton = SayKitConfigAccess.GetSkipWallButtonAppearDelay();

                if (ui_Gameplay != null)
                {
                    bool isRewardedAvailable = SayKit.isRewardedAvailable("ad_rewarded_skip_wall");
                    if (isRewardedAvailable)
                    {
                        ui_Gameplay.GetComponent<UIGameplay>().showSkipWallButton();
                    }
                }
            }
        }

        if (house != null)
        {
            if (levelCompleted)
            {
                // During the completion show the camera keeps facing the house while the anchor
                // spins and the camera moves.
                cam.transform.LookAt(house.transform);
            }

            // All walls are scanned every frame. A wall that has just become fully painted is
            // flagged wallSuccessfullyCompleted, so wallCompleted runs once for it.
            // onLevelCompleted returns early once levelCompleted is set, so later frames do
            // nothing.
            bool completed = true;

            for (int i = 0; i < house.walls.Count; i++)
            {
                WallController wall = house.walls[i];

                if (!wall.isFullyPainted)
                {
                    completed = false;
                }

                if (wall.isFullyPainted && !wall.wallSuccessfullyCompleted)
                {
                    wall.wallSuccessfullyCompleted = true;
                    wallCompleted(wall);
                }
            }

            if (completed)
            {
                onLevelCompleted();
            }

            if (canManualyRotateHouse)
            {
                // Example: a 200-pixel drag to the right targets rotation_now + 50 degrees, and
                // Slerp with factor 8*deltaTime eases the anchor toward that angle each frame.
                float speed = swipedDistance * 0.25F;
                cameraAncer.transform.localRotation = Quaternion.Slerp(cameraAncer.transform.localRotation, Quaternion.Euler(0, rotation_now + speed, 0), 8 * Time.deltaTime);
            }
        }

        // Only the first touch is read, and touches or clicks over UI elements are ignored, so
        // pressing a button does not also start the level or rotate the house.
        if (Var.IsMobile())
        {
            if (Input.touchCount > 0)
            {
                Touch touch = Input.touches[0];

                if (touch.phase == TouchPhase.Began)
                {
                    if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                    {
                        touch_begin(new Vector3(touch.position.x, touch.position.y, 0));
                    }
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                    {
                        touch_moved(new Vector3(touch.position.x, touch.position.y, 0));
                    }
                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                    {
                        touch_end(new Vector3(touch.position.x, touch.position.y, 0));
                    }
                }
            }
        }
        else
        {
            if (EventSystem.current.IsPointerOverGameObject())
                return;

            if (Input.GetMouseButtonDown(0))
            {
                touch_begin(Input.mousePosition);
            }
            else if (Input.GetMouseButton(0))
            {
                touch_moved(Input.mousePosition);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                touch_end(Input.mousePosition);
            }
        }

        // Escape, which Android's back button also sends, acts only on the menu screen while the
        // rating layer is closed: it closes settings if open, and otherwise toggles the exit
        // dialog.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!levelStarted && !ui_AndroidRateLayer.activeSelf)
            {
                if (ui_SettingsLayer != null && ui_SettingsLayer.activeSelf)
                {
                    didSelectSettingsBack();
                }
                else if (ui_ExitLayer != null)
                {
                    if (ui_ExitLayer.activeSelf)
                    {
                        didSelectExitLayerNo();
                    }
                    else
                    {
                        openExitLayer();
                    }
                }
            }
        }

        if (Var.IsMobile())
        {
            if (Input.touchCount > 0)
            {
                Touch touch = Input.touches[0];

                if (touch.phase == TouchPhase.Began)
                {
                    if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                    {
                        touch_begin(new Vector3(touch.position.x, touch.position.y, 0));
                        return;
                    }
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                    {
                        touch_moved(new Vector3(touch.position.x, touch.position.y, 0));
                        return;
                    }
                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                    {
                        touch_end(new Vector3(touch.position.x, touch.position.y, 0));
                        return;
                    }
                }
            }
        }
        else
        {
            if (EventSystem.current.IsPointerOverGameObject())
                return;

            if (Input.GetMouseButtonDown(0))
            {
                touch_begin(Input.mousePosition);
                return;
            }
            else if (Input.GetMouseButton(0))
            {
                touch_moved(Input.mousePosition);
                return;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                touch_end(Input.mousePosition);
            }
        }
    }

    /// <summary>
    /// After completion, a touch during the endless spin kills it and hands rotation to the drag
    /// code, starting from the anchor's current angle so the view does not jump. Each touch while
    /// manual rotation is on resets the drag origin, and the first touch of the level starts it.
    /// </summary>
    private void touch_begin(Vector3 point)
    {
        if (levelCompleted)
        {
            if (DOTween.IsTweening(TWEEN_ID_HOUSE_ROTATE))
            {
                DOTween.Kill(TWEEN_ID_HOUSE_ROTATE);

                rotation_now = cameraAncer.transform.eulerAngles.y;
                canManualyRotateHouse = true;
            }
        }

        if (canManualyRotateHouse)
        {
            touchBeginPos = point;
            swipedDistance = 0;
            rotation_now = cameraAncer.transform.eulerAngles.y;
        }

        if (!levelStarted)
        {
            onLevelStarted();
        }
    }

    private void touch_moved(Vector3 point)
    {
        if (canManualyRotateHouse)
        {
            swipedDistance = point.x - touchBeginPos.x;
        }
    }

    private void touch_end(Vector3 point)
    {

    }

    /// <summary>
    /// The level field here already holds the next level, since onLevelCompleted incremented it.
    /// The interstitial counter rises only when showing succeeds, while the game-over counter rises
    /// on every press. Reloading the gameplay scene makes Start build the house for the saved
    /// level.
    /// </summary>
    public void didSelectLevelCompletedNext()
    {
        // Show interstitial
        int aInterstitial_show_min_level = SayKitConfigAccess.GetInterstitial_show_min_level();
        if (level >= aInterstitial_show_min_level)
        {
            bool success = SayKit.showInterstitial("ad_interstitial_level_completed", null);
            if (success)
                Var.interstitial_show_count++;
        }

        Var.gameover_count_before_interstial++;

        SoundSingleton.Instance.playSound("next");
        Var.ChangeScene("GameplayScene", new Color(0.05f, 0.05f, 0.05f, 1), 3.25f);

        if (Var.IsIos())
        {
            if (level > SayKitConfigAccess.GetRateUsAfterLevel())
            {
                SayKit.showRateAppPopup();
            }
        }
    }

    /// <summary>
    /// On mobile the reward runs only if the ad reports success; on other platforms the skip is
    /// granted at once, with no ad.
    /// </summary>
    public void didSelectSkipWallVideoButton()
    {
        if (Var.IsMobile())
        {
            if (SayKit.isRewardedAvailable("ad_rewarded_skip_wall"))
            {
                SayKit.showRewarded("ad_rewarded_skip_wall", (bool success) =>
                {
                    if (success)
                    {
                        afterSkipWallVideoReward();
                    }
                });
            }
        }
        else
        {
            afterSkipWallVideoReward();
        }

    }

    public void didSelectMenuSettings()
    {
        if(ui_SettingsLayer != null)
        {
            ui_SettingsLayer.SetActive(true);
            ui_SettingsLayer.GetComponent<SettingsLayerController>().animateOnEnter();
            
        }
    }

    public void didSelectSettingsBack()
    {
        if(ui_SettingsLayer != null)
        {
            ui_SettingsLayer.SetActive(false);
        }
    }

    public void didSelectSettingsRemoveAds()
    {
        GetComponent<Purchaser>().BuyRemoveAds();
    }

    public void didSelectLevelCompletedRemoveAds()
    {
        GetComponent<Purchaser>().BuyRemoveAds();
    }

    public void didSelectSettingsRestorePurchases()
    {
        GetComponent<Purchaser>().RestorePurchases();
    }

    public void didSelectExitLayerYes()
    {
        Application.Quit();
    }

    public void didSelectExitLayerNo()
    {
        if(ui_ExitLayer != null)
        {
            ui_ExitLayer.SetActive(false);
        }
    }

    public void didSelectAndroidRateClose()
    {
        if (ui_AndroidRateLayer != null)
        {
            ui_AndroidRateLayer.SetActive(false);
        }
    }

    /// <summary>
    /// Only ratings above 3 stars open the app's store listing, found by this app's identifier, and
    /// the layer then closes after half a second; lower ratings just close it.
    /// </summary>
    public void didSelectAndroidRateRate()
    {
        bool rate = false;

        if (ui_AndroidRateLayer.GetComponent<AndroidRateController>().selectedStars > 3)
        {
            rate = true;
        }

        if (rate)
        {
            Application.OpenURL("market://details?id=" + Application.identifier);

            Sequence seq = DOTween.Sequence();

            seq.AppendInterval(0.5F);
            seq.AppendCallback(() =>
            {
                if (ui_AndroidRateLayer != null)
                {
                    ui_AndroidRateLayer.SetActive(false);
                }
            });
        }
        else
        {
            if (ui_AndroidRateLayer != null)
            {
                ui_AndroidRateLayer.SetActive(false);
            }
        }
    }

    public void openExitLayer()
    {
        if(ui_ExitLayer != null)
        {
            ui_ExitLayer.SetActive(true);

            ui_ExitLayer.GetComponent<ExitLayerController>().prepare();
        }
    }

    void wallCompleted(WallController wall)
    {
        if (TapticEngine.isHapticSupported ()) {                    
            if(TapticEngine.is_HapticEnabled ()) {           
                TapticEngine.TriggerMedium ();
            }
        }

        timerForSkipButton = SayKitConfigAccess.GetSkipWallButtonAppearDelay();

        ui_Gameplay.GetComponent<UIGameplay>().hideSkipWallButton();
        wall.board.boardCompleted = true;
        wall.canPaint = false;

        wall.hidePainter ();

        // The scan counts into left_paints the walls after the finished one, up to and including
        // the next unpainted wall, which becomes nextWall. With four walls, finishing wall 0 while
        // wall 1 is unpainted gives 1; if wall 1 is already painted it gives 2, and nextWall is
        // wall 2.
        bool count = false;
        WallController nextWall = null;

        int left_paints = 0;

        bool should_count_left = false;

        for (int i = 0 ; i < house.walls.Count ; i++) 
        {
            WallController w = house.walls[i];
            if (should_count_left) {
                left_paints ++;
            }

            if (w == wall)
                should_count_left = true;

            // find next wall
            if (count && !w.isFullyPainted)
            {
                nextWall = w;
                break;
            }

            if (w == wall)
                count = true;
        }



        // With no unpainted wall after this one nothing turns; Update's all-walls check ends the
        // level. Otherwise the anchor adds -90 degrees per step at 0.65 s per step, so two steps
        // turn 180 degrees in 1.3 s. The painter is enabled only in the callback after the turn,
        // and scaleCamera gets the same step count so the zoom ends with the turn.
        if (nextWall != null)
        {
            float endRotation = -90 * left_paints;
            float timePerStep = 0.65f;
            

            SoundSingleton.Instance.playSound("Spin_1_wall");

            Sequence seq = DOTween.Sequence();
            seq.Append(cameraAncer.transform.DOLocalRotate(new Vector3(0, endRotation, 0), timePerStep * left_paints, RotateMode.LocalAxisAdd).SetEase(Ease.InOutCubic, 2.3f, 1));
            seq.AppendCallback(() =>
            {
                nextWall.canPaint = true;
                nextWall.showPainter (true);
                SoundSingleton.Instance.playSound("tool_appear");
                    
            });

            // Change camera position based on grid size
            Vector2 wallSize = new Vector2(nextWall.board.transform.localScale.x, nextWall.board.transform.localScale.z);

            scaleCamera(wallSize, left_paints, true, false);
            scaleCurrentWall(nextWall, true);
        }


        // An interstitial is requested after every wall from the minimum level on; the counter
        // rises only when the call reports success.
        int aInterstitial_show_min_level = SayKitConfigAccess.GetInterstitial_show_min_level();
        if (level >= aInterstitial_show_min_level)
        {
            bool success = SayKit.showInterstitial("ad_interstitial_wall_completed", null);
            if (success)
                Var.interstitial_show_count++;
        }

    }

    /// <summary>
    /// Only the given wall's environment keeps full height, and the others are flattened to Y scale
    /// 0. The animated case takes 0.65 s, the same per-step time as the anchor turn in
    /// wallCompleted.
    /// </summary>
    void scaleCurrentWall(WallController wall, bool animated)
    {
        currentWall = wall;

        if (animated)
        {
            wall.envirenment.transform.DOScaleY(1, 0.65f).SetEase(Ease.InOutCubic, 2.3f, 1);
        }
        else
        {
            wall.envirenment.transform.localScale = new Vector3(1, 1, 1);
        }

        for (int i = 0; i < house.walls.Count; i++)
        {
            WallController w = house.walls[i];

            if (w != wall)
            {
                if (animated)
                {
                    w.envirenment.transform.DOScaleY(0, 0.65f).SetEase(Ease.InOutCubic, 2.3f, 1);
                }
                else
                {
                    w.envirenment.transform.localScale = new Vector3(1, 0, 1);
                }
            }

        }
    }

    /// <summary>
    /// After level 1, the first successful move cancels a tutorial still waiting in its delay and
    /// fades out one already shown; on level 1 the tutorial stays until completion fades it.
    /// </summary>
    void cameraSuccessMovement(BoardController.MOVE_SIDE side)
    {
        if (level > 1)
        {
            DOTween.Kill(TWEEN_ID_TUTORIAL);
            CanvasGroup cvgp = ui_Tutorial.GetComponent<CanvasGroup>();

            Sequence seq = DOTween.Sequence();
            seq.Append(cvgp.DOFade(0, 0.2F).SetEase(Ease.InOutSine, 1f, 2.3f));
            seq.AppendCallback(() =>
            {
                ui_Tutorial.SetActive(false);
            });
        }
    }

    void cameraFailedMovement(BoardController.MOVE_SIDE side)
    {

    }

    /// <summary>
    /// zoom is the camera's local Z and starts at -41 for boards up to 4 in both directions. Beyond
    /// 4, the larger side adds distance: 5 per unit of width or 4 per unit of height, plus 3 per
    /// unit for the first wall. A 7 by 5 board gives -41 - 15 = -56, or -65 as the first wall; a 5
    /// by 8 board gives -41 - 16 = -57.
    /// </summary>
    void scaleCamera(Vector2 grid, int walls_count, bool animated, bool isFirstWall)
    {
        float zoom = -41;

        if (grid.x > biggestWallSize.x)
        {
            biggestWallSize.x = grid.x;
        }
        if (grid.y > biggestWallSize.y)
        {
            biggestWallSize.y = grid.y;
        }

        float diff = 0f;

        if (grid.x >= grid.y)
        {
            if (grid.x > 4)
            {
                diff = (grid.x - 4F);
                zoom -= (5F * diff);

                if (isFirstWall)
                {
                  zoom -= (3F * diff);
                }
            }
        }
        else
        {
            if (grid.y > 4)
            {
                diff = (grid.y - 4F);
                zoom -= (4F * diff);

                if (isFirstWall)
                {
                  zoom -= (3F * diff);
                }
            }
        }

        // Killing by id first keeps an unfinished zoom from running against the new one.
        DOTween.Kill(TWEEN_ID_CAMERA_STEP_BACK);

        if (animated)
        {
            cam.transform.DOLocalMoveZ(zoom, 0.65F * walls_count).SetEase(Ease.InOutCubic, 2.3f, 1).SetId(TWEEN_ID_CAMERA_STEP_BACK);
        }
        else
        {
            cam.transform.localPosition = new Vector3(cam.transform.localPosition.x, cam.transform.localPosition.y, zoom);
        }
    }

    void onLevelStarted()
    {
        SayKit.trackLevelStarted(level);
        SoundSingleton.Instance.playSound("zoom_in");
        levelStarted = true;

        ui_Menu.GetComponent<UIMenu>().animateOnExit();

        // Walls are played in list order from index 0, which is wall1 as added in prepareHouse.
        WallController wall_ = house.walls[0];
        wall_.canPaint = true;
        wall_.showPainter (true);

        // Change camera position based on grid size
        Vector2 wallSize = new Vector2(wall_.board.transform.localScale.x, wall_.board.transform.localScale.z);

        // This zoom is animated with isFirstWall false, so the camera moves in from the farther
        // menu distance set in prepareHouse.
        scaleCamera(wallSize, 1, true, false);

        if (ui_Tutorial != null)
        {
            // Level 1 fades the tutorial in at once.
            if (level == 1)
            {
                ui_Tutorial.SetActive(true);

                CanvasGroup cvg = ui_Tutorial.GetComponent<CanvasGroup>();
                cvg.alpha = 0;

                cvg.DOFade(1, 0.3F).SetEase(Ease.InOutSine, 1f, 2.3f);
            }
            else
            {
                // Other levels show it after a one-second delay, tagged with the tutorial id so
                // cameraSuccessMovement can cancel it.
                Sequence seq3 = DOTween.Sequence();
                seq3.AppendInterval(1);
                seq3.AppendCallback(() =>
                {
                    ui_Tutorial.SetActive(true);

                    CanvasGroup cvg = ui_Tutorial.GetComponent<CanvasGroup>();
                    cvg.alpha = 0;
                    cvg.DOFade(1, 0.3F).SetEase(Ease.InOutSine, 1f, 2.3f);
                }).SetId(TWEEN_ID_TUTORIAL);
            }
        }
    }

    void onLevelCompleted()
    {
        if (levelCompleted)
            return;

        ui_Tutorial.GetComponent<CanvasGroup>().DOFade(0, 0.2F).SetEase(Ease.InOutSine, 1f, 2.3f);
        ui_Gameplay.GetComponent<UIGameplay>().hideSkipWallButton();
        house.PaintOnLevelCompleted();
        SayKit.trackLevelCompleted(level, 0);

        SoundSingleton.Instance.playSound("Complete");

        // Clearing the saved house makes the next level build or generate a new one; the
        // previous_wall keys are kept.
        PlayerPrefs.SetString("wall_1", "");
        PlayerPrefs.SetString("wall_2", "");
        PlayerPrefs.SetString("wall_3", "");
        PlayerPrefs.SetString("wall_4", "");

        levelCompleted = true;

        // The new level is saved right away, so leaving the scene now still counts the level as
        // done.
        level++;
        Var.setLevel(level);

        float zoom = 0f;
        float diff = 0f;

        // Pull-back uses the widest board of the level: a biggestWallSize.x of 8 gives diff 4,
        // moving the camera 20 units farther in local Z while it rises to 17.25 over 3 s.
        if (biggestWallSize.x > 4f)
        {
            diff = (biggestWallSize.x - 4F);
        }

        zoom += (5F * diff);

        ui_LevelCompleted.SetActive(true);
        ui_LevelCompleted.GetComponent<UILevelCompleted>().animate();

        cam.transform.DOLocalMove(new Vector3(cam.transform.localPosition.x, 17.25F, cam.transform.localPosition.z - zoom), 3F).SetEase(Ease.InOutCubic, 2.3f, 1);
        ground.GetComponent<GroundController>().gradient.transform.DOLocalMoveY(5F, 2.6F).SetEase(Ease.InOutSine, 1F, 0.5F);

        // The anchor first turns -390 degrees over 2.6 s. At 2.5 s the second sequence starts an
        // endless turn of -360 degrees per 15 s, tagged with the id that touch_begin uses to stop
        // it.
        Sequence seq = DOTween.Sequence();

        seq.AppendInterval(0.1F);
        seq.Append(cameraAncer.transform.DOLocalRotate(new Vector3(0, -390, 0), 2.6F, RotateMode.LocalAxisAdd).SetEase(Ease.InOutSine, 1F, 0.5F));

        Sequence seq2 = DOTween.Sequence();
        seq2.AppendInterval(2.5F);
        seq2.AppendCallback(() =>
        {
            cameraAncer.transform.DOLocalRotate(new Vector3(0, -360, 0), 15F, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental).SetId(TWEEN_ID_HOUSE_ROTATE);
        });

        // Every wall's environment goes back to full height for the finale.
        for (int i = 0; i < house.walls.Count; i++)
        {
            house.walls[i].envirenment.transform.DOScaleY(1, 0.65f).SetEase(Ease.InOutCubic, 2.3f, 1);
        }
    }

    /// <summary>
    /// Opens the rating layer and plays its entry animation; Start calls it at most once per
    /// install.
    /// </summary>
    void showCustomeAndroidRate()
    {
        ui_AndroidRateLayer.SetActive (true);
        ui_AndroidRateLayer.GetComponent<AndroidRateController> ().animate ();
    }
}
