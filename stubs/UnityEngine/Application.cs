// Stand-in for the Unity engine's Application, SystemLanguage, Debug, Screen, SystemInfo, QualitySettings
// and Handheld (the engine itself is not rebuilt; a development build on one fixed device).
using System.IO;

namespace UnityEngine
{
    public enum SystemLanguage { English }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>Loads at the end of the frame: what isn't kept is destroyed, the registered scene built.</summary>
        public static void LoadLevel(int index) { EngineHost.RequestLoad(index, null); }
        public static void LoadLevel(string name) { EngineHost.RequestLoad(-1, name); }

        public static void Quit() { EngineHost.QuitRequested = true; }

        public static void OpenURL(string url) { EngineHost.Print("[Application] OpenURL(" + url + ")"); }

        /// <summary>EngineHost.PersistentDataPath (created when missing).</summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(EngineHost.PersistentDataPath);
                return EngineHost.PersistentDataPath;
            }
        }

        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
    }

    /// <summary>Log lines go through EngineHost.Print.</summary>
    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object message) { EngineHost.Print(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Log("[Warning] " + message); }
        public static void LogError(object message) { Log("[Error] " + message); }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "Stand-in device"; } }
        public static string operatingSystem { get { return "Android OS (stand-in)"; } }
        public static int systemMemorySize { get { return 2048; } }
        public static int graphicsMemorySize { get { return 512; } }
    }

    /// <summary>Level 2 of 0 (lowest) to 5.</summary>
    public static class QualitySettings
    {
        public static int GetQualityLevel() { return 2; }
    }

    public static class Handheld
    {
        public static void Vibrate() { EngineHost.Print("[Handheld] Vibrate()"); }
    }
}
