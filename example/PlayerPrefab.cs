using UnityEngine;

/// <summary>
/// The player prefab: PlayerController with its effects and power-ups, SuitController, the
/// CharacterController, Animator and GroundChecker; tag Player.
/// </summary>
static partial class LevelScenes
{
    static GameObject player;

    /// <summary>GameManager.PlayerPrefab (made again after EngineHost.Reset destroyed it).</summary>
    public static GameObject PlayerPrefab
    {
        get
        {
            if (!player)
                player = BuildPlayer();
            return player;
        }
    }

    static GameObject BuildPlayer()
    {
        GameObject p = EngineHost.Prefab("Player");
        p.tag = "Player";
        CharacterController cc = p.AddComponent<CharacterController>();
        cc.ChangeShape(new Vector3(0, 0.98f, 0), 1.7f, 0.35f);
        p.AddComponent<Animator>();

        // The model faces along x; GroundChecker tilts it to the slope.
        GameObject model = Ui.Go(p, "Jack");
        model.transform.localEulerAngles = new Vector3(0, 90, 0);
        SuitController suit = p.AddComponent<SuitController>();
        suit.Jack = model.AddComponent<SkinnedMeshRenderer>();
        GameObject ball = At(model, "Ball", 0, 0);
        suit.Ball = ball.AddComponent<MeshFilter>();
        ball.AddComponent<MeshRenderer>();
        suit.Copter = At(model, "Copter", 0, 1, false);
        suit.Copter.AddComponent<MeshRenderer>();

        PlayerController pc = p.AddComponent<PlayerController>();
        pc.DeathNormal = Effect("Death Normal", 2);
        pc.DeathSwamp = Effect("Death Swamp", 2);
        pc.DeathWater = Effect("Death Water", 2);
        pc.DeathWaterJapan = Effect("Death Water Japan", 2);
        pc.DeathSand = Effect("Death Sand", 2);
        pc.DeathLava = Effect("Death Lava", 2);
        pc.DeathAcid = Effect("Death Acid", 2);
        pc.Teleport = Effect("Teleport Effect");
        pc.JumpEffect = Effect("Jump Effect", 0.5f);
        pc.Warning = Ui.Go(p, "Warning", false);
        pc.Warning.transform.localPosition = new Vector3(0, 2.5f, 0);
        pc.Magnet = PowerUp<Magnet>(p, "Magnet", "t_magnet", 6);
        pc.Shield = PowerUp<PowerUp>(p, "Shield", "t_shield", 1.2f);
        pc.GearDoubler = PowerUp<PowerUp>(p, "GearDoubler", "t_gear_doubler", 1);
        pc.MeterDoubler = PowerUp<PowerUp>(p, "MeterDoubler", "t_meter_doubler", 1);
        pc.SmokeEffect = Ui.Add<ParticleSystem>(p, "Smoke Effect");
        pc.Steps = Ui.Add<ParticleSystem>(p, "Steps");
        pc.BallAnimation = ball.AddComponent<Animation>();
        pc.BallAnimation.clip = Ui.Clip("Rolling", 0.5f);
        pc.BallAnimation.AddClip(pc.BallAnimation.clip, "Rolling");

        // On a child above the feet: a ray cast from inside the floor (the grind and roll shapes
        // sink the transform below the surface) would miss it.
        GroundChecker gc = At(p, "Ground Checker", 0, 0.3f).AddComponent<GroundChecker>();
        gc.target = model.transform;
        gc.mask = 1;
        return p;
    }

    /// <summary>An inactive power-up child with its trigger sphere; the talent lengthens it.</summary>
    static T PowerUp<T>(GameObject p, string name, string talent, float radius) where T : PowerUp
    {
        T pu = Ui.Add<T>(p, name, false);
        pu.Improvable = true;
        pu.Talent = talent;
        SphereCollider sc = pu.gameObject.AddComponent<SphereCollider>();
        sc.isTrigger = true;
        sc.radius = radius;
        sc.center = new Vector3(0, 1, 0);
        return pu;
    }
}
