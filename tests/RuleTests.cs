/*
 * Checks single game rules by building the game's controllers, managers and configs directly in
 * the test process instead of playing a session: button hiding, scene and global persistence,
 * patrol point choice, the stepmother's sight, touch and hearing, difficulty and camera prefs,
 * phrase rotation, the ad cadence and text fallback. Objects come from the Component helper here
 * and from the statically imported Build helpers, and private fields are filled by name. Player
 * prefs go to one temp file named in the static constructor, which the prefs test reads back.
 * Random choices are seeded so each run draws the same sequence.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Boo.Lang.Runtime;
using Config;
using Controllers;
using Controllers.Buttons;
using Controllers.Model;
using Managers;
using Misc;
using Unity;
using Unity.ActionObjects;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using Zenject;
using static Build;

/// <summary>
/// The rules the jobs rest on, through the game's own classes in this process; one class, so they run one at a time.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// A fresh temp path for each test process, so this run does not share a prefs file with
    /// another; the prefs test reads this file directly and expects it to be exactly {} after a
    /// reset.
    /// </summary>
    private static readonly string Prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

    /// <summary>
    /// Runs once before the first test in this class is used, so the variable already names Prefs
    /// when game code first touches player prefs, as the file contents checked later show.
    /// </summary>
    static RuleTests()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Prefs);
    }

    /// <summary>
    /// Makes a GameObject named after T, inactive when active is false, and adds a T to it; the
    /// button test reads activeSelf from these objects, while patrol points and the stepmother are
    /// built inactive.
    /// </summary>
    private static T Component<T>(bool active = true) where T : Component, new()
    {
        GameObject go = Obj(typeof(T).Name, active: active);
        return Add<T>(go);
    }

    /// <summary>
    /// A controller whose state is one flag, and the loads it was given.
    /// </summary>
    private class Box : IPersistController
    {
        /// <summary>
        /// The flag Save writes under isOpen; the persistence test sets it between resolves.
        /// </summary>
        public bool open;
        /// <summary>
        /// One entry per Load call, in call order: the stored isOpen value, or null when the
        /// dictionary has no such key, paired with the first flag. Example: resolving before any
        /// save records (null, true).
        /// </summary>
        public readonly List<(bool? open, bool first)> loads = new List<(bool?, bool)>();
        public string Name => "Box";
        public Dictionary<string, object> Save() => new Dictionary<string, object> { { "isOpen", open } };
        /// <summary>
        /// The (bool?) cast unboxes whatever is stored, so a non-bool value under isOpen would
        /// throw here instead of being recorded.
        /// </summary>
        public void Load(Dictionary<string, object> data, bool first) => loads.Add((data.TryGetValue("isOpen", out object v) ? (bool?)v : null, first));
    }

    [Fact]
    public void ButtonManagerHidesOnlyTemporaryButtonsSparesTheExceptedAndTakesOneButtonAType()
    {
        var manager = new ButtonManager();
        PauseBtn pause = Component<PauseBtn>();
        DropBtn drop = Component<DropBtn>();
        DoorBtn door = Component<DoorBtn>();
        // Added without a second argument, pause survives both hide calls below; drop and door,
        // added with false, are the ones that get hidden, so false marks a button as temporary.
        manager.Add(pause);
        manager.Add(drop, false);
        manager.Add(door, false);
        manager.HideAllTempExcept(typeof(DropBtn));
        // Expected: pause untouched, drop spared by the exception, door hidden.
        Assert.Equal(new[] { true, true, false }, new CommonBtn[] { pause, drop, door }.Select(b => b.gameObject.activeSelf));
        manager.HideAllTemp();
        // With no exception named, drop is hidden too, while pause still stays.
        Assert.Equal(new[] { true, false }, new CommonBtn[] { pause, drop }.Select(b => b.gameObject.activeSelf));
        manager.Enable(typeof(DoorBtn));
        // ActionBtn was never added: Enable must not throw for it, and Get returns null for that
        // type.
        manager.Enable(typeof(ActionBtn));
        Assert.True(door.gameObject.activeSelf);
        Assert.Null(manager.Get(typeof(ActionBtn)));
        // A second DoorBtn is refused with ArgumentException, since each button type may be
        // registered only once.
        Assert.Throws<ArgumentException>(() => manager.Add(Component<DoorBtn>()));
    }

    [Fact]
    public void PersistManagersSaveResolveWithTheSavedStateAndResetForgetIt()
    {
        var global = new GlobalPersistManager();
        var container = new DiContainer();
        // The scene manager is created from a context whose container holds the global manager
        // under this id.
        container.BindInstance<IPersistManager>(global).WithId("GlobalPersistManager");
        ScenePersistManager scene = ScenePersistManager.Create(new InjectContext { Container = container });
        // For the same container, Create gives back the instance it made the first time.
        Assert.Same(scene, ScenePersistManager.Create(new InjectContext { Container = container }));

        var box = new Box();
        scene.Resolve(box);
        box.open = true;
        scene.Save();
        var again = new Box();
        // Resolving after Save gives the new controller two loads: the saved state with first
        // false, then an empty one with first true; box itself gets no extra load from Save.
        scene.Resolve(again);
        Assert.Equal(new (bool?, bool)[] { (null, true) }, box.loads);
        Assert.Equal(new (bool?, bool)[] { (true, false), (null, true) }, again.loads);

        global.SetSceneContext("isBoyFree", true);
        // Resetting both managers drops the saved Box state and the global scene context, so fresh
        // sees only the first-time empty load and isBoyFree reads as null.
        scene.ResetContext();
        global.ResetContext();
        var fresh = new Box();
        scene.Resolve(fresh);
        Assert.Equal(new (bool?, bool)[] { (null, true) }, fresh.loads);
        Assert.Null(global.GetSceneContext("isBoyFree"));
        // The global manager does not resolve controllers itself; asking it to throws
        // NotSupportedException.
        Assert.Throws<NotSupportedException>(() => global.Resolve(fresh));
    }

    [Fact]
    public void PatrolPointsAreNeverGivenTwiceInARowAndTheNearestIsSoughtOnTheFloorAsked()
    {
        var manager = new PatrolPointsManager();
        // Builds an inactive point with a name, position and floor, and registers it with the
        // manager.
        MotherPatrolPointController Point(string name, Vector3 at, Location floor)
        {
            var point = Component<MotherPatrolPointController>(false);
            point.name = name;
            point.transform.position = at;
            point.Location = floor;
            manager.AddPoint(point);
            return point;
        }
        Point("P1", new Vector3(0, 0, 0), Location.FirstFloor);
        // With a single point registered, asking for a random one throws Boo's RuntimeException.
        Assert.Throws<RuntimeException>(() => manager.GetRandomPatrolPoint());
        MotherPatrolPointController p2 = Point("P2", new Vector3(5, 0, 0), Location.FirstFloor);
        MotherPatrolPointController up = Point("Up", new Vector3(9, 3, 0), Location.SecondFloor);
        // A point named LastPlayerSawPoint is registered but kept out of the patrol set: the count
        // stays 3, and it never shows up among the random draws.
        Point("LastPlayerSawPoint", new Vector3(9, 0, 0), Location.FirstFloor);
        Assert.Equal(3, manager.GetAllPatrolPoints().Count);

        // Seeded so the 60 draws below are the same on each run.
        UnityEngine.Random.InitState(7);
        var given = Enumerable.Range(0, 60).Select(i => manager.GetRandomPatrolPoint().name).ToList();
        // Skip(1).Zip pairs each draw with the one before it; no pair may match, and all three
        // patrol points must appear.
        Assert.All(given.Skip(1).Zip(given), pair => Assert.NotEqual(pair.First, pair.Second));
        Assert.Equal(3, given.Distinct().Count());
        // With the second floor excepted, Up is never returned in 30 draws.
        Assert.DoesNotContain(Enumerable.Range(0, 30).Select(i => manager.GetRandomPatrolPointExcept(Location.SecondFloor)), p => p == up);

        // From (9, 0, 0) on the first floor, P1 is 9 away and P2 is 4 away; LastPlayerSawPoint is
        // 0 away but is not a patrol point, so P2 wins. Up is the only second-floor point, so it
        // is returned from the origin.
        Assert.Same(p2, manager.GetNearestPatrollPoint(Location.FirstFloor, new Vector3(9, 0, 0)));
        Assert.Same(up, manager.GetNearestPatrollPoint(Location.SecondFloor, Vector3.zero));
    }

    [Fact]
    public void SheSeesOnlyWhatIsInHerConeUnhiddenAndInViewFeelsWhoIsCloseAndHearsLessFromAnotherFloor()
    {
        var mother = Component<StepmotherController>(false);
        // She stands at the origin facing the default +z. At (2, 0.9, 5) the player is about 22°
        // off that axis, inside the 120° cone. At z -5 he is behind her and too far to feel. At z
        // -1.2 he is behind her but within DistanceToKill 1.5, which counts only while canFeel is
        // on.
        mother.Model = new Stepmother(new StepmotherConfig { VisionAngle = 120, DistanceToKill = 1.5f });
        Transform eye = Obj("Eye", null, new Vector3(0, 1.6f, 0)).transform;
        var voice = Audio(Obj("Voice"));
        var steps = Component<StepsImitation>();
        // Her steps play through a PlaySound with its own AudioSource, whose volume is checked
        // once the player changes floor.
        steps.playSound = Add<PlaySound>(steps.gameObject, ("source", Audio(steps.gameObject)));
        // Her eye, voice and steps are handed in through her private fields.
        Set(mother, "_viewPoint", eye);
        Set(mother, "_speach", Add<StMotherSpeach>(voice.gameObject, ("auSrc", voice)));
        Set(mother, "_steps", steps);

        GameObject body = Obj("Player", null, new Vector3(0, 0.9f, 5), tag: "Player");
        Add<CharacterController>(body, ("radius", 0.4f), ("height", 1.8f));
        // The player's eye sits 0.7 above the body centre, under a CharacterController of radius
        // 0.4 and height 1.8.
        var player = Add<PlayerController>(body, ("_viewPoint", Obj("PlayerEye", body.transform, new Vector3(0, 0.7f, 0)).transform));
        player.Model = new Player();
        var detect = new DetectPlayerManager(mother, player);
        // Moves the player, runs one detection pass and reads whether she detects him now.
        bool Sees(Vector3 at)
        {
            body.transform.position = at;
            detect.Check();
            return mother.Model.IsPlayerDetectingNow;
        }

        Assert.True(Sees(new Vector3(2, 0.9f, 5)));
        Assert.False(Sees(new Vector3(0, 0.9f, -5)));
        Assert.True(Sees(new Vector3(0, 0.9f, -1.2f)));
        mother.canFeel = false;
        Assert.False(Sees(new Vector3(0, 0.9f, -1.2f)));
        // When he is hidden, he is not seen even straight ahead inside the cone.
        player.Model.IsHidden = true;
        Assert.False(Sees(new Vector3(0, 0.9f, 5)));
        player.Model.IsHidden = false;
        // A 4 by 3 wall at z 3, between her eye and the player at z 5, blocks the view.
        GameObject wall = Block("Wall", new Vector3(0, 1.5f, 3), new Vector3(4, 3, 0.2f));
        Assert.False(Sees(new Vector3(0, 0.9f, 5)));
        // On her own floor, her voice stays at full volume.
        Assert.Equal(1f, voice.volume);

        // With the player raised to y 3.5, on another floor, her voice drops to 0.07 and her steps
        // to 0.5.
        wall.transform.position = new Vector3(0, 2.6f, 2.5f);
        Sees(new Vector3(0, 3.5f, 5));
        Assert.Equal((0.07f, 0.5f), (voice.volume, steps.playSound.source.volume));
        // Steps are set back to 1, so the next check shows that with the player below, at y -1.5,
        // only her voice is lowered to 0.07 and her steps stay as they were.
        steps.playSound.source.volume = 1f;
        wall.transform.position = new Vector3(0, 0.6f, 2.5f);
        Sees(new Vector3(0, -1.5f, 5));
        Assert.Equal((0.07f, 1f), (voice.volume, steps.playSound.source.volume));
        UnityEngine.Object.Destroy(wall);
    }

    [Fact]
    public void DifficultyAndSensitivityAreKeptInPlayerPrefs()
    {
        // Level 2 gives mother speed 1.5 and entrance delay 1.5; level 0 gives 0.75 and 4.5.
        Difficulty.levelNum = 2;
        Assert.Equal((1.5f, 1.5f), (Difficulty.Get().motherSpd, Difficulty.Get().enteranceDelay));
        Difficulty.levelNum = 0;
        Assert.Equal((0.75f, 4.5f), (Difficulty.Get().motherSpd, Difficulty.Get().enteranceDelay));
        // Setting the level is written straight into the prefs file under diffLvlNum.
        Assert.Contains("\"diffLvlNum\":\"i:0\"", File.ReadAllText(Prefs));

        var config = ScriptableObject.CreateInstance<PlayerConfig>();
        // After a reset, the default camera rotation speed is 5.5.
        config.ResetPrefs();
        Assert.Equal(5.5f, config.CameraRotationSpeed);
        config.CameraRotationSpeed = 8f;
        // A new config instance reads 8, so the setter stores the value in prefs rather than on
        // the instance.
        Assert.Equal(8f, ScriptableObject.CreateInstance<PlayerConfig>().CameraRotationSpeed);
        config.ResetPrefs();
        Assert.Equal(5.5f, config.CameraRotationSpeed);
        // The reset clears every key, including the earlier diffLvlNum, leaving an empty JSON
        // object.
        Assert.Equal("{}", File.ReadAllText(Prefs));
    }

    [Fact]
    public void SpeechNeverRepeatsAPhraseOrAVariantStraightAway()
    {
        AudioSource voice = Audio(Obj("Voice"));
        // Patrol has three phrases of one variant each; visibility has one phrase with two
        // variants.
        var speach = Add<StMotherSpeach>(voice.gameObject, ("auSrc", voice), ("eventSpeachList", new List<StMotherSpeach.EventSpeach>
        {
            new StMotherSpeach.EventSpeach
            {
                name = "patrol",
                phrasesList = new[] { "Stepmother/Patrol1", "Stepmother/Patrol2", "Stepmother/Killing1" }
                    .Select(t => new StMotherSpeach.Phrase { variants = new List<string> { t } }).ToList()
            },
            new StMotherSpeach.EventSpeach
            {
                name = "visibility",
                phrasesList = new List<StMotherSpeach.Phrase> { new StMotherSpeach.Phrase { variants = new List<string> { "Stepmother/Visibility1", "Stepmother/Visibility2" } } }
            }
        }));
        // Seeded so the 30 picks for each event are the same on each run.
        UnityEngine.Random.InitState(3);
        // Calls Speach 30 times and records the clip the voice holds after each call.
        List<string> Say(string name) => Enumerable.Range(0, 30).Select(i => { speach.Speach(name); return voice.clip.name; }).ToList();
        List<string> patrol = Say("patrol");
        Assert.All(patrol.Skip(1).Zip(patrol), pair => Assert.NotEqual(pair.First, pair.Second));
        // Each block of three consecutive patrol picks holds all three phrases, so every phrase
        // plays once before any phrase plays again.
        Assert.All(Enumerable.Range(0, 10), round => Assert.Equal(3, patrol.Skip(round * 3).Take(3).Distinct().Count()));
        List<string> seen = Say("visibility");
        // With only one phrase, the rule moves to its variants: the two must alternate.
        Assert.All(seen.Skip(1).Zip(seen), pair => Assert.NotEqual(pair.First, pair.Second));
    }

    [Fact]
    public void VideoIsAskedAndInterstitialsShownEveryThirdDeathUntilRemoveAdsIsOwned()
    {
        // Built inactive and switched on only once all three components are on it.
        GameObject go = Obj("Services", active: false);
        Add<PersistGameObject>(go, ("_key", "RuleTests"));
        var purchaser = Add<Purchaser>(go);
        var monetize = Add<MonetizeLogic>(go);
        go.SetActive(true);
        var printed = new List<string>();
        // Printed lines are captured; an interstitial shows up as a line containing oInterstitial.
        Engine.Output = printed.Add;
        purchaser.RestorePurchases();
        // Before any purchase, both respawn and hints need a video.
        Assert.True(monetize.IsNeedVideoForRespawn() && monetize.IsNeedVideoForHints());
        for (int death = 1; death <= 3; death++)
        {
            monetize.ConfirmAboutPlayerDeath();
            monetize.ShowInterstitialByDeathNumber();
            // Only the third death prints an interstitial: the count is 0 after deaths 1 and 2,
            // and 1 after death 3.
            Assert.Equal(death == 3 ? 1 : 0, printed.Count(l => l.Contains("oInterstitial")));
        }

        // Once removeAds is owned and purchases are restored, neither videos nor the interstitial
        // on exit to the menu are shown, and the earlier interstitial stays the only one.
        Store.RecordOwnedForTest("removeAds");
        purchaser.RestorePurchases();
        monetize.ConfirmAboutGameplay();
        monetize.ShowInterstitialAfterExitToMainMenu(null);
        Assert.False(monetize.IsNeedVideoForRespawn() || monetize.IsNeedVideoForHints());
        Assert.Single(printed, l => l.Contains("oInterstitial"));
        // Output goes back to the console for the tests that follow.
        Engine.Output = Console.WriteLine;
    }

    [Fact]
    public void TextsFallBackToEnglishForALanguageWithoutItsOwnFileAndAnUnknownKeyShowsNoSubtitle()
    {
        using var game = new Game();
        // German has no text file of its own, so the comics text comes out in English.
        Assert.Contains("text Comics: My little brother is locked in a cage.", game.Play("click Play; wait 1", 1, "de_DE.UTF-8")[2]);
        GameObject subtitles = Obj("Subtitles");
        Add<UnityEngine.UI.Text>(subtitles).text = "Got you!";
        Add<SubtitlesController>(subtitles);
        // An unknown key empties the subtitle: the preset Got you! is replaced by an empty string.
        SubtitlesManager.ShowRandom("Stepmother/Unknown");
        Assert.Equal("", SubtitlesManager.Controller.Text);
    }
}
