/*
 * Plays the game from its start with typed command scripts and checks, through Ordered, that the
 * expected lines come out in order: pausing and resuming, hint areas with their camera moves and
 * video offers, and the exit that opens only once the boy is free. The ToGarden, ToQuietHouse,
 * FreeTheBoy and Escape scripts come from the statically imported Game and are put in front of
 * each test's own commands.
 */
using Xunit;
using static Game;

/// <summary>
/// Pause, hints and the way out, played from the start with typed commands.
/// </summary>
public class ScreenTests
{
    [Fact]
    public void PauseFreezesTimeAndShowsThePanelContinueResumes()
    {
        using var game = new Game();
        string[] s = game.Play(ToGarden + "wait 3; click Pause; wait 1; click Pause; wait 1");
        Ordered(s, "> click Pause", "[android] com.establish.striving.Kkoma.oPause()", "scene: Garden (paused)", "buttons: Options, Exit, Walk, Pause");
        // The script ends with a paused wait, the second click Pause and a last wait. Counted from
        // the end, the paused entry must lack any stepmother line, the next shows the scene
        // unpaused, and the last has her again.
        Assert.DoesNotContain("stepmother", s[^3]);
        Assert.Contains("scene: Garden\n", s[^2]);
        Assert.Contains("stepmother", s[^1]);
    }

    [Fact]
    public void HintAreasShowTheIconOpeningMovesTheCameraToTheHintAndClosingReturnsToTheGame()
    {
        using var game = new Game();
        // Opening the hint pauses the scene and moves the camera to the hint; closing it brings
        // back the in-game view and clears the camera.
        Ordered(game.Play(ToGarden + "turn 818; walk 1; wait 0.1; click HintIcon; wait 2.5; click CloseHint; wait 2"),
            "buttons: HintIcon, Walk, Pause", "> click HintIcon", "[android] com.establish.striving.Kkoma.oVideo()", "scene: Garden (paused)",
            "views: UI/HintGui", "> wait 2.5", "camera: GateHintCamera at (0.0, 2.0, -7.0) facing 180°", "> click CloseHint", "> wait 2",
            "scene: Garden\n", "views: UI/InGame", "camera: -");
        // The random hint first asks for a video, and shows its hint view only after
        // WatchHintVideo.
        Ordered(game.Play(ToQuietHouse + "turn -818; walk 1.267; turn 818; walk 0.833; wait 0.1; click HintIcon; wait 1.5; click CloseHint; wait 2;"
            + "walk 0.833; turn 818; walk 0.767; wait 0.1; click RandomHintIcon; click WatchHintVideo; click CloseRandomHint"),
            "buttons: HintIcon, Walk, Pause", "> click HintIcon", "camera: Key1CamNorth at (0.0, 1.8, 4.5) facing 0°", "> click CloseHint",
            "> wait 2", "views: UI/InGame", "camera: -", "buttons: RandomHintIcon, Walk, Pause", "> click RandomHintIcon", "views: UI/InGame, Over/HintVideoAsk",
            "> click WatchHintVideo", "views: UI/HintGuiFR, Over/Empty", "> click CloseRandomHint", "views: UI/InGame, Over/Empty");
    }

    [Fact]
    public void ExitStaysShutUntilTheBoyIsFreeThenLeadsToTheEndComicsAndBackToTheMenu()
    {
        using var game = new Game();
        // Before the boy is free, the exit reports shut.
        Ordered(game.Play(ToGarden + "turn 1636; walk 1"), "exit: shut", "player: (0.0, 0.9, -9.6) facing 180°");
        // After he is freed and the escape is made, the exit opens, the end comics load and
        // Continue returns to the menu.
        Ordered(game.Play(ToQuietHouse + FreeTheBoy + Escape, 2), "boy: free", "[scene] Garden loaded", "exit: open",
            "[scene] ComicsEnd loaded", "text Comics: We got out. We are free!", "> click Continue", "[scene] Menu loaded");
    }
}
