/*
 * Runs the main menu through a fresh host per test and checks what it prints, plus the PlayerPrefs
 * file the game writes. Two tests call Play twice on one Game, so the second run starts from the
 * prefs the first run saved. Each answer index follows the commands as split on ';', so an answer
 * is found by counting commands from 1.
 */
using System.IO;
using System.Linq;
using Xunit;

public class MenuTests
{
    [Fact]
    public void ChosenDifficultyIsSavedAndTheGameStartsThroughComicsAndPreloaderInGarden()
    {
        using var game = new Game();
        // The answers go click Hard s[1], click Play s[2], wait 1 s[3], click Next s[4] and wait 2
        // s[5], so the comics load in the first wait and both the preloader and the garden in the
        // second.
        string[] s = game.Play("click Hard; " + Game.ToGarden);
        Assert.Contains("music: menu_theme", s[0]);
        Assert.Contains("Hard [x]", s[1]);
        Assert.Contains("[scene] ComicsStart loaded", s[3]);
        Assert.Contains("load screen: shown", s[4]);
        Assert.Contains("[scene] Preloader loaded\n[scene] Garden loaded", s[5]);
        Assert.Contains("views: UI/InGame, Over/Empty", s[5]);
        Assert.Contains("\"diffLvlNum\":\"i:2\"", File.ReadAllText(game.Prefs));
    }

    [Fact]
    public void SavedLevelIsCheckedOnTheNextStartAndSetsHerSpeedAndTheEntranceDelay()
    {
        using var game = new Game();
        game.Play("click Options; click SlowStepmother; click Back; click Hard; click Play");
        // This run reads the prefs the first run saved, so Hard is already checked in its start
        // output; seed 3 applies to this run only.
        string[] s = game.Play(Game.ToHouse + "wait 2.1; wait 1.5", 3);
        Assert.Contains("toggles: Easy [ ], Normal [ ], Hard [x]", s[0]);
        Game.Ordered(s, "[scene] Garden loaded", "speed 0.75", "[scene] House loaded", "> wait 2.1", "door BackDoor: open", "> wait 1.5", "door BackDoor: closed");
    }

    [Fact]
    public void SensitivityFootstepsAndSlowStepmotherAreKeptAcrossANewRun()
    {
        using var game = new Game();
        game.Play("click Options; slide Sensitivity 8; click Footsteps; click SlowStepmother");
        string[] s = game.Play("click Options; click Back; " + Game.ToGarden + "walk 1");
        Game.Ordered(s, "toggles: Footsteps [ ], SlowStepmother [x]", "sliders: Sensitivity 8", "[scene] Garden loaded", "speed 0.5");
        // The closing walk 1 expands to drag, wait and release, so s[^2] is the answer to the
        // one-second wait, where steps would be printed.
        Assert.DoesNotContain("PlayerSteps", s[^2]);
    }

    [Fact]
    public void RestoreUnlockAndExitCallTheStoreAndTheBridgeAndComingBackFromPlayShowsAnInterstitial()
    {
        using var game = new Game();
        string[] s = game.Play("click RestorePurchases; click Unlock; click Exit; " + Game.ToGarden + "click Pause; click Exit; click Yes; wait 0.1");
        // s[0] to s[3] hold only the start and the three menu clicks, before any play.
        Assert.DoesNotContain("oInterstitial", string.Join("", s.Take(4)));
        Game.Ordered(s, "> click Unlock", "[android] com.establish.striving.Renmevan.oGetItem(removeAds)",
            "> click Exit", "[android] com.establish.striving.Renmevan.oQuitDialog()", "> click Yes", "[scene] Menu loaded",
            "[android] com.establish.striving.Kkoma.oInterstitial()", "views: UI/MainMenu");
    }
}
