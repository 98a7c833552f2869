using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

/// <summary>
/// The game as a player starts it: host/ in a process of its own, with its own PlayerPrefs file and a fixed
/// seed, fed typed commands (separated by ';').
/// </summary>
public sealed class Game : IDisposable
{
    public const string ToGarden = "click Play; wait 1; click Next; wait 2;";
    /// <summary>
    /// From the garden's start round the hedge through its gap, crouching over the gravel, into the house.
    /// </summary>
    public const string ToHouse = ToGarden + "walk 0.66; turn -818; walk 2.83; turn 818; click Walk; walk 5.4; click Walk; walk 2; turn 818; walk 2.83;"
        + "turn -818; walk 1;";

    /// <summary>
    /// The options' slow stepmother, so that the house can be crossed in peace.
    /// </summary>
    public const string ToQuietHouse = "click Options; click SlowStepmother; click Back;" + ToHouse;

    /// <summary>
    /// From where the player comes into the house, with seed 2 (key 1 on the west shelf, key 2 in the kitchen): key 1,
    /// the kitchen door, lock 1, lock 2 with the wrong key, key 2, lock 2.
    /// </summary>
    public const string FreeTheBoy = "walk 0.167; turn -818; walk 1.5; wait 0.1; click PickUp; turn 1636; walk 3.4; turn -818; walk 0.833; turn 818; wait 0.1; click DoorButton; wait 1.2; walk 0.5; turn 818; walk 1.133; turn -818; wait 0.1; click Action; turn -818; walk 0.267; turn 818; wait 0.1; click Action; turn 818; wait 0.1; click Action; wait 1; turn 1636; walk 1.367; turn 818; walk 1; wait 0.1; click PickUp; turn 1636; walk 0.767; turn -818; walk 1.367; turn -818; wait 0.1; click Action; wait 0.1;";

    /// <summary>
    /// From the freed boy: through the hallway out to the garden and through the exit.
    /// </summary>
    public const string Escape = "turn -818; walk 0.867; turn -818; walk 1.567; turn -818; walk 2; turn 818; walk 2.833; turn -818; walk 5.5; turn -818; walk 2.833; turn 818; walk 1; wait 0.1; click Continue; wait 0.1;";

    public readonly string Prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

    /// <summary>
    /// Plays the commands; the answer to the n-th command is [n], what the start printed is [0].
    /// </summary>
    public string[] Play(string commands, int seed = 1, string language = "en_US.UTF-8")
    {
        var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Host.dll"));
        start.ArgumentList.Add("--seed");
        start.ArgumentList.Add(seed.ToString());
        start.Environment["UNITY_PLAYERPREFS"] = Prefs;
        start.Environment["LC_ALL"] = language;
        using Process host = Process.Start(start);
        host.StandardInput.Write(string.Join("\n", commands.Split(';').Select(Expand)) + "\n");
        host.StandardInput.Close();
        string output = host.StandardOutput.ReadToEnd();
        host.WaitForExit();
        return ("\n" + output).Split("\n> ");
    }

    /// <summary>
    /// Asserts that the parts are printed in this order.
    /// </summary>
    public static void Ordered(string[] answers, params string[] parts)
    {
        string output = string.Join("\n> ", answers);
        int at = 0;
        foreach (string part in parts)
        {
            int found = output.IndexOf(part, at, StringComparison.Ordinal);
            Xunit.Assert.True(found >= 0, "not printed after position " + at + ": " + part + "\n" + output.Substring(at));
            at = found + part.Length;
        }
    }

    /// <summary>
    /// Short forms in the tests: "walk S" holds the stick forward for S seconds, "turn PX" drags the look area.
    /// </summary>
    private static string Expand(string command)
    {
        string[] w = command.Trim().Split(' ');
        return w[0] == "walk" ? "drag Stick 0 100\nwait " + w[1] + "\nrelease Stick"
            : w[0] == "turn" ? "drag LookArea " + w[1] + " 0" : command.Trim();
    }

    public void Dispose()
    {
        File.Delete(Prefs);
    }
}
