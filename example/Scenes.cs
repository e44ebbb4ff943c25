// The game's four scenes, built in code as Unity would load them from their files: every script placed
// and every public field that it reads wired, as the scene editor would.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnitySampleAssets.Vehicles.Car;

public static class Scenes
{
    public static void Register()
    {
        // The order of these calls fixes the build indexes: SplashScene 0, MainMenuScene 1,
        // LevelSelectionScene 2 and GamePlayScene1 3, which Application.LoadLevel by number and
        // Program.Start's scene 0 rely on.
        SceneManager.AddScene("SplashScene", Splash);
        SceneManager.AddScene("MainMenuScene", MainMenu);
        SceneManager.AddScene("LevelSelectionScene", LevelSelection);
        SceneManager.AddScene("GamePlayScene1", GamePlay);
    }

    private static void Splash()
    {
        Make("SplashScreen").AddComponent<UISplashScreen>();
    }

    private static void MainMenu()
    {
        // ExitCanvas is made inactive and has no parent, so Find and FindObjectsOfType skip it
        // until a script activates it.
        Make("MainMenu").AddComponent<MainMenuController>().exitCanvas = Make<Canvas>("ExitCanvas", null, false);
    }

    private static void LevelSelection()
    {
        LevelSelectionController selection = Make("LevelSelection").AddComponent<LevelSelectionController>();
        // Five matches the five LevelNButton children made below under GameLevels.
        selection.totalGameLevels = 5;
        selection.gameLevels = Make("GameLevels");
        // Level 1 is never locked, so its lock is hidden from the start.
        for (int level = 1; level <= selection.totalGameLevels; level++)
            Make("Lock", Make("Level" + level + "Button", selection.gameLevels), level > 1);
    }

    private static void GamePlay()
    {
        GameObject hud = Make("HUD");
        hud.AddComponent<Canvas>();
        Text score = Make<Text>("ScoreText", hud);
        score.gameObject.AddComponent<Animation>();

        GameplayUIController ui = Make("GameplayUI").AddComponent<GameplayUIController>();
        ui.pauseCanvas = Make<Canvas>("PauseCanvas", null, false);
        // The objectives panel starts active, with its ObjectivesPanel script on the same object,
        // so that script gets Awake and Start as soon as the scene loads.
        ui.ObjectivePanel = Make<Canvas>("ObjectivesPanel");
        ui.ObjectivePanel.gameObject.AddComponent<ObjectivesPanel>();

        GameplayController game = Make("GameController").AddComponent<GameplayController>();
        // The result canvases all start inactive and stay hidden until one is turned on.
        game.completedCanvas = Make<Canvas>("CompletedCanvas", null, false);
        game.GameCompletedCanvas = Make<Canvas>("GameCompletedCanvas", null, false);
        game.failedCanvas = Make<Canvas>("FailedCanvas", null, false);
        game.timeUp = Make<Canvas>("TimeUpCanvas", null, false);
        game.crashedCanvas = Make<Canvas>("CrashedCanvas", null, false);
        game.enteringPoint = Make<AudioSource>("EnteringPointSound");
        game.time_decrease = Make<AudioSource>("TimeDecreaseSound");
        game.level_won = Make<AudioSource>("LevelWonSound");
        game.level_failed = Make<AudioSource>("LevelFailedSound");
        game.game_completed = Make<AudioSource>("GameCompletedSound");
        game.ScoreText = score;
        game.timeSlider = Make<Slider>("TimeSlider", hud);
        // maxValue is set before value because the slider clamps value to [minValue, maxValue]; in
        // the other order, 100 would be clamped to the default maximum of 1.
        game.timeSlider.maxValue = 100;
        game.timeSlider.value = 100;
        game.timeText = Make<Text>("TimeText", hud);
        game.LevelText = Make<Text>("LevelText", hud);
        game.directionalArrow = Make("DirectionalArrow");
        game.player = Make("Car");
        // The civilians inside the car are its children, so they are active only while the car is.
        game.inside_civilian1 = Make("InsideCivilian1", game.player);
        game.inside_civilian2 = Make("InsideCivilian2", game.player);

        // Child N of levels is level N's root; child 0 is the city that all levels share.
        game.levels = Make("Levels");
        GameObject city = Make("City", game.levels);
        game.playerStartPos = new Transform[5];
        // Levels 6 to 10 get empty arrays rather than null; each public field is looked up by a
        // name built from the level number.
        for (int level = 6; level <= 10; level++)
            typeof(GameplayController).GetField("outsideLevel_" + level + "_Civilians").SetValue(game, new GameObject[0]);
        for (int level = 1; level <= 5; level++)
        {
            // Each level root starts inactive, and through activeInHierarchy its civilians,
            // objectives and points are hidden with it until the root is turned on.
            GameObject root = Make("Level" + level, game.levels, false);
            GameObject civilians = Make("Level" + level + "Civilians", root);
            typeof(GameplayController).GetField("outsideLevel_" + level + "_Civilians")
                .SetValue(game, new[] { Make("Civilian", civilians), Make("Civilian", civilians) });
            Objectives objectives = Make("Level" + level + "Objectives", root).AddComponent<Objectives>();
            // The pick point lies at (0, 0, 100) and the drop point at (100, 0, 0), each tagged
            // and given a box collider so that enter, exit and hit commands can name them.
            objectives.pickPointArray = new[] { Solid("PickPoint", root, "PickPoint", new Vector3(0, 0, 100)) };
            objectives.dropPointArray = new[] { Solid("DropPoint", root, "DropPoint", new Vector3(100, 0, 0)) };
            // The arrow targets follow objectiveSeq: the pick point first, then the drop point.
            objectives.arrowDirection = new[] { objectives.pickPointArray[0], objectives.dropPointArray[0] };
            objectives.objectiveSeq = new[] { "Pick", "Drop" };
            game.playerStartPos[level - 1] = Make("StartPos" + level, city).transform;
            // Level N starts at x = N * 10, so level 3 starts at (30, 0, 0); the start points hang
            // under City, so they stay active whichever level root is shown.
            game.playerStartPos[level - 1].position = new Vector3(level * 10, 0, 0);
        }

        LevelStatus status = game.player.AddComponent<LevelStatus>();
        status.levels = game.levels;
        status.crashedSound = Make<AudioSource>("CrashSound");
        AccidentController accidents = game.player.AddComponent<AccidentController>();
        accidents.ScoreText = score;
        // The three notices start inactive, with their texts already set.
        accidents.accident = Make<Text>("AccidentText", hud, false);
        accidents.accident.text = "Accident -50";
        accidents.signalAvoided = Make<Text>("SignalAvoidedText", hud, false);
        accidents.signalAvoided.text = "Signal avoided -50";
        accidents.rulesFollowed = Make<Text>("RulesFollowedText", hud, false);
        accidents.rulesFollowed.text = "Rules followed +25";
        accidents.accidentSound = Make<AudioSource>("AccidentSound");
        accidents.rulesFollowedAudio = Make<AudioSource>("RulesFollowedSound");
        accidents.signalAvoidedAudio = Make<AudioSource>("SignalAvoidedSound");
        game.player.AddComponent<CarController>();
        // CarUserControl is given the GameplayUI object, not its controller component.
        game.player.AddComponent<CarUserControl>().gamePlay_UIController = ui.gameObject;

        RectanglesController rectangles = Make("Rectangles").AddComponent<RectanglesController>();
        rectangles.rectangles = new GameObject[6];
        for (int i = 0; i < 6; i++)
            rectangles.rectangles[i] = Make("Rectangle" + (i + 1), rectangles.gameObject);

        // What the car meets on the streets.
        Solid("StopFront", city, "StopFrontCollider");
        Solid("StopRear", city, "StopRearCollider");
        Solid("AICar", city);
        GameObject lights = Make("SignalLights", Make("Signal", city));
        Solid("signalAvoided", lights, "signalAvoided");
        // Two objects share the name signalAvoided; a Find by that name returns the first one
        // made.
        Solid("signalAvoided", lights, "signalAvoided");
        Solid("RulesFollowed", city);
        Solid("Plan", city, "plan");
        Solid("BusStop", city, "busStop");
    }

    /// <summary>
    /// The GameObject constructor puts the object into the loaded scene's list, so Find and
    /// FindObjectsOfType search objects in the order this method makes them.
    /// </summary>
    private static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject made = new GameObject(name);
        if (parent != null)
            made.transform.parent = parent.transform;
        made.SetActive(active);
        return made;
    }

    private static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// The position defaults to the origin; every solid gets a BoxCollider so the host can pass it
    /// as the other party of a contact.
    /// </summary>
    private static GameObject Solid(string name, GameObject parent, string tag = "Untagged", Vector3 position = default)
    {
        GameObject made = Make(name, parent);
        made.tag = tag;
        made.transform.position = position;
        made.AddComponent<BoxCollider>();
        return made;
    }
}
