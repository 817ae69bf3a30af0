// Stand-in for the Unity engine (UnityEngine): Time, Debug, Application, Screen, SystemInfo, GUI,
// PlayerPrefs, Resources and TextAsset.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Engine-wide state kept in static fields: a clock held in internal fields that Reset returns
    /// to zero at scale 1, a log that is both printed and buffered, player preferences held in a
    /// dictionary that is loaded lazily from and saved to a tab-separated file, and text and
    /// ScriptableObject loading from embedded manifest resources. Application and GUI.Button take
    /// their answers from EngineLoop, so runs can steer them there.
    /// </summary>
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    /// <summary>
    /// Only English is defined here, while Unity's SystemLanguage lists many languages.
    /// </summary>
    public enum SystemLanguage
    {
        English
    }

    // Fixed frame step (EngineLoop.FrameStep); realtimeSinceStartup follows the same clock unscaled, so
    // runs repeat.
    public static class Time
    {
        internal static double timeValue, unscaledTimeValue;
        internal static float deltaValue = EngineLoop.FrameStep;
        internal static int frames;
        static float scale = 1f;

        public static float time { get { return (float)timeValue; } }
        public static float deltaTime { get { return deltaValue; } }
        public static float unscaledTime { get { return (float)unscaledTimeValue; } }
        public static float unscaledDeltaTime { get { return EngineLoop.FrameStep; } }
        public static float realtimeSinceStartup { get { return (float)unscaledTimeValue; } }
        public static float timeScale
        {
            get { return scale; }
            set { scale = Math.Max(0f, value); deltaValue = EngineLoop.FrameStep * scale; }
        }

        internal static void Reset()
        {
            timeValue = unscaledTimeValue = 0f;
            frames = 0;
            timeScale = 1f;
        }
    }

    // Every line is written to the console and kept until Debug.TakeLog() (a stand-in-only member)
    // returns and clears the lines logged since the last call. Warnings, errors and exceptions are
    // prefixed "Warning: ", "Error: ", "Exception: ".
    public static class Debug
    {
        static readonly List<string> lines = new List<string>();

        public static List<string> TakeLog()
        {
            lock (lines)
            {
                List<string> taken = new List<string>(lines);
                lines.Clear();
                return taken;
            }
        }

        internal static void ClearLog() { lock (lines) lines.Clear(); }

        static void Write(string line)
        {
            lock (lines) lines.Add(line);
            Console.Out.WriteLine(line);
            Console.Out.Flush();
        }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }

        public static void Log(object message) { Write(Text(message)); }
        public static void LogWarning(object message) { Write("Warning: " + Text(message)); }
        public static void LogError(object message) { Write("Error: " + Text(message)); }
        public static void LogException(Exception exception) { Write("Exception: " + exception); }

        /// <summary>
        /// Does nothing here, while Unity draws the line in the Scene view for duration seconds.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public static class Application
    {
        public static NetworkReachability internetReachability { get { return EngineLoop.Reachability; } }
        public static SystemLanguage systemLanguage { get { return EngineLoop.Language; } }
        public static string persistentDataPath { get { return EngineLoop.PersistentDataPath; } }
        /// <summary>
        /// Gives the application's base directory, while Unity points at the game's data folder.
        /// </summary>
        public static string dataPath { get { return AppContext.BaseDirectory; } }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1024 by 768 here, while Unity reports the real screen or window size.
        /// </summary>
        internal static int w = 1024, h = 768;
        public static int width { get { return w; } }
        public static int height { get { return h; } }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// The same fixed string on every call, while Unity gives an identifier for the device.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return "standin-device-0001"; } }
    }

    // Immediate-mode GUI: buttons answer the clicks queued with EngineLoop.ClickButton.
    public static class GUI
    {
        public static bool enabled = true;

        /// <summary>
        /// The position is ignored and nothing is drawn: the result comes from EngineLoop, looked
        /// up by the button text, while Unity returns true when the user clicks the drawn button.
        /// </summary>
        public static bool Button(Rect position, string text) { return EngineLoop.GuiButton(text); }
    }

    // Kept in memory; Save writes <persistentDataPath>/PlayerPrefs.txt, read back on first use.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null) values = Load();
                return values;
            }
        }

        internal static void Reset() { values = new Dictionary<string, object>(); }

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in Values)
            {
                string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string text = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(kind).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, sb.ToString());
        }

        static Dictionary<string, object> Load()
        {
            Dictionary<string, object> loaded = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return loaded;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Unescape(parts[1]), text = Unescape(parts[2]);
                if (parts[0] == "i") loaded[key] = int.Parse(text, CultureInfo.InvariantCulture);
                else if (parts[0] == "f") loaded[key] = float.Parse(text, CultureInfo.InvariantCulture);
                else loaded[key] = text;
            }
            return loaded;
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(string name, byte[] data) { this.name = name; this.data = data; }

        public byte[] bytes { get { return data; } }

        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }

        public override string ToString() { return text; }
    }

    // Loads the assets embedded as "Resources/<path>.<ext>" in the loaded assemblies (src/Game.csproj
    // embeds src/Resources/**). Text-like files load as TextAsset; a ScriptableObject type loads
    // from the JSON text of that path (the same asset object on every load).
    public static class Resources
    {
        static readonly Dictionary<string, ScriptableObject> assets = new Dictionary<string, ScriptableObject>();
        static readonly string[] textExtensions = { ".txt", ".json", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            // A ScriptableObject asset is its JSON text (see JsonUtility), made once per path.
            if (typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance) && !systemTypeInstance.IsAbstract)
            {
                ScriptableObject asset;
                string key = systemTypeInstance.FullName + ":" + path;
                if (assets.TryGetValue(key, out asset) && asset != null) return asset;
                TextAsset json = (TextAsset)Load(path, typeof(TextAsset));
                if (json == null) return null;
                asset = (ScriptableObject)Activator.CreateInstance(systemTypeInstance, true);
                JsonUtility.FromJsonOverwrite(json.text, asset);
                asset.name = Path.GetFileName(path);
                assets[key] = asset;
                return asset;
            }
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            string prefix = "Resources/" + path.Replace('\\', '/').TrimStart('/');
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.IsDynamic) continue;
                foreach (string res in asm.GetManifestResourceNames())
                {
                    if (!res.StartsWith(prefix + ".", StringComparison.Ordinal)) continue;
                    string ext = res.Substring(prefix.Length);
                    if (Array.IndexOf(textExtensions, ext.ToLowerInvariant()) < 0) continue;
                    using (Stream s = asm.GetManifestResourceStream(res))
                    using (MemoryStream ms = new MemoryStream())
                    {
                        s.CopyTo(ms);
                        return new TextAsset(Path.GetFileName(path), ms.ToArray());
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Does nothing here, while Unity unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }

        internal static void Reset() { assets.Clear(); }
    }
}
