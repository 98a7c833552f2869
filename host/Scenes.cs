/*
 * Builds the project context and registers the scene builders in build order. Menu registers
 * first, so it is the index 0 scene that Program loads. Each builder clears the report probes and
 * then creates its scene's objects and components. The tuples pair a member name with the value it
 * gets, and callbacks are wired the way the game's UI calls them.
 */
using System.Collections.Generic;
using Config;
using Controllers;
using DefaultNamespace;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using ZenjectInstallers;
using static Build;

/// <summary>
/// The build list and the scenes outside the game: menu, comics and preloader. Each is built as its scene file
/// holds it.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Registration order is build order: Menu 0, ComicsStart 1, Preloader 2, Garden 3, House 4,
    /// ComicsEnd 5.
    /// </summary>
    public static void Register()
    {
        // The project context is built before any scene is added or loaded.
        CreateProjectContext();
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("ComicsStart", ComicsStart);
        Engine.AddScene("Preloader", Preloader);
        Engine.AddScene("Garden", GameScenes.Garden);
        Engine.AddScene("House", GameScenes.House);
        Engine.AddScene("ComicsEnd", ComicsEnd);
    }

    /// <summary>
    /// The project context with its installers and the three config assets.
    /// </summary>
    private static void CreateProjectContext()
    {
        // The object starts inactive so every installer and config is attached before it
        // activates, and Unity's awake calls happen only then.
        GameObject go = Obj("ProjectContext", active: false);
        var context = Add<ProjectContext>(go);
        context.Installers.Add(Add<ProjectInstaller>(go));

        // The walk speed is 3 and the crouch speed 1.5, so crouching moves at half speed.
        var player = ScriptableObject.CreateInstance<PlayerConfig>();
        player.PickUpDistance = 2f;
        player.PlayerWalkSpeed = 3f;
        player.PlayerCrouchSpeed = 1.5f;
        player.CrouchingPlayerHeightMultiplier = 2f;
        player.CameraReturnSpeed = 0.05f;
        player.Gravity = -9.81f;
        player.GroundDistance = 0.3f;
        player.StairsSlowMoveMultiplier = 2f;
        // cameraViev is read out as an object, its limits are set by name, and it is written back.
        // This way the change reaches the config even when the member holds a value type.
        object view = player.cameraViev;
        Set(view, "_verticalMaxUp", 60f);
        Set(view, "_verticalMaxDown", 60f);
        player.cameraViev = (PlayerConfig.CameraViev)view;

        var stepmother = ScriptableObject.CreateInstance<StepmotherConfig>();
        stepmother.VisionAngle = 120f;
        stepmother.PatrolPointWaitTime = 2f;
        stepmother.RotatingSpeed = 360f;
        stepmother.DistanceToKill = 1.5f;

        var installer = ScriptableObject.CreateInstance<ScriptableInstaller>();
        Set(installer, "_playerConfig", player);
        Set(installer, "_stepmotherConfig", stepmother);
        // The difficulty config has no fields, so an empty instance is all the installer gets.
        Set(installer, "_difficultyConfig", ScriptableObject.CreateInstance<DifficultyConfig>());
        context.ScriptableObjectInstallers.Add(installer);
        go.SetActive(true);
    }

    /// <summary>
    /// The objects kept alive from the menu on: music, ads logic and purchases.
    /// </summary>
    private static void Services()
    {
        GameObject music = Obj("Music");
        Add<PersistGameObject>(music);
        // The AudioSource is created on the music object itself, and the three clips are loaded by
        // name.
        Add<Music>(music, ("source", Audio(music)), ("menu", Clip("menu_theme")), ("game", Clip("game_theme")), ("gameover", Clip("gameover_theme")));
        GameObject ads = Obj("Monetize");
        Add<PersistGameObject>(ads);
        Add<MonetizeLogic>(ads);
        GameObject store = Obj("Purchaser");
        Add<PersistGameObject>(store);
        Add<Purchaser>(store);
    }

    /// <summary>
    /// A canvas with the view groups; its ForceAwakeCaller registers every view before it is first shown.
    /// </summary>
    public static (Transform ui, Transform over, ViewController views) Canvas(params string[] startViews)
    {
        GameObject canvas = Obj("Canvas");
        // The ViewController sits on its own top-level object, and its start views are paths such
        // as "UI/MainMenu".
        var views = Add<ViewController>(Obj("ViewController"), ("_startViews", new List<string>(startViews)));
        // callFor starts empty; View adds each view to it.
        Add<ForceAwakeCaller>(canvas, ("callFor", new List<GameObject>()), ("callForThis", false));
        // UI and Over are the two view groups under the canvas.
        return (Obj("UI", canvas.transform).transform, Obj("Over", canvas.transform).transform, views);
    }

    /// <summary>
    /// A view of a group: hidden until ViewController shows it.
    /// </summary>
    public static GameObject View(string name, Transform group)
    {
        GameObject view = Obj(name, group, active: false);
        // group.root has to be the canvas from Canvas, so a view can only be made under one of its
        // groups.
        group.root.GetComponent<ForceAwakeCaller>().callFor.Add(view);
        return view;
    }

    public static void Menu()
    {
        Report.Clear();
        GameObject context = Obj("SceneContext");
        // The menu's scene context gets its own installer, on top of the project context.
        Add<SceneContext>(context).Installers.Add(Add<MenuSceneInstaller>(context));
        // The music, ads and purchase objects are created in the menu scene.
        Services();
        var (ui, _, views) = Canvas("UI/MainMenu");

        GameObject main = View("MainMenu", ui);
        var menu = Add<MainMenuUi>(main);
        var levels = Add<ToggleGroup>(main);
        // The three difficulty toggles share one ToggleGroup, so at most one is on.
        Add<DifficultUi>(main).toggles = new List<Toggle> { Toggle("Easy", main.transform, levels), Toggle("Normal", main.transform, levels), Toggle("Hard", main.transform, levels) };
        Button("Play", main.transform, menu.OnClickPlay);
        Button("Options", main.transform, () => views.Show("UI/Options"));
        Button("Unlock", main.transform, menu.OnClickUnlock);
        Button("RestorePurchases", main.transform, menu.OnClickRestorePurchase);
        Button("Exit", main.transform, menu.OnClickAndroidExit);
        // Back on the options view calls DifficultUi.OnClickBackPlane.
        Options(View("Options", ui), false, main.GetComponent<DifficultUi>().OnClickBackPlane);
    }

    /// <summary>
    /// The options view: sensitivity, footsteps and the slow stepmother.
    /// </summary>
    public static void Options(GameObject view, bool inGame, UnityEngine.Events.UnityAction back)
    {
        // Sensitivity runs from 1 to 10.
        var slider = Add<Slider>(Obj("Sensitivity", view.transform), ("minValue", 1f), ("maxValue", 10f));
        var options = Add<OptionsUi>(view, ("slider", slider), ("inGame", inGame));
        // The listener means "slide Sensitivity N" reaches OptionsUi.SensChanged.
        slider.onValueChanged.AddListener(options.SensChanged);
        Add<PlayerStepsToggle>(Toggle("Footsteps", view.transform).gameObject);
        Toggle slow = Toggle("SlowStepmother", view.transform);
        // SlowStepmotherToggle.Checked hears every change of this toggle.
        slow.onValueChanged.AddListener(Add<SlowStepmotherToggle>(slow.gameObject).Checked);
        Button("Back", view.transform, back);
    }

    public static void ComicsStart()
    {
        Report.Clear();
        GameObject ui = Obj("Canvas");
        Add<ComicsSubtitlesController>(Text("Comics", ui.transform).gameObject, ("_comicsKey", "comics_start"));
        GameObject load = Obj("LoadScreen", ui.transform);
        Add<Image>(load);
        var comics = Add<ComicsStartController>(ui, ("loadScrn", Add<LoadScreenController>(load)));
        Button("Next", ui.transform, comics.LoadNextScene);
        // The probe prints "load screen: shown" only while the load screen is active; otherwise
        // the line is omitted.
        Report.Probe("load screen", () => load.activeInHierarchy ? "shown" : null);
    }

    public static void Preloader()
    {
        Report.Clear();
        GameObject ui = Obj("Canvas");
        // The progress bar starts with a fill of 0.
        Add<Preloader>(ui, ("txt", Text("Progress", ui.transform)), ("bar", Add<Image>(Obj("Bar", ui.transform), ("fillAmount", 0f))));
    }

    public static void ComicsEnd()
    {
        Report.Clear();
        GameObject ui = Obj("Canvas");
        Add<ComicsSubtitlesController>(Text("Comics", ui.transform).gameObject, ("_comicsKey", "comics_end"));
        Button("Continue", ui.transform, Add<ComicsEndController>(ui).LoadStartScene);
        var jump = Add<ShowComixEnd>(ui);
        // Menu jumps straight to the Menu scene, while Continue goes through ComicsEndController.
        Button("Menu", ui.transform, () => jump.JumpToScene("Menu"));
    }
}
