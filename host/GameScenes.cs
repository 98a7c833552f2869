/*
 * Builds the Garden and House scenes in code. Each entry point first calls Common, which creates
 * the ground, the east and west walls, the player, the stepmother, the patrol points, the
 * last-seen marker and the screen, then binds them into a Zenject SceneContext. Common returns a
 * World, and the scene-specific doors, hiding places, items and hints are wired to it. Most
 * helpers also pass Report.Probe a label and a lambda that reads the part's current state as text.
 * Call order matters, because some parts read references that earlier steps filled in.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.Buttons;
using Controllers;
using Controllers.Buttons;
using Controllers.Model;
using Controllers.PatrolPoint;
using Misc;
using Unity;
using Unity.ActionObjects;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Zenject;
using static Build;

/// <summary>
/// The two game scenes, Garden and House, built as their scene files hold them. Y is up; the player's eyes are at
/// 1.6; items that can be aimed at without looking down stand at that height.
/// </summary>
public static class GameScenes
{
    private const int PlayerLayer = 9;

    /// <summary>
    /// The scene's parts that others are wired to.
    /// </summary>
    private class World
    {
        public PlayerController player;
        public StepmotherController mother;
        public HandsController hands;
        public AnimationController animations;
        public LastSawPlayerPointController lastSaw;
        public LoadScreenController loadScreen;
        public BoyUIController boyPicture;
        /// <summary>
        /// Created empty here, so Player can hand this list to AnimationController before Screen
        /// adds the three blood objects to it.
        /// </summary>
        public readonly List<GameObject> blood = new List<GameObject>();
        /// <summary>
        /// Player fills this dictionary. Stepmother then takes the entries whose key names start
        /// with Mother, so Player has to run first.
        /// </summary>
        public readonly Dictionary<GameAnimations, AnimationClip> clips = new Dictionary<GameAnimations, AnimationClip>();
    }

    /// <summary>
    /// Garden: 20 by 20, grass; a hedge across the middle (z = 0) with a gravel gap at its west end (x below -7) and a
    /// wooden gate at x = 5; the house door in the north wall, the exit gate in the south wall; an old wardrobe against
    /// the north wall; the stepmother patrols the north half.
    /// </summary>
    public static void Garden()
    {
        // The ground is 20 by 20, since the half sizes are 10. The player spawns at z 7.5 facing
        // 180 (south), while PlayerStart is at z -8 facing north. The stepmother starts at (8,
        // 0.9, 8) facing 90, and all four patrol points lie north of the hedge (z above 0).
        World w = Common("Grass", 10f, 10f, new Vector3(0, 0.9f, 7.5f), 180f, new Vector3(0, 0.9f, -8f), 0f, new Vector3(8, 0.9f, 8), 90f,
            new Vector3(6, 0, 6), new Vector3(-6, 0, 6), new Vector3(-4, 0, 3), new Vector3(6, 0, 2));
        // The ground's top is at y 0, while this block's top is at 0.01, so the path sits just
        // above the grass and carries its own FloorB tag.
        Block("Path", new Vector3(0, -0.49f, 6f), new Vector3(2, 1, 8), "FloorB");
        // The west part spans x -7 to 4.4 and the east part spans 5.6 to 10. That leaves the
        // gravel gap west of -7, and a 1.2-wide gap from 4.4 to 5.6 that the gate leaf fills.
        Block("HedgeWest", new Vector3(-1.3f, 1, 0), new Vector3(11.4f, 2, 1));
        Block("HedgeEast", new Vector3(7.8f, 1, 0), new Vector3(4.4f, 2, 1));
        // The hinge sits at x 4.4, the end of the west part. The leaf's collider is offset 0.6
        // along x, so the 1.2-wide leaf runs from the hinge to 5.6. The stepmother's patrol point
        // for this gate is at (5, 0, 1), north of the hedge.
        Door("HedgeGate", new Vector3(4.4f, 1, 0), 90f, new Vector3(5, 0, 1), new Vector3(0.6f, 0, 0), new Vector3(1.2f, 2, 0.1f));
        // The spot offset of -1.1 in z puts the hiding area south of the wardrobe, inside the
        // garden. The wardrobe camera faces yaw 180, which is south.
        HiddingPlace("Wardrobe", new Vector3(-4, 1, 9.2f), new Vector3(1, 2, 1.2f), new Vector3(0, 0, -1.1f), 180f);
        // The two north halves cover x -10 to -0.6 and 0.6 to 10, leaving the gap for the house
        // door's 1.2-wide leaf, which hinges at -0.6.
        Wall("NorthWest", -5.3f, 10.25f, 9.4f, 0.5f);
        Wall("NorthEast", 5.3f, 10.25f, 9.4f, 0.5f);
        // The south halves cover x -10 to -1 and 1 to 10, and the 2-wide Gate block fills the gap
        // between them.
        Wall("SouthWest", -5.5f, -10.25f, 9f, 0.5f);
        Wall("SouthEast", 5.5f, -10.25f, 9f, 0.5f);
        // The doorway trigger at z 9.6 stands inside the garden, in front of the north wall. The
        // door's patrol point is the doorway at ground level.
        Entrance(w, "HouseDoor", new Vector3(-0.6f, 1, 10.25f), "House", new Vector3(0, 1, 9.6f));
        GameObject gate = Block("Gate", new Vector3(0, 1.5f, -10.25f), new Vector3(2, 3, 0.5f));
        Add<EndGameColliderController>(gate, ("_sceneToLoad", "ComicsEnd"));

        Block("Table", new Vector3(-3, 0.7f, -8), new Vector3(1.5f, 1.4f, 0.6f));
        // The table's top is at y 1.4, so the stone's 0.3 box, centred at 1.55, rests on it.
        Item("Stone", new Vector3(-3, 1.55f, -8));

        // A trigger spanning x -10 to -7, which is the hedge gap west of the west hedge.
        GameObject gravel = Block("Gravel", new Vector3(-8.5f, 0.5f, 0), new Vector3(3, 1, 1.5f), trigger: true);
        AudioSource crunch = Audio(gravel, Clip("gravel"));
        // playOnAwake is turned back on after Audio set it off, and the source is left disabled,
        // so the crunch plays only when something enables the source.
        crunch.playOnAwake = true;
        crunch.enabled = false;
        Add<SignalForStepma>(gravel, ("anim", Animator(gravel, Anim("Trigger"))), ("trigger", crunch));

        // The trigger stands near the gate. The hint camera goes to (0, 2, -7) and looks at the
        // gate, at (0, 1, -10).
        Hint(Block("GateHint", new Vector3(3, 1, -8.5f), new Vector3(2, 2, 2), trigger: true), new Vector3(0, 2, -7), new Vector3(0, 1, -10));
        // The gate is built as a solid block, so it reads as open only once its collider has been
        // made a trigger.
        Report.Probe("exit", () => gate.GetComponent<BoxCollider>().isTrigger ? "open" : "shut");
    }

    /// <summary>
    /// House: 16 by 12. The garden door in the south wall opens on a hallway (z under -0.5) that leads west to the
    /// room (an opening at x under -6) and east to the kitchen's door (x = 4, z from -2.2 to -0.8); the kitchen (x over 4)
    /// holds the cage with the boy. The stepmother comes in through the back door in the room's north wall.
    /// </summary>
    public static void House()
    {
        // The ground is 16 by 12. The player spawns on PlayerStart's own spot, (-3, 0.9, -4.5),
        // facing north. The stepmother starts at z 8.5, outside the north wall (6.25), in line
        // with the back door and facing 180.
        World w = Common("Floor", 8f, 6f, new Vector3(-3, 0.9f, -4.5f), 0f, new Vector3(-3, 0.9f, -4.5f), 0f, new Vector3(-2.4f, 0.9f, 8.5f), 180f,
            new Vector3(-5, 0, 3), new Vector3(2, 0, 3), new Vector3(6, 0, 2), new Vector3(0, 0, -3));
        // Covers x 4 to 8 along the whole depth, with its top at 0.01 just above the Floor-tagged
        // ground.
        Block("KitchenFloor", new Vector3(6, -0.49f, 0), new Vector3(4, 1, 12), "FloorB");
        // NorthWest covers x -8.2 to -3 and NorthEast covers -1.8 to 8, leaving -3 to -1.8 for the
        // back door's leaf.
        Wall("NorthWest", -5.6f, 6.25f, 5.2f, 0.5f);
        Wall("NorthEast", 3.1f, 6.25f, 9.8f, 0.5f);
        // SouthWest covers x -8 to -0.6 and SouthEast covers 0.6 to 8, and the garden door fills
        // the gap between them.
        Wall("SouthWest", -4.3f, -6.25f, 7.4f, 0.5f);
        Wall("SouthEast", 4.3f, -6.25f, 7.4f, 0.5f);
        // This wall runs from x -6 to 4 at z -0.5. The hallway south of it opens into the room
        // west of -6, and the wall meets the kitchen wall at x 4.
        Wall("Hall", -1, -0.5f, 10, 0.2f);
        // KitchenSouth covers z -6 to -2.2 and KitchenNorth covers -0.8 to 6. The kitchen door's
        // leaf fills -2.2 to -0.8, because its collider centre is offset 0.7 from the hinge with a
        // width of 1.4.
        Wall("KitchenSouth", 4, -4.1f, 0.2f, 3.8f);
        Wall("KitchenNorth", 4, 2.6f, 0.2f, 6.8f);
        Entrance(w, "GardenDoor", new Vector3(-0.6f, 1, -6.25f), "Garden", new Vector3(0, 1, -5.6f));
        // Entrance returns the back door's controller, which is then stored on the stepmother's
        // _enterance field.
        Set(w.mother, "_enterance", Entrance(w, "BackDoor", new Vector3(-3f, 1, 6.25f), "Garden", new Vector3(-2.4f, 1, 5.6f)));
        Door("KitchenDoor", new Vector3(4, 1, -2.2f), 90f, new Vector3(3, 0, -1.5f), new Vector3(0, 0, 0.7f), new Vector3(0.1f, 2, 1.4f));
        // A solid step 0.2 high, plus a 2-high trigger with the same footprint. Both carry the
        // Stairs tag.
        Block("Step", new Vector3(2, 0.1f, 5.3f), new Vector3(1.5f, 0.2f, 1.2f), "Stairs");
        Block("StairsZone", new Vector3(2, 1, 5.3f), new Vector3(1.5f, 2, 1.2f), "Stairs", true);

        // The wardrobe's spot lies 1.1 east of it, and its camera faces yaw 90 (east). The bed's
        // spot is 1.6 south and 0.7 up, and its camera faces south.
        HiddingPlace("Wardrobe", new Vector3(-7.4f, 1, 1.5f), new Vector3(1, 2, 1.2f), new Vector3(1.1f, 0, 0), 90f);
        HiddingPlace("Bed", new Vector3(-6.5f, 0.3f, 4.8f), new Vector3(2.4f, 0.6f, 1.6f), new Vector3(0, 0.7f, -1.6f), 180f);

        GameObject stand = Block("NightStand", new Vector3(-4.6f, 0.45f, 5.4f), new Vector3(0.6f, 0.9f, 0.6f));
        AnimationClip open = Anim("NightStandOpen"), close = Anim("NightStandClose");
        Animator standAnimator = Animator(stand, open, close);
        Add<NigthStandScript>(stand, ("_openAnimation", open), ("_closeAnimation", close), ("_animator", standAnimator),
            ("au_source", Audio(stand)), ("open", Clip("drawer_open")), ("close", Clip("drawer_close")));
        Add<NigthStandAttach>(stand);
        Report.Probe("night stand", () => standAnimator.CurrentState);

        Block("Shelf", new Vector3(-5.5f, 0.75f, -5.7f), new Vector3(0.8f, 1.5f, 0.6f));
        // The shelf's top is at 1.5, so the 0.3 vase centred at 1.65 rests on it. The animator
        // sits on the child model, not on the vase block.
        GameObject vase = Block("Vase", new Vector3(-5.5f, 1.65f, -5.7f), new Vector3(0.3f, 0.3f, 0.3f));
        GameObject model = Obj("VaseModel", vase.transform);
        Add<TransferTo>(model, ("_target", vase));
        AnimationClip fall = Anim("VaseFall");
        Animator vaseAnimator = Animator(model, Anim("VaseStand", loop: true), fall, Anim("VaseFallen", loop: true));
        var confirm = ScriptableObject.CreateInstance<AnimConfirmation>();
        confirm.onEnter = new AnimConfirmation.SendMessInfo { evName = "" };
        confirm.onExit = new AnimConfirmation.SendMessInfo { evName = "Dropped" };
        // VaseFall carries a behaviour whose onExit event is named Dropped, and it is set to
        // continue into the looping VaseFallen. The animator starts in the looping VaseStand.
        State(vaseAnimator, "VaseFall").behaviours.Add(confirm);
        State(vaseAnimator, "VaseFall").next = "VaseFallen";
        vaseAnimator.Play("VaseStand");
        var fallObject = Add<AnimFallObject>(vase, ("_animator", vaseAnimator), ("_fallClip", fall));
        Report.Probe("vase", () => fallObject.isDropped ? "fallen" : vaseAnimator.CurrentState);

        Block("ShelfWest", new Vector3(-7.7f, 0.7f, -4), new Vector3(0.6f, 1.4f, 1));
        Block("ShelfNorth", new Vector3(0, 0.7f, 5.7f), new Vector3(1, 1.4f, 0.6f));
        Block("ShelfKitchen", new Vector3(7.7f, 0.7f, 0), new Vector3(0.6f, 1.4f, 1));
        Block("ShelfSouth", new Vector3(-3, 0.7f, -5.7f), new Vector3(1, 1.4f, 0.6f));
        // Before the keys, so that a key's saved position is applied after the random one.
        var placement = Add<RandomPlacement>(Obj("RandomPlacement"), ("autoSet", RandomPlacement.AutoSet.AtAwake));
        // Both keys are made at the origin. The placement entries below choose their places.
        ItemController key1 = Item("Key1", Vector3.zero), key2 = Item("Key2", Vector3.zero);
        // Each key gets two candidate points on top of the shelves, whose tops are at 1.4, so y
        // 1.55 seats a 0.3 box on them. Key1 goes west or north, and key2 goes to the kitchen or
        // the south.
        placement.itemInfos = new List<RandomPlacement.ItemInfo>
        {
            new RandomPlacement.ItemInfo { trItem = key1.transform, randPositions = new List<Transform> { Point("Key1PlaceWest", new Vector3(-7.7f, 1.55f, -4)).transform, Point("Key1PlaceNorth", new Vector3(0, 1.55f, 5.7f)).transform } },
            new RandomPlacement.ItemInfo { trItem = key2.transform, randPositions = new List<Transform> { Point("Key2PlaceKitchen", new Vector3(7.7f, 1.55f, 0)).transform, Point("Key2PlaceSouth", new Vector3(-3, 1.55f, -5.7f)).transform } }
        };

        // The cage spans x 5.5 to 7.5. Its door object sits just off the west face at x 5.45, and
        // the two locks hang on that face at z -4.9 and -4.1.
        GameObject cage = Block("Cage", new Vector3(6.5f, 1, -4.5f), new Vector3(2, 2, 2));
        GameObject boy = Obj("Boy", cage.transform);
        GameObject cageDoor = Obj("CageDoor", null, new Vector3(5.45f, 1, -4.5f));
        // w.boyPicture already exists here, because Screen set it inside Common.
        var door = Add<CageDoorController>(cageDoor, ("_openedDoorsRotation", 90f), ("_boy", boy), ("_boyUI", w.boyPicture));
        var locks = new List<LockController>
        {
            Add<LockController>(Block("Lock1", new Vector3(5.35f, 1.6f, -4.9f), new Vector3(0.2f, 0.2f, 0.2f)), ("_key", key1), ("_cageDoor", door)),
            Add<LockController>(Block("Lock2", new Vector3(5.35f, 1.6f, -4.1f), new Vector3(0.2f, 0.2f, 0.2f)), ("_key", key2), ("_cageDoor", door))
        };
        // The locks refer to the door and the door refers to the locks, so the door gets the list
        // only after both locks exist.
        Set(door, "_locks", locks);
        Report.Probe("locks", () => string.Join(", ", locks.Select(l => l.name + (l._isOpen ? " open" : " locked"))));
        Report.Probe("boy", () => boy.activeSelf ? "in the cage" : "free");

        // The trigger stands in the hallway beside the kitchen wall. The camera goes just inside
        // the kitchen and looks at the cage's centre.
        Hint(Block("CageHint", new Vector3(3, 1, -4.5f), new Vector3(2, 2, 2), trigger: true), new Vector3(4.5f, 1.8f, -2.5f), cage.transform.position);
        GameObject keyHint = Block("KeyHint", new Vector3(-6.8f, 1, -1.5f), new Vector3(2, 2, 2), trigger: true);
        // itemIndex 0 is key1's entry in placement.itemInfos. The two cameras face key1's two
        // candidate shelves: yaw 270 looks west toward x -7.7, and yaw 0 looks north toward z 5.7.
        // The HintFR is stored on key1 as disableHint.
        key1.disableHint = Add<HintFR>(keyHint, ("placement", placement), ("itemIndex", 0), ("projections", new List<Hint.Projection>()),
            ("cameras", new List<Camera> { HintCamera("Key1CamWest", new Vector3(-6.5f, 1.8f, -4), 270f), HintCamera("Key1CamNorth", new Vector3(0, 1.8f, 4.5f), 0f) }));
        Add<HintForRandom>(Block("RandomHint", new Vector3(-4.5f, 1, 1.5f), new Vector3(2, 2, 2), trigger: true), ("isNeedVideo", true));
    }

    /// <summary>
    /// What both game scenes hold: context, ground and outer walls, player, stepmother, patrol points and the screen.
    /// </summary>
    private static World Common(string groundTag, float halfX, float halfZ, Vector3 playerAt, float playerYaw, Vector3 startAt, float startYaw,
        Vector3 motherAt, float motherYaw, params Vector3[] patrol)
    {
        // halfX and halfZ are half extents, so the ground is 2·halfX by 2·halfZ, with its top at y
        // 0. The west and east walls stand 0.25 outside the ground and are 1 longer than it, so
        // they reach ±(halfZ + 0.5), matching the outer faces of the north and south walls that
        // each scene adds at ±(halfZ + 0.25).
        Report.Clear();
        var w = new World();
        Block("Ground", new Vector3(0, -0.5f, 0), new Vector3(halfX * 2, 1, halfZ * 2), groundTag);
        Wall("West", -halfX - 0.25f, 0, 0.5f, halfZ * 2 + 1);
        Wall("East", halfX + 0.25f, 0, 0.5f, halfZ * 2 + 1);

        // The spawn pose and PlayerStart are set separately. They differ in Garden and coincide in
        // House.
        w.player = Player(w, playerAt, playerYaw, Point("PlayerStart", startAt, startYaw).transform);
        w.mother = Stepmother(w, motherAt, motherYaw);
        for (int i = 0; i < patrol.Length; i++)
        {
            // Points are numbered from 1, so patrol[0] becomes PatrolPoint1.
            Add<MotherPatrolPointController>(Block("PatrolPoint" + (i + 1), patrol[i], new Vector3(1, 2, 1), trigger: true));
        }
        w.lastSaw = Add<LastSawPlayerPointController>(Block("LastSawPlayerPoint", Vector3.zero, new Vector3(1, 2, 1), trigger: true));
        // Screen reads w.player's camera, so it runs after Player. It sets loadScreen and
        // boyPicture, which the binding below needs.
        Screen(w);

        GameObject context = Obj("SceneContext");
        Add<SceneContext>(context).Installers.Add(Add<Floor1SceneInstaller>(context));
        // The array is filled now, so this call has to follow Player, Stepmother and Screen;
        // otherwise it would capture null references.
        Add<ZenjectBinding>(context).Components = new Component[] { w.player, w.mother, w.hands, w.animations, w.lastSaw, w.loadScreen };
        return w;
    }

    private static GameObject Wall(string name, float x, float z, float sizeX, float sizeZ)
    {
        // sizeX and sizeZ are full extents here, unlike the half extents in Common. Every wall is
        // 3 high, from y 0 to 3.
        return Block("Wall" + name, new Vector3(x, 1.5f, z), new Vector3(sizeX, 3, sizeZ), "Wall");
    }

    private static PlayerController Player(World w, Vector3 at, float yaw, Transform start)
    {
        // The body's centre is at 0.9, so the camera, 0.7 above it, puts the eyes at 1.6. The
        // ground checker, 0.9 below the centre, sits at the feet, y 0.
        GameObject go = Obj("Player", null, at, yaw, "Player");
        go.layer = PlayerLayer;
        Add<CharacterController>(go, ("radius", 0.4f), ("height", 1.8f));
        GameObject cam = Obj("PlayerCamera", go.transform, new Vector3(0, 0.7f, 0), 0, "MainCamera");
        var camera = Add<Camera>(cam);
        var blur = Add<MobileBlur>(cam, ("material", new Material { name = "MobileBlur" }));
        blur.enabled = false;
        // The hands and the throw point are children of the camera, so they follow the view. The
        // throw point is 0.6 straight ahead.
        w.hands = Add<HandsController>(Obj("Hands", cam.transform, new Vector3(0.3f, -0.3f, 0.5f)));
        w.hands.trThrow = Obj("Throw", cam.transform, new Vector3(0, 0, 0.6f)).transform;
        GameObject checker = Obj("GroundChecker", go.transform, new Vector3(0, -0.9f, 0));

        var steps = Add<StepsImitation>(go);
        steps.playSound = Sounds(Obj("PlayerSteps", go.transform), "grass", "floor", "floorB", "stairs");
        // (LayerMask)1 selects only layer 0, so the player's own layer, PlayerLayer, falls outside
        // both masks.
        var player = Add<PlayerController>(go, ("_ground", (LayerMask)1), ("_groundChecker", checker.transform), ("_detectingLayerForPlayer", (LayerMask)1),
            ("_playerHands", w.hands), ("_playerStartPosition", start), ("_viewPoint", cam.transform), ("cams", new[] { camera }));

        var playerAnimation = Add<Animation>(cam);
        foreach (var clip in new Dictionary<GameAnimations, AnimationClip>
        {
            [GameAnimations.PlayerRes] = Anim("PlayerRes"),
            [GameAnimations.PlayerDie2] = Anim("PlayerDie2", 4f, false, (1f, "HitMePlease", 2), (1.6f, "MakeMeHurt", 2), (2.2f, "HitMePlease", 3), (2.8f, "MakeMeHurt", 3)),
            [GameAnimations.PlayerDie3] = Anim("PlayerDie3", 3f, false, (1f, "HitMePlease", 2), (1.6f, "MakeMeHurt", 2)),
            [GameAnimations.PlayerDie4] = Anim("PlayerDie4", 2f),
            [GameAnimations.MotherIdle] = Anim("MotherIdle", 1f, true),
            [GameAnimations.MotherRun] = Anim("MotherRun", 0.8f, true),
            [GameAnimations.MotherAttack1] = Anim("MotherAttack1", 1.2f, false, (0.6f, "OnHit", 1)),
            [GameAnimations.MotherAttack2] = Anim("MotherAttack2", 1.2f, false, (0.6f, "OnHit", 1)),
            [GameAnimations.MotherAttack3] = Anim("MotherAttack3", 1.2f, false, (0.6f, "OnHit", 1)),
            [GameAnimations.MotherDrop] = Anim("MotherDrop", 1.5f, false, (1f, "OnHit", 1))
        })
        {
            // Every clip goes into w.clips, which Stepmother later filters by the Mother prefix.
            // Only keys whose name starts with Player are added to the camera's Animation. For
            // example, PlayerDie3 lasts 3 s, with HitMePlease at 1 s and MakeMeHurt at 1.6 s.
            w.clips.Add(clip.Key, clip.Value);
            if (clip.Key.ToString().StartsWith("Player"))
            {
                playerAnimation.AddClip(clip.Value, clip.Value.name);
            }
        }
        // w.blood is still empty at this point; Screen adds the blood objects to this same list
        // afterwards.
        w.animations = Add<AnimationController>(cam, ("_playerAnimation", playerAnimation), ("mobBlur", blur), ("blood", w.blood),
            ("_animations", w.clips.Select(c => new AnimationClipWrapper { key = c.Key, clip = c.Value }).ToList()));
        Report.Probe("player", () => Report.Place(go.transform) + ", looking " + Pitch(cam.transform)
            + (player.WalkingMode == PlayerWalkingMode.Crouch ? ", crouching" : "")
            + (player.Model != null && player.Model.HiddingPlace != null && !go.activeSelf ? ", hidden in " + player.Model.HiddingPlace.transform.parent.name : ""));
        Report.Probe("hands", () => w.hands.HasItem ? w.hands.Item.Name : "empty");
        // Returns null while Camera.main is found. Otherwise it lists each active, enabled camera
        // with its place.
        Report.Probe("camera", () => Camera.main != null ? null : string.Join(", ", Engine.Objects.Select(o => o.GetComponent<Camera>()).Where(c => c != null && c.isActiveAndEnabled).Select(c => c.name + " at " + Report.Place(c.transform))));
        Report.Probe("blur", () => blur.enabled ? blur.BlurAmount.ToString("0.##") : null);
        return player;
    }

    private static string Pitch(Transform cam)
    {
        // Euler x arrives as 0 to 360, so values over 180 are shifted to negative. For example,
        // 350 becomes -10 and reads "10° up", 20 reads "20° down", and anything within ±0.5 reads
        // "ahead".
        float x = cam.localEulerAngles.x > 180 ? cam.localEulerAngles.x - 360 : cam.localEulerAngles.x;
        return Mathf.RoundToInt(Mathf.Abs(x)) + "° " + (x > 0.5f ? "down" : x < -0.5f ? "up" : "ahead");
    }

    private static StepmotherController Stepmother(World w, Vector3 at, float yaw)
    {
        GameObject go = Obj("Stepmother", null, at, yaw, "Stepmother");
        Add<CapsuleCollider>(go, ("radius", 0.4f), ("height", 1.8f));
        Add<Rigidbody>(go, ("isKinematic", true), ("useGravity", false));
        var agent = Add<NavMeshAgent>(go, ("speed", 2f));
        // Builds one animator state per Mother clip from w.clips.
        Animator(go, w.clips.Where(c => c.Key.ToString().StartsWith("Mother")).Select(c => c.Value).ToArray());
        // The voice is a separate root object rather than a child, and the speech's audio source
        // is placed on it.
        GameObject voice = Obj("StepmotherVoice");
        Add<AudioSourceController>(voice);
        var speach = Add<StMotherSpeach>(go, ("auSrc", Audio(voice)), ("eventSpeachList", new List<StMotherSpeach.EventSpeach>
        {
            Speach("visibility", "Stepmother/Visibility1", "Stepmother/Visibility2"),
            Speach("killing", "Stepmother/Killing1", "Stepmother/Killing2"),
            Speach("patrol", "Stepmother/Patrol1", "Stepmother/Patrol2")
        }));
        var steps = Add<StepsImitation>(go);
        steps.playSound = Sounds(Obj("StepmotherSteps", go.transform), "grass", "floor", "floorB", "stairs");
        GameObject view = Obj("ViewPoint", go.transform, new Vector3(0, 0.7f, 0.3f));
        // She gets two sound sets: her steps use the four ground sets, and the Pan child carries
        // the panKill set. Her start point copies her spawn pose, and her view point is 0.7 up and
        // 0.3 ahead.
        var mother = Add<StepmotherController>(go, ("_navMeshAgent", agent), ("playSound", Sounds(Obj("Pan", go.transform), "panKill")),
            ("_speach", speach), ("_steps", steps), ("_startPoint", Point("StepmotherStart", at, yaw).transform), ("_viewPoint", view.transform));
        // A trigger sphere of radius 1 on a child object, whose controller points back to the
        // stepmother.
        GameObject radius = Obj("CatchRadius", go.transform);
        Add<SphereCollider>(radius, ("radius", 1f), ("isTrigger", true));
        Add<CatchRadiusController>(radius, ("_stepmotherController", mother));
        Report.Probe("stepmother", () => Report.Place(go.transform) + ", " + (mother.Model.IsMoving ? "walking to " + Destination(mother) : "standing")
            + (mother.Model.IsPlayerDetectingNow ? ", sees the player" : "") + ", speed " + agent.speed.ToString("0.##"));
        return mother;
    }

    private static string Destination(StepmotherController mother)
    {
        // A destination that is a Component reports its object's name, any other non-null
        // destination reads "the hiding place", and null gives "-".
        return mother.DestinationPoint is Component point ? point.name : mother.DestinationPoint != null ? "the hiding place" : "-";
    }

    private static StMotherSpeach.EventSpeach Speach(string name, params string[] terms)
    {
        // Each term becomes its own phrase with exactly one variant, so each event here ends up
        // with two phrases.
        return new StMotherSpeach.EventSpeach
        {
            name = name,
            phrasesList = terms.Select(t => new StMotherSpeach.Phrase { variants = new List<string> { t } }).ToList()
        };
    }

    private static ItemController Item(string name, Vector3 at)
    {
        // The item is tagged Item and has a Rigidbody. Its drop clip is named from the lowercased
        // name, so Stone gives stone_drop. The probe reports a position only while the item has no
        // parent.
        GameObject go = Block(name, at, new Vector3(0.3f, 0.3f, 0.3f), "Item");
        Add<Rigidbody>(go);
        Add<PlayOnDrop>(go, ("source", Audio(go, Clip(name.ToLower() + "_drop"))));
        var item = Add<ItemController>(go);
        Report.Probe("item " + name, () => go.transform.parent == null ? go.transform.position.ToString() : null);
        return item;
    }

    private static DoorScript Door(string name, Vector3 hinge, float degrees, Vector3 patrolAt, Vector3 center, Vector3 size, string sceneToLoad = null)
    {
        // The leaf is a child of a frame placed at the hinge. The collider centre is offset half
        // the width, so the hinge lies at the leaf's edge: centre 0.6 with width 1.2 runs from the
        // hinge to 1.2 along x.
        GameObject frame = Obj(name + "Frame", null, hinge);
        GameObject leaf = Obj(name, frame.transform, Vector3.zero, 0, "Door");
        Add<BoxCollider>(leaf, ("center", center), ("size", size));
        Audio(leaf);
        Add<NavMeshObstacle>(leaf);
        // With a scene name, EnterenceController takes the place of DoorScript and is returned as
        // a DoorScript. Set searches base types, so the fields below are found on either type.
        var door = sceneToLoad == null ? Add<DoorScript>(leaf) : Add<EnterenceController>(leaf, ("_sceneToLoad", sceneToLoad));
        Set(door, "_doorOpeningDegree", degrees);
        Set(door, "_patrolPosition", Point(name + "Point", patrolAt).transform);
        Set(door, "openSound", Clip("door_open"));
        Set(door, "closeSound", Clip("door_close"));
        Report.Probe("door " + name, () => door.IsOpen ? "open" : "closed");
        return door;
    }

    /// <summary>
    /// A door to the other scene, and the doorway trigger in front of it.
    /// </summary>
    private static EnterenceController Entrance(World w, string name, Vector3 hinge, string sceneToLoad, Vector3 doorway)
    {
        // The cast holds because sceneToLoad is always passed, which makes Door add an
        // EnterenceController.
        var door = (EnterenceController)Door(name, hinge, 90f, new Vector3(doorway.x, 0, doorway.z), new Vector3(0.6f, 0, 0), new Vector3(1.2f, 2, 0.1f), sceneToLoad);
        // The doorway trigger, 0.8 by 0.6, links the door to the player's object, so w.player must
        // already exist.
        Add<OnPlayerTriggDoorSpace>(Block(name + "way", doorway, new Vector3(0.8f, 2, 0.6f), trigger: true), ("door", door), ("player", w.player.gameObject));
        return door;
    }

    /// <summary>
    /// A wardrobe or bed (tagged by name) with the hiding spot's area in front, its camera inside, and the points
    /// the stepmother uses.
    /// </summary>
    private static void HiddingPlace(string kind, Vector3 at, Vector3 size, Vector3 spotOffset, float lookYaw)
    {
        // The block's tag is kind itself, either Wardrobe or Bed. The spot is a child trigger, 1.4
        // by 2 by 1.4, placed at spotOffset from the block.
        GameObject place = Block(kind, at, size, kind);
        GameObject spot = Obj(kind + "Spot", place.transform, spotOffset);
        Add<BoxCollider>(spot, ("size", new Vector3(1.4f, 2, 1.4f)), ("isTrigger", true));
        // toPlace is the flat unit vector from the spot to the block. The kill place stands 1 back
        // from the spot, turned to face the block. For the garden wardrobe: the spot is at (-4, 1,
        // 8.1), toPlace is (0, 0, 1), and the kill place is at (-4, 0.9, 7.1) with yaw 0.
        Vector3 front = spot.transform.position, toPlace = at - front;
        toPlace.y = 0;
        toPlace.Normalize();
        // The camera sits at the block's centre, with its object inactive and its Camera disabled.
        GameObject cam = Obj(kind + "Camera", place.transform, Vector3.zero, lookYaw, null, false);
        Add<Camera>(cam).enabled = false;
        Add<HiddingPlaceScript>(spot, ("_camera", cam.GetComponent<Camera>()),
            ("_point", Point(kind + "Point", new Vector3(front.x, 0, front.z)).transform),
            ("_playerDeadPlace", Point(kind + "DeadPlace", new Vector3(front.x, 0.9f, front.z)).transform),
            ("_motherKillPlayerPlace", Point(kind + "KillPlace", new Vector3(front.x, 0.9f, front.z) - toPlace * 1f, Yaw(toPlace)).transform));
    }

    private static float Yaw(Vector3 direction)
    {
        // Returns the yaw that faces the given direction. For example, (0, 0, 1) gives 0 and (-1,
        // 0, 0) gives 270.
        return Quaternion.LookRotation(direction).eulerAngles.y;
    }

    private static Camera HintCamera(string name, Vector3 at, float yaw)
    {
        // The object is inactive and the camera is disabled.
        var cam = Add<Camera>(Obj(name, null, at, yaw, null, false));
        cam.enabled = false;
        return cam;
    }

    /// <summary>
    /// A hint area whose camera flies from the player's eyes to camAt, looking at lookAt.
    /// </summary>
    private static void Hint(GameObject area, Vector3 camAt, Vector3 lookAt)
    {
        // The installation is placed at lookAt and starts inactive. Its projection child loops the
        // Projection clip.
        GameObject installation = Obj(area.name + "Installation", null, lookAt, 0, null, false);
        var projection = Animator(Obj(area.name + "Projection", installation.transform), Anim("Projection", 1f, true));
        // The camera is created at camAt with yaw 0; destCamRot aims it at lookAt. For the gate
        // hint, (0, 2, -7) toward (0, 1, -10) gives a pitch of about 18° down. global:: is needed
        // because, in an expression, Hint would name this method rather than the type.
        Add<Hint>(area, ("cam", HintCamera(area.name + "Camera", camAt, 0)), ("hintInstalation", installation), ("destCamPos", camAt),
            ("destCamRot", Quaternion.LookRotation(lookAt - camAt)),
            ("projections", new List<Hint.Projection> { new Hint.Projection { anim = projection, animStart = global::Hint.ProjAnimStart.AtCamReady } }));
    }

    /// <summary>
    /// The screen of a game scene: the UI group (InGame, Death, HintGui, HintGuiFR, Options) and the Over group
    /// (Empty, RespVideoAsk, HintVideoAsk, Exit), the subtitles and the load screen.
    /// </summary>
    private static void Screen(World w)
    {
        // The views are named by group and view, as in "UI/InGame", which the buttons below use to
        // switch screens.
        var (ui, over, views) = Scenes.Canvas("UI/InGame", "Over/Empty");
        // Subtitles and the load screen go on ui's parent, beside the two groups rather than
        // inside them.
        Transform canvas = ui.parent;
        Add<SubtitlesController>(Text("Subtitles", canvas).gameObject);
        GameObject load = Obj("LoadScreen", canvas);
        Add<Image>(load);
        w.loadScreen = Add<LoadScreenController>(load);
        Report.Probe("load screen", () => load.activeInHierarchy ? "shown" : null);

        GameObject death = Scenes.View("Death", ui);
        // The red plane starts at alpha 0, and its probe stays silent until the alpha rises.
        var red = Add<CanvasGroup>(Obj("RedPlane", death.transform), ("alpha", 0f));
        var deathUi = Add<DeathUi>(death, ("_cameraDieFadingEffectAnimator", Animator(Obj("DeathFade", death.transform), Anim("Fade"))), ("redPlane", red),
            ("gameOverText", Text("GameOver", death.transform, "GAME OVER").gameObject));
        deathUi.respawn = Button("Respawn", death.transform, deathUi.OnClickRespawn).gameObject;
        deathUi.restart = Button("Restart", death.transform, deathUi.OnClickRestart).gameObject;
        List<GameObject> blood = w.blood;
        // The three blood objects start inactive and go into the same list that
        // AnimationController was given in Player.
        for (int i = 0; i < 3; i++)
        {
            blood.Add(Obj("Blood" + i, death.transform, active: false));
        }
        Report.Probe("red plane", () => red.alpha > 0 ? red.alpha.ToString("0.##") : null);
        Report.Probe("blood", () => string.Join(", ", blood.Where(b => b.activeInHierarchy).Select(b => b.name)));

        GameObject game = Scenes.View("InGame", ui);
        Transform t = game.transform;
        GameObject hintView = Scenes.View("HintGui", ui);
        GameObject hintIcon = HintIcon("HintIcon", t);
        // The hint icon lives on the InGame view, while the window and the fader start hidden
        // under HintGui.
        var hintGui = Add<HintGui>(hintView, ("hintIcon", hintIcon), ("showWindow", Obj("HintWindow", hintView.transform, active: false)),
            ("fader", Add<CanvasGroup>(Obj("Fader", hintView.transform, active: false))));
        hintIcon.GetComponent<Button>().onClick.AddListener(hintGui.OnClickHint);
        Button("CloseHint", hintGui.showWindow.transform, hintGui.OnHintClose);
        GameObject randomView = Scenes.View("HintGuiFR", ui);
        GameObject randomIcon = HintIcon("RandomHintIcon", t);
        var randomGui = Add<HintGuiForRandom>(randomView, ("hintIcon", randomIcon));
        randomIcon.GetComponent<Button>().onClick.AddListener(randomGui.OnClickHint);
        // Three listeners, registered in order: close the random hint, cancel the ask, then return
        // to UI/InGame.
        Button("CloseRandomHint", randomView.transform, randomGui.CloseHint, hintGui.OnAskCancel, () => views.Show("UI/InGame"));

        GameObject options = Scenes.View("Options", ui);
        Scenes.Options(options, true, () => views.Show("UI/InGame"));

        // The Over views use these links: WatchVideo calls deathUi.OnVideoSucces, WatchHintVideo
        // returns to Over/Empty and then opens the random hint, and Yes calls GotoMainMenu.
        // NoThanks and No return to Over/Empty, and CancelHint calls hintGui.OnAskCancel.
        Add<OverEmptyUi>(Scenes.View("Empty", over));
        GameObject respAsk = Scenes.View("RespVideoAsk", over);
        Add<RespVideoAskUi>(respAsk);
        Button("WatchVideo", respAsk.transform, deathUi.OnVideoSucces);
        Button("NoThanks", respAsk.transform, () => views.Show("Over/Empty"));
        GameObject hintAsk = Scenes.View("HintVideoAsk", over);
        Add<HintVideoAskUi>(hintAsk);
        Button("WatchHintVideo", hintAsk.transform, () => views.Show("Over/Empty"), randomGui.OpenHint);
        Button("CancelHint", hintAsk.transform, hintGui.OnAskCancel);
        GameObject exit = Scenes.View("Exit", over);
        var exitUi = Add<ExitUi>(exit);
        Button("Yes", exit.transform, exitUi.GotoMainMenu);
        Button("No", exit.transform, () => views.Show("Over/Empty"));

        // The pause panel's buttons switch to the UI/Options and Over/Exit views.
        GameObject panel = Obj("PausePanel", t);
        var pausePanel = Add<PausePanelController>(panel);
        Button("Options", panel.transform, () => views.Show("UI/Options"));
        Button("Exit", panel.transform, () => views.Show("Over/Exit"));
        GameObject sensitivity = Obj("SensitivityPanel", t, active: false);
        // The slider ranges from 1 to 10, and each change calls SensChanged. The panel starts
        // hidden, and ToolBtn gets a reference to it.
        var slider = Add<Slider>(Obj("SensitivitySlider", sensitivity.transform), ("minValue", 1f), ("maxValue", 10f));
        var sensitivityPanel = Add<PanelSensetivityController>(sensitivity, ("slider", slider));
        slider.onValueChanged.AddListener(sensitivityPanel.SensChanged);
        GameObject boy = Obj("BoyPicture", t);
        Add<Image>(boy);
        w.boyPicture = Add<BoyUIController>(boy);
        Report.Probe("boy picture", () => boy.activeInHierarchy && boy.GetComponent<Image>().enabled ? "shown" : null);

        var ring = Add<InformingRingScript>(Obj("Ring", t, active: false));
        Report.Probe("aim ring", () => ring.gameObject.activeInHierarchy ? "shown" : null);
        // cams[0] is the player camera passed to the player in Player. The stick's radius is 100.
        Add<InGameUi>(game, ("informingRing", ring),
            ("movingController", Add<MovingController>(Obj("Stick", t), ("_radius", 100f))),
            ("camRotController", Add<CameraRotateController>(Obj("LookArea", t), ("_camera", w.player.cams[0].transform))),
            ("hidenCamController", Add<HidenCameraController>(Obj("HiddenView", t))),
            ("walkingModeBtn", Btn<WalkingModeBtn>("Walk", t, ("_crouchBtnImage", new Sprite { name = "crouch" }), ("_walkBtnImage", new Sprite { name = "walk" }))),
            ("doorBtn", Btn<DoorBtn>("DoorButton", t)),
            ("hideBtn", Btn<HidePlayerBtn>("HideButton", t)),
            ("showBtn", Btn<ShowPlayerBtn>("ShowButton", t)),
            ("pickUpBtn", Btn<PickUpBtn>("PickUp", t)),
            ("dropBtn", Btn<DropBtn>("Drop", t)),
            ("actionBtn", Btn<ActionBtn>("Action", t, ("useAction", new Sprite { name = "use" }), ("throwAction", new Sprite { name = "throw" }))),
            ("pauseBtn", Btn<PauseBtn>("Pause", t, ("_pausePanelController", pausePanel), ("_pauseSprite", new Sprite { name = "pause" }), ("_continueSprite", new Sprite { name = "continue" }))));
        Btn<ToolBtn>("Tool", t, ("panelSensetivity", sensitivityPanel));
    }

    private static GameObject HintIcon(string name, Transform parent)
    {
        // The hint icon is a plain button with five animator states and no listener; its callers
        // add the click listener.
        GameObject icon = Button(name, parent).gameObject;
        Animator(icon, Anim("Show"), Anim("Hide"), Anim("Idle"), Anim("Hiden"), Anim("WaitAnim"));
        return icon;
    }
}
