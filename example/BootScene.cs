/*
 * Prepares the launch objects once: Register fills the Manager prefab with Setup, GameManager, the
 * managers and the GUI, registers scene 0, and passes the finished prefab to the level scenes.
 * Scene 0's Build reads the static Manager field, so Register must run before that scene loads.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// Scene 0 "Boot": a copy of the Manager prefab (Setup first on its root, GameManager and the
/// managers as children, the GUI) and the "Play" button that loads the start level.
/// </summary>
static class BootScene
{
    /// <summary>The Manager prefab of the current launch (the level scenes' Initializer uses it).</summary>
    public static GameObject Manager;
    /// <summary>
    /// The level scenes' player prefab. It has to be set before BuildManager runs, because
    /// GameManager.PlayerPrefab is copied from it.
    /// </summary>
    public static GameObject Player;

    public static void Register()
    {
        // Player is assigned before BuildManager runs. Swapping these lines would give GameManager
        // the field's previous value.
        Player = LevelScenes.PlayerPrefab;
        Manager = BuildManager(EngineHost.Prefab("Manager"));
        EngineHost.RegisterScene(0, "Boot", Build);
        LevelScenes.Register(Manager, EngineHost.Prefab("Localizer"));
    }

    static void Build()
    {
        // Each load of scene 0 clones the prepared prefab at the origin. The Play button targets
        // LoadGame on the GUIManager found among the clone's children.
        GameObject manager = (GameObject)Object.Instantiate(Manager, Vector3.zero, Quaternion.identity);
        Ui.Button(null, "Play", Ui.D(manager.GetComponentInChildren<GUIManager>(), "LoadGame"));
    }

    static GameObject BuildManager(GameObject root)
    {
        root.tag = "Manager";
        Setup setup = root.AddComponent<Setup>();
        setup.AndroidStore = AndroidStore.GooglePlay;
        root.AddComponent<DontDestroyOnLoad>();
        GameManager gm = root.AddComponent<GameManager>();
        gm.AndroidStore = AndroidStore.GooglePlay;
        gm.PlayerPrefab = Player;
        gm.Levels = LevelScenes.Levels;

        Database db = Ui.Add<Database>(root, "Database");
        db.TalentData = (TalentData)Resources.Load("Talents", typeof(TalentData));
        db.CostumeData = (CostumeData)Resources.Load("Costumes", typeof(CostumeData));
        db.TauntData = (TauntData)Resources.Load("Taunts", typeof(TauntData));
        db.MissionData = (MissionData)Resources.Load("Missions", typeof(MissionData));
        Ui.Add<InputManager>(root, "InputManager");
        Ui.Add<ScoreManager>(root, "ScoreManager");

        AudioManager audio = Ui.Add<AudioManager>(root, "AudioManager");
        // Every public AudioSource field gets its own AudioSource on the AudioManager object, and
        // every public AudioClip field gets a new clip named after the field, so none of them is
        // left null.
        foreach (FieldInfo f in typeof(AudioManager).GetFields())
        {
            if (f.FieldType == typeof(AudioSource))
                f.SetValue(audio, audio.gameObject.AddComponent<AudioSource>());
            else if (f.FieldType == typeof(AudioClip))
                f.SetValue(audio, new AudioClip { name = f.Name });
        }
        // BGM and BGS are two of those AudioSource fields. Both loop, and their clips are named
        // Music and Ambience.
        audio.BGM.loop = audio.BGS.loop = true;
        audio.BGM.clip = new AudioClip { name = "Music" };
        audio.BGS.clip = new AudioClip { name = "Ambience" };

        Ui.Add<MissionManager>(root, "MissionManager");
        Ui.Add<SocialManager>(root, "SocialManager");
        Ui.Add<EveryplayManager>(root, "EveryplayManager");
        Ui.Add<UnityADSManager>(root, "UnityADSManager");
        // The GUI builder gets the Setup so it can store the talents, costumes and taunts windows
        // on it.
        GuiBuilder.Build(root, setup);
        return root;
    }
}
