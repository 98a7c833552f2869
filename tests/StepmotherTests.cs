/*
 * Drives the stepmother through whole play sessions built from typed command scripts and checks
 * the printed lines: patrolling, chasing and searching, reacting to noise, speaking with subtitles
 * in two languages, killing in the open or in a hiding place, and respawn and restart. Routes are
 * composed from the statically imported Game scripts and the two constants here, and Ordered
 * checks that expected fragments come out in the given order.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Game;

/// <summary>
/// The stepmother, played from the start with typed commands.
/// </summary>
public class StepmotherTests
{
    /// <summary>
    /// Extends the garden start to a gap; later tests crouch or walk on from here.
    /// </summary>
    private const string ToGap = ToGarden + "walk 0.66; turn -818; walk 2.83; turn 818;";
    /// <summary>
    /// A route appended after ToHouse, leading toward the wardrobe in the house.
    /// </summary>
    private const string ToWardrobe = "turn -818; walk 1.267; turn 818; walk 2;";

    [Fact]
    public void PatrolsBetweenPointsNeverTheSameTwiceInARow()
    {
        using var game = new Game();
        // Sixty one-second waits, joined into one text so the regex can scan the whole run.
        string output = string.Join("\n", game.Play(ToGarden + string.Concat(Enumerable.Repeat("wait 1;", 60))));
        string[] walks = Regex.Matches(output, "walking to (PatrolPoint\\d)").Select(m => m.Groups[1].Value).ToArray();
        // The same target is printed on many waits, so runs of equal names are folded into legs:
        // P1, P1, P2, P1 gives P1, P2, P1.
        string[] legs = walks.Where((p, i) => i == 0 || walks[i - 1] != p).ToArray();
        // Needs at least four legs over at least three points, with the legs shown in the failure
        // message.
        Assert.True(legs.Length >= 4, string.Join(", ", legs));
        Assert.True(legs.Distinct().Count() >= 3, string.Join(", ", legs));
        Assert.Contains("StepmotherSteps: grass", output);
        Assert.Contains("StepmotherVoice: patrol", output);
    }

    [Fact]
    public void SeenInHerConeSheChasesLostSheSearchesTheNearestPointThenPatrolsAgain()
    {
        using var game = new Game();
        string[] s = game.Play(ToGap + "click Walk; walk 5.4; click Walk; turn 1636; walk 1.5; turn -818; walk 2;" + string.Concat(Enumerable.Repeat("wait 1;", 6)));
        // Once she sees him, she walks to where she last saw him. On reaching that point she
        // stands, then walks back to a patrol point.
        Ordered(s, "StepmotherVoice: visibility", "walking to LastSawPlayerPoint, sees the player", "> wait 1.5", "walking to LastSawPlayerPoint, speed",
            "[log] WasCalc", "walking to LastSawPlayerPoint, speed", "[log] WasOnPointEnter", "standing", "walking to PatrolPoint");
    }

    [Fact]
    public void WalkingOverTheSignalSendsHerThereCrouchingDoesNot()
    {
        using var game = new Game();
        string[] walking = game.Play(ToGap + "walk 1.9");
        // A walk is echoed as a wait of the same length. Walking over the gravel makes its sound
        // and sends her to LastSawPlayerPoint; crouched, the same sound plays but she keeps
        // heading to PatrolPoint3.
        Ordered(walking, "> wait 1.9", "[sound] Gravel: gravel", "player: (-8.5, 0.9, -0.3)", "walking to LastSawPlayerPoint, speed 2");
        string[] crouching = game.Play(ToGap + "click Walk; walk 3.8");
        Ordered(crouching, "> wait 3.8", "[sound] Gravel: gravel", "crouching", "walking to PatrolPoint3, speed 2");
    }

    [Fact]
    public void PhrasesPlayWithTheirSubtitlesInEnglishAndRussian()
    {
        using var game = new Game();
        // The first patrol line plays the English clip with its English subtitle, and with a
        // Russian locale the Russian clip and subtitle.
        Ordered(game.Play(ToGarden + "wait 1.5"), "[sound] StepmotherVoice: patrol1_en", "text Subtitles: I know you are here somewhere...");
        Ordered(game.Play(ToGarden + "wait 1.5", 1, "ru_RU.UTF-8"), "[sound] StepmotherVoice: patrol1_ru", "text Subtitles: Я знаю, ты где-то здесь...");
    }

    [Fact]
    public void CaughtInTheOpenTheDeathScreenRunsToGameOverWithRespawnAndRestart()
    {
        using var game = new Game();
        string[] s = game.Play(ToHouse + ToWardrobe + "turn 818; walk 0.733; wait 2; wait 8");
        // Caught in the open: the kill sounds, the death view with blur, red plane and blood, then
        // after eight more seconds the game over buttons.
        Ordered(s, "> wait 2", "[sound] StepmotherVoice: killing1_en", "[sound] Pan: panKill", "views: UI/Death, Over/Empty",
            "text Subtitles: Got you!", "music: gameover_theme", "blur: 5", "red plane: 1", "blood: Blood2",
            "> wait 8", "[log] PlayerGameOver()", "buttons: Respawn, Restart", "text GameOver: GAME OVER");
    }

    [Fact]
    public void SeenGettingIntoTheWardrobeOrTheBedSheKillsHimThere()
    {
        using var game = new Game();
        // She saw him before he hid, so getting into the wardrobe does not save him: she walks to
        // the hiding place and kills him there, ending one metre from him.
        string[] wardrobe = game.Play(ToGap + "click Walk; walk 5.4; click Walk; walk 2; turn 818; walk 1.5; wait 0.1; click HideButton; wait 6");
        Ordered(wardrobe, "sees the player", "> click HideButton", "hidden in Wardrobe", "walking to the hiding place", "> wait 6",
            "[sound] StepmotherVoice: killing", "[sound] Pan: panKill", "views: UI/Death", "text GameOver: GAME OVER",
            "player: (-4.0, 0.9, 8.1) facing 180°", "stepmother: (-4.0, 0.9, 7.1) facing 0°, standing");
        string[] bed = game.Play(ToHouse + ToWardrobe + "turn 818; walk 0.333; turn -818; walk 0.9;" + string.Concat(Enumerable.Repeat("wait 0.5;", 8))
            + "click HideButton; wait 6; wait 3", 2);
        // In the bed the same happens: the death view comes first, and the game over text follows
        // a later wait.
        Ordered(bed, "sees the player", "> click HideButton", "hidden in Bed", "walking to the hiding place", "> wait 6",
            "[sound] Pan: panKill", "views: UI/Death", "stepmother: (-6.5, 0.9, 2.2) facing 0°, standing", "> wait 3", "text GameOver: GAME OVER");
    }

    [Fact]
    public void RespawnAsksForTheVideoThenSheIsBackAtHerStartAndRestartReloadsAFreshGarden()
    {
        using var game = new Game();
        string[] s = game.Play(ToHouse + ToWardrobe + "turn 818; walk 0.733; wait 10; click Respawn; click WatchVideo; wait 1.5; wait 3; wait 16; click Restart; wait 0.1");
        // Respawn asks for a video first; after it is watched, she is put back at her start, the
        // game view returns and she patrols again. After she catches him again, Restart loads a
        // fresh garden with the player at (0, 0.9, -8).
        Ordered(s, "> click Respawn", "views: UI/Death, Over/RespVideoAsk", "buttons: Respawn, Restart, WatchVideo, NoThanks",
            "> click WatchVideo", "stepmother: (-2.4, 0.9, 8.5) facing 180°, standing", "> wait 1.5", "views: UI/InGame, Over/Empty",
            "> wait 3", "walking to PatrolPoint2", "text GameOver: GAME OVER", "> click Restart", "> wait 0.1", "[scene] Garden loaded",
            "player: (0.0, 0.9, -8.0) facing 0°", "item Stone: (-3.0, 1.5, -8.0)");
    }
}
