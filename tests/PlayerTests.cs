/*
 * Drives the player through the garden and the house with typed commands and checks the printed
 * trace in order. It covers movement and look limits, picking up, dropping and throwing, furniture
 * animations, keys and locks, doors, scene changes that keep taken items, and hiding. Most routes
 * build on ToGarden or ToQuietHouse, and a look drag of 818 pixels shows up as a 90° turn in the
 * printed facing.
 */
using Xunit;
using static Game;

/// <summary>
/// The player's world, played from the start with typed commands.
/// </summary>
public class PlayerTests
{
    [Fact]
    public void StickMovesForwardWhereHeLooksLookAreaTurnsWithinLimitsCrouchLowersAndSlows()
    {
        using var game = new Game();
        string[] s = game.Play(ToGarden + "drag Stick 0 100; wait 1; release Stick; drag LookArea 818 -2000; drag LookArea 0 4000;"
            + "click Walk; drag Stick 0 100; wait 1; release Stick");
        // A look drag of -2000 ends at 60° down and a drag of +4000 ends at 60° up, so the pitch
        // stops at 60° each way. One crouched second of stick at 90° moves him from x 0.0 to 1.5
        // and lowers him from 0.9 to 0.6.
        Ordered(s, "PlayerSteps: grass", "player: (0.0, 0.9, -5.0) facing 0°", "player: (0.0, 0.9, -5.0) facing 90°, looking 60° down",
            "looking 60° up, crouching", "player: (1.5, 0.6, -5.0)");
    }

    [Fact]
    public void ItemIsAimedAtPickedUpDroppedToTheFloorAndThrown()
    {
        using var game = new Game();
        string[] s = game.Play(ToGarden + "drag LookArea -818 0; drag Stick 0 100; wait 1; release Stick; click PickUp; click Drop; wait 1;"
            + "drag Stick 0 -100; wait 0.33; release Stick; drag LookArea 150 -400; wait 0.1; click PickUp; drag LookArea 0 400; click Action; wait 2");
        // While held, the stone prints "-" as its place. Dropped, it lands at (-2.3, 0.2, -7.6).
        // Thrown after the view is drawn level again, it lands at (-6.8, 0.2, -6.3).
        Ordered(s, "buttons: Walk, PickUp, Pause", "aim ring: shown", "> click PickUp", "hands: Stone", "item Stone: -",
            "> click Drop", "hands: empty", "[sound] Stone: stone_drop", "item Stone: (-2.3, 0.2, -7.6)",
            "hands: Stone", "> click Action", "hands: empty", "[sound] Stone: stone_drop", "item Stone: (-6.8, 0.2, -6.3)");
    }

    [Fact]
    public void NightStandOpensAndClosesAndTheVaseFallsOnceThroughItsAnimator()
    {
        using var game = new Game();
        string[] s = game.Play(ToQuietHouse + "turn -818; walk 0.833; turn -818; walk 0.5; wait 0.1; click Action; wait 1.5; click Action;"
            + "turn 818; walk 0.433; turn 818; walk 2; turn 818; walk 0.733; turn -818; walk 1.5; drag LookArea 0 -500; wait 0.1; click Action; wait 1; click Action");
        // The second Action at the vase prints "no Action is shown", so the fall plays only once.
        // The night stand then alternates between its open and close clips.
        Ordered(s, "> click Action", "vase: VaseFall", "> wait 1.5", "vase: fallen", "> click Action", "no Action is shown",
            "> click Action", "[sound] NightStand: drawer_open", "night stand: NightStandOpen",
            "> click Action", "[sound] NightStand: drawer_close", "night stand: NightStandClose");
    }

    [Fact]
    public void EachLockOpensOnlyWithItsKeyAndTheLastOneFreesTheBoy()
    {
        using var game = new Game();
        string[] s = game.Play(ToQuietHouse + FreeTheBoy, 2);
        Ordered(s, "hands: Key1", "> click DoorButton", "door KitchenDoor: open", "> click Action", "locks: Lock1 open, Lock2 locked",
            "hands: Key2", "> click Action", "boy picture: shown", "locks: Lock1 open, Lock2 open", "boy: free");
        string all = string.Join("", s);
        // IndexOf finds the first "Lock2 open", so this holds only if lock 2 stayed locked when
        // key 1 was tried and opened only after key 2 was in hand; a missing text gives -1 and
        // fails.
        Assert.True(all.IndexOf("Lock2 open") > all.IndexOf("hands: Key2"), "lock 2 opened with key 1");
    }

    [Fact]
    public void DoorButtonOpensAndClosesTheDoorAndTheStepmotherGoesToListen()
    {
        using var game = new Game();
        string[] s = game.Play(ToGarden + "turn 818; walk 1.667; turn -818; walk 2.5; wait 0.1; click DoorButton; wait 1.2; turn -818; wait 0.1; click DoorButton");
        Ordered(s, "buttons: Walk, DoorButton, Pause", "> click DoorButton", "[sound] HedgeGate: door_open", "walking to LastSawPlayerPoint, speed 2",
            "door HedgeGate: open", "> click DoorButton", "[sound] HedgeGate: door_close", "door HedgeGate: closed");
    }

    [Fact]
    public void EntranceSavesTheSceneLoadsTheOtherBehindTheLoadScreenAndWhatWasTakenStaysTaken()
    {
        using var game = new Game();
        string[] s = game.Play(ToQuietHouse + "turn 1636; wait 0.1; click PickUp; turn -818; walk 1.283; turn 818; walk 0.333; turn 409; wait 0.1;"
            + "click DoorButton; wait 1; turn 1636; walk 1.5");
        Ordered(s, "hands: Key2", "item Key2: -", "> click DoorButton", "load screen: shown", "[scene] Garden loaded", "hands: empty",
            "[scene] House loaded", "hands: Key2", "locks: Lock1 locked, Lock2 locked");
        // s[^2] answers the 1.5 s wait of the last walk, back in the house, where the taken key is
        // no longer printed as an item in the scene.
        Assert.DoesNotContain("item Key2", s[^2]);
    }

    [Fact]
    public void HidesAndComesOutOfTheWardrobeAndTheBedAndTheHiddenViewTurns()
    {
        using var game = new Game();
        string[] s = game.Play(ToQuietHouse + "turn -818; walk 1.267; turn 818; walk 2; wait 0.1; click HideButton; drag HiddenView 300 0; click ShowButton;"
            + "turn 818; walk 0.333; turn -818; walk 0.9; wait 0.1; click HideButton; drag HiddenView 300 0; click ShowButton");
        // In the hidden view a 300-pixel drag turns the camera 33°, the same rate as the look area
        // (300 / 818 × 90), so the facing goes from 90° to 123° in the wardrobe and from 180° to
        // 213° under the bed.
        Ordered(s, "buttons: Walk, HideButton, Pause", "> click HideButton", "buttons: Walk, ShowButton, Pause", "hidden in Wardrobe",
            "camera: WardrobeCamera at (-7.4, 1.0, 1.5) facing 90°", "> drag HiddenView", "facing 123°", "> click ShowButton", "camera: -",
            "> click HideButton", "hidden in Bed", "camera: BedCamera at (-6.5, 0.3, 4.8) facing 180°", "> drag HiddenView", "facing 213°",
            "> click ShowButton", "camera: -");
    }
}
