// The scene that the game's Unity scene would hold, built on the engine stand-in: blank placeholders
// for art and sound, the models, the player, the bird, the cameras, the splash, a ground, four segment
// prefabs laid out in a loop and the prefabs that the start's `put` places. Used by the tests too.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scene
{
    /// <summary>The length of a segment, from its landing point to its turn.</summary>
    public const float SegmentLength = 200;

    /// <summary>The prefabs that `put` places, by name.</summary>
    public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

    /// <summary>
    /// Reset destroys every object, and Prefabs is cleared with it, because entries from an earlier
    /// Build would still point at destroyed objects.
    /// </summary>
    public static void Build(string prefsFile)
    {
        Engine.Reset(prefsFile);
        Prefabs.Clear();

        // Drawn first, so that the fader's dark box lies under the game's screens
        GameObject camera = Make("Main Camera");
        camera.AddComponent<GameHistory>();
        camera.AddComponent<Fader>();
        MyCameraScript follow = camera.AddComponent<MyCameraScript>();

        GameObject player = Make("Player", null, new Vector3(0, .8f, 0));
        GameModel model = player.AddComponent<GameModel>();
        GUIModel gui = player.AddComponent<GUIModel>();
        gui.CurrentScreen = GUIModel.ScreenList.INTRODUCTION;
        gui.GameSkin = new GUISkin();
        gui.ButtonClickAudio = Audio("ButtonClickAudio");
        foreach (string name in new[] { "ScaterBoardAudioLoopAudio", "HitTheRoadAudio", "CoinHitAudio", "BackgrounMusic", "SwipeAudio", "CharacterHitAudio",
            "TurningLeftRightAudio", "MagicContinuous", "MagicHit", "MagnetContinuousMusic", "BirdFlyAudio", "CaveBreakAudio", "CaveBreakAfterEffectAudio" })
        {
            // Each sound is set on GameModel's public field of the same name by reflection. A name
            // that matches no public field makes GetField return null, and SetValue then throws.
            typeof(GameModel).GetField(name).SetValue(model, Audio(name));
        }

        // With the player at y 0.8, the graphics sit at world y -0.2.
        model.PlayerGraphics = Make("PlayerGraphics", player, new Vector3(0, -1, 0));
        model.PlayerGraphics.AddComponent<Animation>();
        model.KidMesh = Make("KidMesh", model.PlayerGraphics);
        model.KidMesh.AddComponent<Renderer>();
        model.PlayerBodyMaterial = new Material("PlayerBody");
        model.PlayerBodyMaterialTransparent = new Material("PlayerBodyTransparent");
        // The body box is centred at world y 0.8 - 1 + 0.5 = 0.3 and spans 0.05 to 0.55. It clears
        // the ground box, which spans -1 to 0, so no contact fires at the start.
        model.PlayerCollidorObject = Make("Collidors", model.PlayerGraphics, new Vector3(0, .5f, 0));
        model.PlayerCollidorObject.layer = 9;
        model.PlayerCollidorObject.AddComponent<Collider>().size = new Vector3(1, .5f, 1);
        model.PlayerCollidorObject.AddComponent<PlayerBodySense>();
        // This box shares the Player root with the body box, and contacts between colliders of one
        // root are skipped, so the two never trigger each other.
        GameObject sucktioner = Make("Sucktioner", player);
        sucktioner.layer = 9;
        // The box reaches 10 metres to each side in x and z and 2 up or down from the player's
        // centre.
        sucktioner.AddComponent<Collider>().size = new Vector3(20, 4, 20);
        model.SensorsPosition = Make("SensorsPosition", player).transform;
        model.PlayerSensors = new[] { Make("Sensor", model.SensorsPosition.gameObject).transform };
        model.JetEngine = Make("JetEngine", player).AddComponent<ParticleSystem>();
        model.SkateSparking = Make("SkateSparking", player).AddComponent<ParticleSystem>();
        model.FakeGraphics = Prefab("FakeGraphics", "FakePlayer");
        model.CaveBreakParticles = Prefab("CaveBreakParticles", "Untagged");
        model.CaveBreakParticles.AddComponent<ParticleSystem>();
        model.CaveBreakAfterEffectParticles = Prefab("CaveBreakAfterEffectParticles", "Untagged");
        model.CaveBreakAfterEffectParticles.AddComponent<ParticleSystem>();
        model.SkyBoxMaterial = new Material("SkyBox");

        model.BirdDefaultPosition = Make("BirdDefaultPosition", player, new Vector3(0, 20, -10));
        model.PlayerHandposition = Make("PlayerHandposition", player, new Vector3(0, 1.5f, 0));
        // The bird starts at its default spot, 20 up and 10 behind the player.
        model.BirdGraphics = Make("BirdGraphics", player, model.BirdDefaultPosition.transform.localPosition);
        model.BirdGraphics.AddComponent<Bird>();

        model.PlayerCamera = camera;
        // The rig holds the camera's target point 3 up and 6 behind the player. The follow script
        // on the main camera reads that point through CameraPosition.
        GameObject rig = Make("CameraRig", player, new Vector3(0, 3, -6));
        rig.AddComponent<MyCameraScript1>();
        model.PlayerCameraPosition = new[] { Make("CameraPosition", rig).transform };
        follow.CameraPosition = model.PlayerCameraPosition[0];
        follow.CameraLookAtPosition = Make("CameraLookAtPosition", player, new Vector3(0, 1, 10)).transform;

        GameObject splash = Make("SplashContent");
        // Program prints the first live TextMesh it finds, which at the start is this loading
        // text.
        splash.AddComponent<LoadingScript>().LoadingText = splash.AddComponent<TextMesh>();

        // The ground's top face lies at y 0: the centre is at -0.5 and the box is 1 high.
        Make("Ground", null, new Vector3(0, -.5f, 0)).AddComponent<Collider>().size = new Vector3(10000, 1, 10000);

        // Each segment turns right onto the next; the fourth leads back onto the first
        GameObject[] sets = Enumerable.Range(0, 3).Select(i => Prefab("ObstacleSet" + i, "Untagged")).ToArray();
        // Segment i is turned 90·i degrees. Segment 0 runs from the origin along +z to its turn at
        // z 200. Segment 1 starts at (0,0,200) and runs along +x. Segment 2 starts at (200,0,200)
        // and runs along -z. Segment 3 starts at (200,0,0) and runs along -x, back to the origin.
        Vector3[] starts = { new Vector3(0, 0, 0), new Vector3(0, 0, SegmentLength), new Vector3(SegmentLength, 0, SegmentLength), new Vector3(SegmentLength, 0, 0) };
        model.Segments = new List<GameObject>();
        for (int i = 0; i < 4; i++)
        {
            // The segments are prefabs and so are inactive. FindGameObjectsWithTag finds only live
            // objects, so these four stay out of Program's segment list; only placed copies appear
            // there.
            GameObject segment = Prefab("Segment" + i, "Segment");
            segment.transform.position = starts[i];
            segment.transform.eulerAngles = new Vector3(0, 90 * i, 0);
            SegmentProperties properties = segment.AddComponent<SegmentProperties>();
            properties.SegmentNumber = i;
            properties.AvailableTurnDirection = Direction.RIGHT;
            properties.PlayerLandingPoint = Make("PlayerLandingPoint", segment).transform;
            // The turn point lies SegmentLength ahead in the segment's own frame, so its world
            // position follows the segment's rotation.
            properties.TurnActivator = Make("TurnActivator", segment, new Vector3(0, 0, SegmentLength)).transform;
            ObstacleSets obstacles = segment.AddComponent<ObstacleSets>();
            obstacles.Sets = sets;
            // Only segment 0 is a tutorial segment.
            obstacles.IsTutorialSegment = i == 0;
            model.Segments.Add(segment);
        }

        foreach (string name in new[] { "GoldCoin", "Magnet", "TeleportPower", "CaveFense", "Obstacle", "FinishingLine", "SwipeActivator",
            "TurnActivator", "SegmentGenerator", "GravityActivator", "TutorialJump", "TutorialDoubleTap", "TutorialFinish" })
        {
            // Names that start with "Tutorial" share the tag "Tutorial"; every other prefab is
            // tagged with its own name. Each one gets a box collider.
            Prefab(name, name.StartsWith("Tutorial") ? "Tutorial" : name).AddComponent<Collider>();
        }
        Prefabs["GoldCoin"].AddComponent<GoldCoin>();
        Prefabs["Magnet"].AddComponent<Magnet>();
        // The waypoints are children of the prefab. When a copy is placed, its WayPoints field is
        // remapped to the copy's own children, so they move and turn with it.
        Prefabs["TeleportPower"].AddComponent<TeleportPower>().WayPoints = new[] { new Vector3(0, 6, 20), new Vector3(0, 8, 50), new Vector3(0, 6, 80), new Vector3(0, 1, 100) }
            .Select(at => Make("WayPoint", Prefabs["TeleportPower"], at).transform).ToArray();
        Prefabs["CaveFense"].AddComponent<CaveFense>().DestinationSegmentId = 2;
        Prefabs["CaveFense"].AddComponent<Renderer>();
    }

    static GameObject Make(string name, GameObject parent = null, Vector3 at = default)
    {
        GameObject made = new GameObject(name);
        // Setting the parent keeps the world position, and the next line then overwrites the local
        // one, so `at` is always relative to the parent. For example, Make("X", player, (0,1,0))
        // ends up 1 above the player.
        made.transform.parent = parent?.transform;
        made.transform.localPosition = at;
        made.transform.localRotation = Quaternion.identity;
        return made;
    }

    static GameObject Audio(string name)
    {
        GameObject made = Make(name);
        made.AddComponent<AudioSource>();
        return made;
    }

    /// <summary>An inactive object, as a prefab stands outside the scene.</summary>
    static GameObject Prefab(string name, string tag)
    {
        GameObject made = Make(name);
        made.tag = tag;
        // An inactive prefab gets no Start, Update or OnGUI calls and is never found by Find.
        made.SetActive(false);
        // The assignment returns the object it stores, so the new prefab is registered and
        // returned in one step.
        return Prefabs[name] = made;
    }
}
