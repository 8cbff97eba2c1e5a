/*
 * Builds every level-piece prefab and the closing block, and fills the shared LevelData lists that
 * Build in LevelScenes.cs hands to LevelGenerator. BuildPieces runs each piece's lambda through
 * Piece, which records a LevelElement only after the lambda has finished its prefab. The small
 * helpers stack on one another: At places an object, Box adds a collider to it, and Zone, Floor,
 * Slope and Kill shape that box. Pickup, Ride and Effect build on At, Zone and Anim. items must be
 * loaded before the first Pickup, and data must exist before the first Piece; bonus is filtered
 * out of data only after all pieces are added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level pieces: prefabs laid along x from 0 to their Size, floor tops at local y = 0. Between
/// them they hold every level script; LevelData lists them with their difficulty and rarity.
/// </summary>
static partial class LevelScenes
{
    /// <summary>
    /// Short aliases for the enum values, so each Piece call states its size, difficulty and rarity
    /// on one line.
    /// </summary>
    const GameDifficulty E = GameDifficulty.Easy, M = GameDifficulty.Medium, H = GameDifficulty.Hard, I = GameDifficulty.Impossible;
    const ItemRarity C = ItemRarity.Common, U = ItemRarity.Uncommon, R = ItemRarity.Rare, X = ItemRarity.Epic;

    /// <summary>
    /// data holds every piece and bonus only the trap-free subset. Both are rebuilt on each
    /// BuildPieces call, and Build in LevelScenes.cs reads them.
    /// </summary>
    static LevelData data, bonus;
    /// <summary>
    /// The 80-wide block that Build passes to LevelGenerator.LastBlock.
    /// </summary>
    static GameObject lastBlock;
    /// <summary>
    /// Pickup reads items.Items[item].Name, so this must be set before any piece that places a
    /// pickup.
    /// </summary>
    static ItemData items;

    /// <summary>Item indices in Items.json.</summary>
    const int Gear = 0, Star = 1, Key = 2, Rift = 3, MagnetItem = 4, ShieldItem = 5, GearX2 = 6, MeterX2 = 7, Token = 8, BigGear = 9;

    static void BuildPieces()
    {
        items = Resources.Load<ItemData>("Items");
        // A fresh list on each call, so running BuildPieces again replaces the elements instead of
        // appending duplicates.
        data = new LevelData { name = "LevelData", LevelElements = new List<LevelElement>() };

        Piece("Gears", 30, E, C, p =>
        {
            Floor(p, 0, 30);
            // Five gears at x 4, 6, 8, 10 and 12, each 1 above the floor.
            for (int i = 0; i < 5; i++)
                Pickup(p, 4 + 2 * i, 1, Gear);
            Pickup(p, 15, 2.5f, BigGear);
            GameObject coins = Zone(p, "Coins Block", 23, 6, 3);
            coins.AddComponent<CoinsBlock>();
            // The zone is centred at y 1.5, so local y -1 puts the coins 0.5 above the floor, at x
            // offsets -2.25, -0.75, 0.75 and 2.25: four coins spaced 1.5 apart within the 6-wide
            // zone.
            for (int i = 0; i < 4; i++)
                At(coins, "Coin", 1.5f * i - 2.25f, -1).AddComponent<MeshRenderer>();
            At(p, "Danger Sign", 2, 2.5f).AddComponent<TextMesh>().gameObject.AddComponent<Localize3DText>();
            At(p, "Flowers", 8, 0).AddComponent<DisableOnLowQuality>();
            GameObject tree = At(p, "Tree", 19, 0);
            tree.AddComponent<MeshRenderer>();
            // The trigger at x 17 stands 2 before the tree it targets at x 19.
            Zone(p, "Tree Alpha", 17, 1).AddComponent<AlphaTrigger>().Target = tree;
            PlayAudioOnTrigger birds = Zone(p, "Birds", 10, 1).AddComponent<PlayAudioOnTrigger>();
            birds.Audio = new AudioClip { name = "Birds" };
        });

        Piece("Pickups", 40, E, U, p =>
        {
            Floor(p, 0, 40);
            int[] kinds = { Star, Key, MagnetItem, ShieldItem, GearX2, MeterX2, Token };
            // Seven kinds spaced 4.5 apart, from x 5 to 5 + 4.5 × 6 = 32, which leaves room before
            // the gear at 37.
            for (int i = 0; i < kinds.Length; i++)
                Pickup(p, 5 + 4.5f * i, 1, kinds[i]);
            Pickup(p, 37, 1, Gear).Randomize = true;
        });

        Piece("Hill", 40, E, C, p =>
        {
            // The climb rises 4 over 19 (about 11.9 degrees) and the descent drops 4 over 11
            // (about 20 degrees), matching the gentle and grinding slopes that Slope describes.
            Slope(p, 0, 0, 19, 4);
            Floor(p, 19, 21, 4);
            Slope(p, 21, 4, 32, 0);
            Floor(p, 32, 40);
            ZoomTrigger zoom = Zone(p, "Zoom", 2, 1).AddComponent<ZoomTrigger>();
            zoom.Zoom = 45;
            zoom.Offset = new Vector3(3, 1, 0);
            // Placed at 34, two past the foot of the descent at 32.
            Zone(p, "Reset Zoom", 34, 1).AddComponent<ResetZoomTrigger>().Delay = 0.5f;
            // Centred over the plateau from 19 to 21, one above its top at 4.
            Pickup(p, 20, 5, Gear);
        });

        Piece("Cliff", 30, E, U, p =>
        {
            // The climb rises 3.5 over 16.5, about 12 degrees. The plateau then ends at x 20 with
            // a 3.5 drop to the floor.
            Slope(p, 0, 0, 16.5f, 3.5f);
            Floor(p, 16.5f, 20, 3.5f);
            Floor(p, 20, 30);
            // Both landing zones are 6 high, so they reach from the floor up past the plateau
            // edge, where the falling player passes.
            ShakeTrigger shake = Zone(p, "Landing Shake", 22, 1, 6).AddComponent<ShakeTrigger>();
            shake.Power = new Vector3(1, 0.5f, 0);
            shake.Duration = 0.5f;
            PlayAudioOnTrigger thud = Zone(p, "Landing Sound", 21, 1, 6).AddComponent<PlayAudioOnTrigger>();
            thud.Effect = SoundEffect.Impact;
            thud.Delay = 0.2f;
        });

        Piece("Pit", 30, E, C, p =>
        {
            Floor(p, 0, 12);
            // The floor is missing from 12 to 17, and the water below is 5 wide, centred at 14.5,
            // which covers exactly that gap.
            Floor(p, 17, 30);
            DeathTrigger water = Kill(p, "Water", 14.5f, -2, 5, 1, DeathType.Water);
            water.DeathPrefab = Effect("Splash");
            water.SpawnPoint = At(p, "Splash Point", 14.5f, -1.5f).transform;
            // The gears sit at x 12.5, 14.5 and 16.5 with heights 1.5, 2.5 and 1.5, an arc over
            // the gap.
            for (int i = 0; i < 3; i++)
                Pickup(p, 12.5f + 2 * i, i == 1 ? 2.5f : 1.5f, Gear);
        });

        Piece("Abyss", 30, M, U, p =>
        {
            // A 6-wide gap from 12 to 18, with the bird centred above it at x 15.
            Floor(p, 0, 12);
            Floor(p, 18, 30);
            GameObject bird = At(p, "Bird", 15, 4);
            SmartTrigger fly = Zone(p, "Bird Trigger", 6, 1).AddComponent<SmartTrigger>();
            fly.Action = TriggerAction.Animate;
            fly.AnimationTarget = Anim(bird, "Perch", "Fly");
            fly.AnimationSpeed = 1.2f;
            fly.SetAnimation = true;
            fly.AnimationName = "Fly";
            fly.PlaySound = true;
            fly.SetStat = true;
            fly.StatName = "birds";
            // This switch fires on Start rather than on contact, and its target is created
            // inactive.
            SmartTrigger lights = At(p, "Lights Switch", 0, 0).AddComponent<SmartTrigger>();
            lights.TriggerOn = TriggerOn.Start;
            lights.GameObjectTarget = At(p, "Lights", 12, 3, false);
            SmartTrigger sign = Zone(p, "Sign Trigger", 4, 1).AddComponent<SmartTrigger>();
            sign.TriggerOn = TriggerOn.Exit;
            sign.Action = TriggerAction.Deactivate;
            sign.GameObjectTarget = At(p, "Jump Sign", 10, 2);
        });

        Piece("Tunnel", 40, M, C, p =>
        {
            Floor(p, 0, 40);
            GameObject press = At(p, "Press", 9, 3);
            press.AddComponent<MeshRenderer>();
            press.AddComponent<AudioSource>().clip = new AudioClip { name = "Press" };
            Animation pa = Anim(press, "Press-Close");
            // The clip's length is set here instead of the 1 s that Anim gives, so the PlaySound
            // event at 0.5 falls inside the 0.8 s clip.
            pa.clip.length = 0.8f;
            pa.clip.AddEvent(new AnimationEvent { time = 0.5f, functionName = "PlaySound" });
            press.AddComponent<Press>().Speed = 1.5f;
            PlayAnimationOnTrigger close = Zone(p, "Press Trigger", 3, 1).AddComponent<PlayAnimationOnTrigger>();
            close.anim = pa;
            close.animName = "Press-Close";
            // The zone is 12 wide, spanning x 12 to 24, and 2 high. The roof at 1.6 and the gear
            // at 0.5 both lie within it.
            Zone(p, "Tunnel", 18, 12).AddComponent<DeathZone>().Death = DeathType.Normal;
            At(p, "Tunnel Roof", 18, 1.6f).AddComponent<MeshRenderer>();
            Pickup(p, 18, 0.5f, Gear);
        });

        Piece("Sneak", 40, M, U, p =>
        {
            Floor(p, 0, 40);
            // A trigger box, 6 by 2, centred on the 4-wide sneak zone (x 15 to 19). It starts
            // inactive.
            GameObject monster = Box(p, "Monster", 17, 1, 6, 2, true);
            monster.SetActive(false);
            monster.AddComponent<DeathTrigger>().Death = DeathType.Monster;
            SneakZone zone = Zone(p, "Sneak Zone", 17, 4).AddComponent<SneakZone>();
            zone.Death = DeathType.Monster;
            zone.SoundEffect = SoundEffect.Monster;
            zone.Target = Anim(monster, "Lurk", "Attack", "Idle");
            zone.ActiveAnimation = "Lurk";
            zone.TriggeredAnimation = "Attack";
            zone.FinalIdleAnimation = "Idle";
            zone.Signal = At(p, "Sneak Sign", 9, 2);
        });

        Piece("Worm", 30, H, U, p =>
        {
            Floor(p, 0, 30);
            // The zone is 1 high and centred at y 0.5, so the worm child at local -1 sits at y
            // -0.5, below the floor top.
            WormTrap worm = Zone(p, "Worm Trap", 15, 1.5f, 1).AddComponent<WormTrap>();
            worm.Target = Anim(At(worm.gameObject, "Worm", 0, -1), "Idle", "Triggered");
            PlayAnimationOnTrigger crow = Zone(p, "Crow Trigger", 5, 1).AddComponent<PlayAnimationOnTrigger>();
            // mecanim is set, so this trigger drives the crow's Animator state instead of a legacy
            // Animation.
            crow.mecanim = true;
            crow._animator = At(p, "Crow", 12, 5).AddComponent<Animator>();
            crow.stateName = "Fly";
        });

        Piece("Cart", 50, M, R, p =>
        {
            Floor(p, 0, 8);
            Floor(p, 40, 50);
            // The trigger stands at x 6 and the clip moves the Anchor 34 along, to x 40, where the
            // far floor begins.
            CartSliding cart = Ride<CartSliding>(p, "Cart", 34, 0, "Cart", 2.5f);
            cart.Anim = cart.GetComponent<Animation>();
            cart.Anchor = cart.transform.Find("Anchor");
            cart.Sprite = At(cart.gameObject, "Cart Sign", 0, 2.5f);
            cart.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "Cart" };
        });

        Piece("Cable", 50, H, R, p =>
        {
            Floor(p, 0, 8);
            Floor(p, 38, 50);
            // The Anchor ends at x 6 + 32 = 38, the start of the far floor.
            CableSliding cable = Ride<CableSliding>(p, "Cable", 32, -2, "Move", 2);
            cable.Anim = cable.GetComponent<Animation>();
            cable.Anchor = cable.transform.Find("Anchor");
            // LevelClipMotion records localPosition in its Start, so this override becomes the
            // base the offset is added to. The Anchor moves from local (0, 1.5) to (32, -0.5).
            cable.Anchor.localPosition = new Vector3(0, 1.5f, 0);
            cable.Sprite = At(cable.gameObject, "Cable Sign", 0, 3.5f);
        });

        Piece("Slide", 40, E, R, p =>
        {
            Floor(p, 0, 8);
            Floor(p, 30, 40);
            // The Anchor ends at x 30, where the far floor resumes, raised by 0.5.
            TrickSliding slide = Ride<TrickSliding>(p, "Slide", 24, 0.5f, "Slide", 1.5f);
            slide.Anim = slide.GetComponent<Animation>();
            slide.Anchor = slide.transform.Find("Anchor");
            slide.AnimName = "Slide";
            slide.StatsName = "slides";
            slide.Speed = 1.2f;
            slide.Sprite = At(slide.gameObject, "Slide Sign", 0, 2.5f);
            Pickup(p, 36, 1, Rift);
        });

        Piece("Trick", 40, E, R, p =>
        {
            Floor(p, 0, 10);
            Floor(p, 30, 40);
            Trick trick = Zone(p, "Trick", 8, 1, 4).AddComponent<Trick>();
            trick.Sprite = At(trick.gameObject, "Trick Sign", 0, 2.5f);
            // The path rises from the trigger at x 8 to a peak of 6 at x 22. It lands at x 31,
            // just past the floor restart at 30.
            trick.Path = new Transform[]
            {
                At(p, "Path 0", 8, 0).transform, At(p, "Path 1", 14, 5).transform,
                At(p, "Path 2", 22, 6).transform, At(p, "Path 3", 31, 0.5f).transform
            };
            trick.Duration = 1.5f;
            trick.SlowDown = 0.5f;
            trick.SlowDownDelay = 0.3f;
            // Placed on the peak path point, (22, 6).
            Pickup(p, 22, 6, Star);
        });

        Piece("Volcano", 40, H, U, p =>
        {
            Floor(p, 0, 40);
            // The box spans y 0 to 3. Its collider is switched off below, and VolcanSprout holds a
            // reference to it.
            GameObject sprout = Box(p, "Sprout", 20, 1.5f, 2, 3, true);
            sprout.AddComponent<MeshRenderer>();
            sprout.AddComponent<DeathTrigger>().Death = DeathType.Lava;
            VolcanSprout vs = sprout.AddComponent<VolcanSprout>();
            vs.Particles = sprout.AddComponent<ParticleSystem>();
            vs.Collider = sprout.GetComponent<Collider>();
            vs.Collider.enabled = false;
            At(p, "Steam", 20, 3).AddComponent<DisableAfterSeconds>().seconds = 3;
            // Centred 0.6 up with 1.2 height, so it rests on the floor. It starts inactive, and
            // its gravity is off until OnRendererVisibility turns it on.
            GameObject rock = Box(p, "Rolling Stone", 36, 0.6f, 1.2f, 1.2f);
            rock.SetActive(false);
            rock.AddComponent<MeshRenderer>();
            rock.AddComponent<Rigidbody>().useGravity = false;
            rock.AddComponent<RollingStoneForce>().Direction = new Vector3(-1, -0.1f, 0);
            rock.AddComponent<OnRendererVisibility>().EnableGravity = true;
            rock.AddComponent<DeathTrigger>().IsSolid = true;
            // The trigger at x 4 activates the stone, which waits at x 36, and sets
            // disableInSeconds to 8.
            ActivateTrigger rolling = Zone(p, "Stone Trigger", 4, 1).AddComponent<ActivateTrigger>();
            rolling.Target = rock;
            rolling.disableInSeconds = 8;
        });

        Piece("Breakable", 30, I, X, p =>
        {
            Floor(p, 0, 30);
            // solid is true, so the wall's box is a blocking collider rather than a trigger.
            DeathTrigger wall = Kill(p, "Wall", 10, 0.6f, 1, 1.2f, DeathType.Normal, true);
            DestroyIfTalent breaker = wall.gameObject.AddComponent<DestroyIfTalent>();
            breaker.Talent = "t_breaker";
            breaker.Particles = Effect("Debris");
            breaker.DestroyScript = wall;
            DeathTrigger spikes = Kill(p, "Spikes", 18, 0.3f, 1.5f, 0.6f, DeathType.Normal);
            DisableIfTalent disarm = spikes.gameObject.AddComponent<DisableIfTalent>();
            disarm.Talent = "t_disarm";
            disarm.Object = At(p, "Disarmed Sign", 18, 2, false);
            disarm.Collider = spikes.GetComponent<Collider>();
            disarm.Behaviour = spikes;
            TalentTrigger secret = Zone(p, "Explorer Trigger", 23, 1).AddComponent<TalentTrigger>();
            secret.TalentName = "t_explorer";
            // The star starts inactive and is the object TalentTrigger is given as its target.
            secret.GameObjectTarget = Pickup(p, 26, 1.5f, Star).gameObject;
            secret.GameObjectTarget.SetActive(false);
        });

        // None of these six pieces builds a Kill or a DeathTrigger, which is what keeps them out
        // of the copter's trap deaths.
        string[] safe = { "Gears", "Pickups", "Hill", "Cliff", "Slide", "Trick" };
        // Pieces are matched by comparing each prefab's name against the list.
        bonus = new LevelData { name = "Bonus", LevelElements = data.LevelElements.FindAll(e => Array.IndexOf(safe, e.Prefab.name) >= 0) };

        lastBlock = EngineHost.Prefab("Last Block");
        // An 80-wide floor with six gears at x 10 to 30, spaced 4 apart.
        Floor(lastBlock, 0, 80);
        for (int i = 0; i < 6; i++)
            Pickup(lastBlock, 10 + 4 * i, 1, Gear);
    }

    static void Piece(string name, int size, GameDifficulty difficulty, ItemRarity rarity, Action<GameObject> build)
    {
        GameObject p = EngineHost.Prefab(name);
        // Size is recorded as given, not measured. Each call in BuildPieces passes the x where its
        // last floor ends.
        build(p);
        data.LevelElements.Add(new LevelElement { Prefab = p, Size = size, Difficulty = difficulty, Rarity = rarity });
    }

    /// <summary>A new object at (x, y) in its parent's space (Ui.Go keeps the world place instead).</summary>
    static GameObject At(GameObject parent, string name, float x, float y, bool active = true)
    {
        GameObject go = Ui.Go(parent, name, active);
        // The rotation is reset too, so a child placed in a rotated parent starts aligned with
        // that parent.
        go.transform.localPosition = new Vector3(x, y, 0);
        go.transform.localRotation = Quaternion.identity;
        return go;
    }

    /// <summary>A box collider centred at (x, y), w by h, 4 deep.</summary>
    static GameObject Box(GameObject parent, string name, float x, float y, float w, float h, bool trigger = false)
    {
        GameObject go = At(parent, name, x, y);
        BoxCollider b = go.AddComponent<BoxCollider>();
        // The 4 is the depth along z; w and h span x and y.
        b.size = new Vector3(w, h, 4);
        b.isTrigger = trigger;
        return go;
    }

    /// <summary>A trigger standing on the floor at x, w wide and h high.</summary>
    static GameObject Zone(GameObject parent, string name, float x, float w, float h = 2)
    {
        // Centring at h / 2 puts the bottom at y 0. For example, h 3 gives a centre of 1.5.
        return Box(parent, name, x, h / 2, w, h, true);
    }

    static void Floor(GameObject parent, float from, float to, float top = 0)
    {
        // A box 1 thick, centred 0.5 below top. For example, Floor(p, 19, 21, 4) gives a 2-wide
        // box centred at (20, 3.5).
        Box(parent, "Floor", (from + to) / 2, top - 0.5f, to - from, 1);
    }

    /// <summary>
    /// A tilted solid box whose top runs from (ax, ay) to (bx, by). Going down at 20 degrees grinds;
    /// the way up is 12 degrees, gentle enough that a jump onto it lands on it.
    /// </summary>
    static void Slope(GameObject parent, float ax, float ay, float bx, float by)
    {
        float dx = bx - ax, dy = by - ay, len = (float)Math.Sqrt(dx * dx + dy * dy);
        // The centre is shifted half the thickness along the downward normal (dy/len, -dx/len), so
        // the top face lies on the line. For the Hill climb, dx 19 and dy 4 give len ≈ 19.42 and a
        // shift of (0.10, -0.49).
        GameObject go = Box(parent, "Slope", (ax + bx) / 2 + dy / len * 0.5f, (ay + by) / 2 - dx / len * 0.5f, len, 1);
        // Atan2 gives the slope's angle, for example atan2(4, 19) ≈ 11.9 degrees.
        go.transform.localRotation = Quaternion.Euler(0, 0, (float)(Math.Atan2(dy, dx) * 180 / Math.PI));
    }

    static DeathTrigger Kill(GameObject parent, string name, float x, float y, float w, float h, DeathType death, bool solid = false)
    {
        // A solid killer is a blocking collider; otherwise the box is a trigger.
        DeathTrigger d = Box(parent, name, x, y, w, h, !solid).AddComponent<DeathTrigger>();
        d.Death = death;
        d.IsSolid = solid;
        return d;
    }

    /// <summary>A legacy Animation holding the named clips (1 s each), the first as default.</summary>
    static Animation Anim(GameObject go, params string[] clips)
    {
        Animation a = go.AddComponent<Animation>();
        // Clips wait for a trigger to play them instead of starting when the object loads.
        a.playAutomatically = false;
        foreach (string c in clips)
            a.AddClip(Ui.Clip(c, 1), c);
        // clips[0] is read directly, so calling Anim with no names throws
        // IndexOutOfRangeException.
        a.clip = a.GetClip(clips[0]);
        return a;
    }

    /// <summary>A pickup of Items.json item `item` on layer 16, with its _Sprite's Rotate and Bounce clips.</summary>
    static Collectable Pickup(GameObject parent, float x, float y, int item)
    {
        // The item index must be within items.Items, and the object's name comes from that entry.
        GameObject go = At(parent, "Item " + items.Items[item].Name, x, y);
        go.layer = 16;
        go.AddComponent<SphereCollider>().isTrigger = true;
        Collectable c = go.AddComponent<Collectable>();
        c.Collectables = items;
        c.ItemType = item;
        c._Sprite = At(go, "_Sprite", 0, 0).AddComponent<SpriteRenderer>();
        c._Sprite.sprite = new Sprite { name = "Empty" };
        Anim(c._Sprite.gameObject, "Rotate", "Bounce");
        return c;
    }

    /// <summary>
    /// A ride: its trigger at x = 6 with the Animation (clip `clip`, `seconds` long) and an Anchor
    /// that the clip carries by (dx, dy).
    /// </summary>
    static T Ride<T>(GameObject parent, string name, float dx, float dy, string clip, float seconds) where T : Component
    {
        // The ride trigger is 1 wide and 3 high at x 6, centred at y 1.5.
        GameObject ride = Zone(parent, name, 6, 1, 3);
        Animation a = Anim(ride, clip);
        // This overrides the 1 s length that Anim set.
        a.clip.length = seconds;
        // Local y -1.5 is the zone's bottom, at floor level. While the clip plays, LevelClipMotion
        // adds Offset scaled by normalizedTime to this start.
        LevelClipMotion motion = At(ride, "Anchor", 0, -1.5f).AddComponent<LevelClipMotion>();
        motion.Anim = a;
        motion.Offset = new Vector3(dx, dy, 0);
        // The ride component is added last. Callers then look up the Animation and the Anchor
        // through GetComponent and Find.
        return ride.AddComponent<T>();
    }

    /// <summary>An effect prefab: particles that switch off after `seconds` (a Spawner copy is then free again).</summary>
    static GameObject Effect(string name, float seconds = 1.5f)
    {
        GameObject e = EngineHost.Prefab(name);
        // The particles start playing, and DisableAfterSeconds switches the object off after
        // seconds.
        e.AddComponent<ParticleSystem>().Play();
        e.AddComponent<DisableAfterSeconds>().seconds = seconds;
        return e;
    }
}
