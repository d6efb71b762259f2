// Stand-in for Unity's Application, Screen, Debug, PlayerPrefs and Resources. The host sets the
// platform and the screen size, and registers Resources assets (Resources.Register is stand-in only).
// PlayerPrefs is an in-memory store. Debug writes to the console.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        /// <summary>Set by the host; LinuxPlayer unless set.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        /// <summary>Stand-in only: Quit was called.</summary>
        public static bool IsQuitting { get; private set; }

        /// <summary>Sends OnApplicationQuit to the behaviours of active objects, then marks the game as quitting.</summary>
        public static void Quit()
        {
            if (IsQuitting)
            {
                return;
            }
            foreach (MonoBehaviour b in EngineLoop.Behaviours())
            {
                if (b.gameObject.activeInHierarchy)
                {
                    Messages.Call(b, "OnApplicationQuit");
                }
            }
            IsQuitting = true;
        }

        internal static void Clear()
        {
            platform = RuntimePlatform.LinuxPlayer;
            IsQuitting = false;
        }
    }

    /// <summary>Set by the host.</summary>
    public static class Screen
    {
        public static int width { get; set; } = 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message, Object context = null) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> store = new Dictionary<string, int>();

        public static void SetInt(string key, int value) => store[key] = value;
        public static int GetInt(string key) => store.GetValueOrDefault(key);
        public static bool HasKey(string key) => store.ContainsKey(key);
        public static void DeleteAll() => store.Clear();
    }

    public static class Resources
    {
        static readonly List<(string path, Object asset)> assets = new List<(string, Object)>();

        /// <summary>
        /// Stand-in only: makes <paramref name="asset"/> loadable from the folder <paramref name="path"/>.
        /// A GameObject asset is kept when a scene loads.
        /// </summary>
        public static void Register(string path, Object asset)
        {
            assets.Add((path.Trim('/'), asset));
            if (asset is GameObject go)
            {
                EngineLoop.kept.Add(go);
            }
        }

        /// <summary>The live assets registered in that folder or below it, in the order registered.</summary>
        public static Object[] LoadAll(string path)
        {
            string p = path.Trim('/');
            return assets.FindAll(a => (p.Length == 0 || a.path == p || a.path.StartsWith(p + "/")) && a.asset).ConvertAll(a => a.asset).ToArray();
        }

        internal static void Clear() => assets.Clear();
    }
}
