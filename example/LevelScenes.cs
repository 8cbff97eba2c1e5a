using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level scenes 1.. (the start level, then the zone levels), built as the inspector lays them
/// out. The stand-in's ground plane lies at y = 0, so the levels run Y0 below it: a pit is a real
/// fall, and PlatformCamera's fall death (below -30) can happen.
/// </summary>
static partial class LevelScenes
{
    const float Y0 = -20;

    /// <summary>
    /// GameManager.Levels: Levels[0] is the start level, scene 1; then scenes 2 to 5. The mini-game
    /// (its copter flies on jump) draws only pieces without traps: CopterController turns every
    /// TrapTriggered into a death, even one the shield would stop.
    /// </summary>
    public static readonly List<Level> Levels = new List<Level>
    {
        new Level { Name = "Start", Type = ZoneType.Japan, IsStartLevel = true },
        new Level { Name = "Ice", Type = ZoneType.Ice },
        new Level { Name = "Desert", Type = ZoneType.Desert },
        new Level { Name = "Jungle", Type = ZoneType.Jungle },
        new Level { Name = "Engine", Type = ZoneType.WH_Engine, IsMiniGame = true }
    };

    static GameObject manager, localizer;

    /// <summary>Builds the pieces and registers the level scenes; the Initializers get these prefabs.</summary>
    public static void Register(GameObject managerPrefab, GameObject localizerPrefab)
    {
        manager = managerPrefab;
        localizer = localizerPrefab;
        BuildPieces();
        for (int i = 0; i < Levels.Count; i++)
        {
            Level level = Levels[i];
            EngineHost.RegisterScene(i + 1, level.Name, () => Build(level));
        }
    }

    static void Build(Level level)
    {
        // First, so in a development start the Manager exists before the others wake.
        Initializer init = Ui.Go(null, "Initializer").AddComponent<Initializer>();
        init.Manager = manager;
        init.Localizer = localizer;

        // The pieces start at x 0, where LevelGenerator and PlayerController.CanTeleport measure the
        // level from; the intro lies before them.
        float start = level.IsStartLevel ? -40 : -30;
        LevelGenerator gen = Ui.Go(null, "Level Generator").AddComponent<LevelGenerator>();
        gen.Data = level.IsMiniGame ? bonus : data;
        gen.LastBlock = lastBlock;
        gen.Length = 10;
        gen.StartingPosition = new Vector3(0, Y0, 0);

        GameObject intro = At(null, "Intro", start, Y0);
        Floor(intro, -10, -start);
        At(null, "Respawn", start + 2, Y0).AddComponent<Respawn>();
        At(null, "Setup Player", start, Y0).AddComponent<SetupPlayerOnLoad>();
        BestScoreLabel best = At(intro, "Best Score Sign", 6, 3).AddComponent<BestScoreLabel>();
        best.label = best.gameObject.AddComponent<TextMesh>();

        // The zone trap sets: hazards overhead, only a jump meets them.
        TrapsActivator traps = At(intro, "Traps", -start - 7, 0).AddComponent<TrapsActivator>();
        traps.Japan = TrapSet(traps.gameObject, "Japan Traps", DeathType.Acid);
        traps.Ice = TrapSet(traps.gameObject, "Ice Traps", DeathType.Normal);
        traps.Desert = TrapSet(traps.gameObject, "Desert Traps", DeathType.Sand);
        traps.Jungle = TrapSet(traps.gameObject, "Jungle Traps", DeathType.Swamp);

        CameraRig(intro);

        if (level.IsStartLevel)
        {
            GameObject button = Ui.Button(null, "Start", new EventDelegate(() => GameManager.Instance.StartGame()));
            button.GetComponent<UIButton>().onClick.Add(new EventDelegate(() => button.SetActive(false)));

            GameObject debug = Ui.Go(null, "Debug");
            DebugData dd = debug.AddComponent<DebugData>();
            dd.State = Ui.Label(debug, "Debug State");
            dd.Language = Ui.Label(debug, "Debug Language");
            dd.enabled = false;
            ActivateTrigger on = Zone(intro, "Debug Trigger", 35, 1).AddComponent<ActivateTrigger>();
            on.Script = dd;
            on.disableInSeconds = 0;
        }
        if (level.IsMiniGame)
        {
            GameObject copter = At(null, "Mini Copter", start + 4, Y0 + 4);
            copter.AddComponent<CharacterController>();
            copter.AddComponent<MeshRenderer>();
            CopterController cc = copter.AddComponent<CopterController>();
            cc.DeathNormal = Effect("Copter Death");
            cc.Teleport = Effect("Copter Teleport");
        }
    }

    static GameObject TrapSet(GameObject parent, string name, DeathType death)
    {
        GameObject set = At(parent, name, 0, 0, false);
        Kill(set, name + " Hazard", 0, 2.9f, 3, 1, death);
        At(set, "Danger", -3, 3).AddComponent<TextMesh>().gameObject.AddComponent<Localize3DText>();
        return set;
    }

    /// <summary>
    /// The rig (shaken) and its camera: PlatformCamera, the Animator whose "Cutscene" state sends
    /// the cutscene's events to this object, and CutsceneManager with the props it plays.
    /// </summary>
    static void CameraRig(GameObject intro)
    {
        GameObject cam = At(Ui.Go(null, "Camera Rig"), "Main Camera", intro.transform.position.x + 6, Y0 + 2.5f);
        cam.transform.localPosition += new Vector3(0, 0, -12);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        RuntimeAnimatorController rc = new RuntimeAnimatorController { name = "Camera" };
        rc.AddState("Idle");
        rc.AddState("Cutscene");
        object[] events =
        {
            0f, "HideGUI", null, 0f, "SetupPlayerSpeed", 10f, 0.3f, "PlayStepsSound", null,
            0.6f, "PlayVerme", null, 0.6f, "PlayWormSound", null, 0.7f, "JackScared", 1,
            1.2f, "JackScared", 0, 1.2f, "PlayPietre", null, 1.2f, "PlayRockSound", null,
            1.6f, "PlayPianta", null, 1.6f, "ShowExplosion", null, 1.6f, "PlayCavo", null,
            2f, "CapturePlayer", null, 2.2f, "StartMusic", null, 2.5f, "ShowGUI", null, 2.9f, "TurnOffAnimator", null
        };
        for (int i = 0; i < events.Length; i += 3)
            rc.AddEvent("Cutscene", (float)events[i], (string)events[i + 1], events[i + 2]);
        cam.AddComponent<Animator>().runtimeAnimatorController = rc;

        PlatformCamera pc = cam.AddComponent<PlatformCamera>();
        pc.CameraData = Resources.Load<CameraData>("CameraData");
        pc.PanoramicHeight = Y0 + 3.5f;

        CutsceneManager cm = cam.AddComponent<CutsceneManager>();
        cm.Verme = Anim(At(intro, "Verme", 16, 0, false), "Verme");
        cm.Pietre = Anim(At(intro, "Pietre", 24, 4), "Pietre");
        cm.ChristmasTree = Anim(At(intro, "Christmas Tree", 28, 0), "Shake");
        cm.Cavo = Anim(At(intro, "Cavo", 32, 5), "Cavo");
        cm.Pianta = At(intro, "Pianta", 12, 0, false);
        cm.Explosion = At(intro, "Explosion", 26, 1, false);
        cm.Explosion.AddComponent<ParticleSystem>().Play();
    }
}
