using System.IO;
using Melmetra.GearJackBH;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using UnityEngine;

/// <summary>
/// Loads and writes the game's save, a JSON file in Application.persistentDataPath.
/// </summary>
public static class SaveSystem
{
    private const string FileName = "save.json";

    private static GameData data;

    private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
    {
        Formatting = Formatting.Indented,
        ObjectCreationHandling = ObjectCreationHandling.Replace,
        Converters = { new StringEnumConverter() }
    };

    private static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, FileName); }
    }

    /// <summary>
    /// The save in use; loaded on first use when InitializeOrLoad has not run yet.
    /// </summary>
    public static GameData SavedData
    {
        get
        {
            if (data == null)
                InitializeOrLoad();
            return data;
        }
    }

    public static Settings Settings { get { return SavedData.Settings; } }
    public static Player Player { get { return SavedData.Player; } }
    public static Armors Armors { get { return SavedData.Player.Armors; } }
    public static Armors Taunts { get { return SavedData.Taunts; } }
    public static GameStats Stats { get { return SavedData.Stats; } }
    public static GameInventory Inventory { get { return SavedData.Inventory; } }
    public static Talents Talents { get { return SavedData.Talents; } }
    public static Missions Missions { get { return SavedData.Missions; } }
    public static Score Score { get { return SavedData.Score; } }

    /// <summary>
    /// Reads the save file, or starts a new game when there is none.
    /// </summary>
    public static void InitializeOrLoad()
    {
        data = File.Exists(FilePath)
            ? JsonConvert.DeserializeObject<GameData>(File.ReadAllText(FilePath), settings)
            : new GameData();
    }

    public static void SaveGame()
    {
        File.WriteAllText(FilePath, JsonConvert.SerializeObject(SavedData, settings));
    }
}
