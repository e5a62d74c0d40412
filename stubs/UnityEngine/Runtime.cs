// Stand-in for the Unity engine's runtime services: Debug, Application, PlayerPrefs (kept in a file),
// Resources (read from the Resources folder beside the program), WWW (real http and file requests),
// the editor attributes and the assets the code loads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Messages go to standard error and the context argument is ignored, unlike Unity, which
        /// writes to its console and log and links the context object.
        /// </summary>
        public static void Log(object m) { Console.Error.WriteLine(m); }
        public static void Log(object m, Object context) { Log(m); }
        public static void LogWarning(object m) { Console.Error.WriteLine("Warning: " + m); }
        public static void LogWarning(object m, Object context) { LogWarning(m); }
        public static void LogError(object m) { Console.Error.WriteLine("Error: " + m); }
        public static void LogError(object m, Object context) { LogError(m); }
        public static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
        /// <summary>
        /// Draws nothing here; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        public static bool isDebugBuild { get { return true; } }
    }

    public enum RuntimePlatform { WindowsPlayer = 2, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        static string persistent;
        /// <summary>A folder of this run: GAME_DATA_PATH when set, else "persistent" beside the program.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (persistent == null)
                {
                    persistent = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                    if (string.IsNullOrEmpty(persistent)) persistent = Path.Combine(AppContext.BaseDirectory, "persistent");
                    Directory.CreateDirectory(persistent);
                }
                return persistent;
            }
        }
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/'); } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static string temporaryCachePath { get { return persistentDataPath; } }
        /// <summary>The host is a desktop player.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate = 30;
        public static bool runInBackground;
        public static string loadedLevelName { get; private set; } = "";
        public static bool isQuitting { get; private set; }

        /// <summary>
        /// Only sets isQuitting and the process keeps running, unlike Unity, where Quit shuts the
        /// player down.
        /// </summary>
        public static void Quit() { isQuitting = true; }
        /// <summary>
        /// Both only record the level name and load no scene, unlike Unity.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string name) { loadedLevelName = name; return new AsyncOperation(); }
        public static void LoadLevel(string name) { loadedLevelName = name; }
        /// <summary>
        /// Only logs the address; Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    /// <summary>Kept in PlayerPrefs.txt in the persistent folder, one "key\ttype\tvalue" line each.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        int i = line.IndexOf('\t');
                        if (i > 0) values[Unescape(line.Substring(0, i))] = Unescape(line.Substring(i + 1));
                    }
                return values;
            }
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length) { i++; sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]); }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }
        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
        }
        /// <summary>
        /// Each change is written to the file at once, whereas Unity keeps changes in memory until
        /// Save or quitting.
        /// </summary>
        public static void SetString(string key, string value) { Values[key] = value ?? ""; Save(); }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        public static void SetFloat(string key, float value) { SetString(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string def) { return Values.TryGetValue(key, out var v) ? v : def; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int def) { return Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : def; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float def)
        {
            return Values.TryGetValue(key, out var v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f) ? f : def;
        }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; } = "";
        public byte[] bytes { get; internal set; } = new byte[0];
    }

    public static class Resources
    {
        /// <summary>The Resources folder copied beside the program.</summary>
        public static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        /// <summary>A file found under Resources is a TextAsset; a prefab or art that is not there is a blank placeholder.</summary>
        public static Object Load(string path, Type type)
        {
            string file = FindFile(path);
            if (file != null && (type == typeof(Object) || type == typeof(TextAsset)))
            {
                var bytes = File.ReadAllBytes(file);
                return new TextAsset { name = Path.GetFileNameWithoutExtension(file), bytes = bytes, text = Encoding.UTF8.GetString(bytes) };
            }
            if (type == typeof(TextAsset)) return null;
            // A prefab path with no file gives a blank placeholder object, not the null Unity
            // returns for a missing resource; a Skeleton/ path also gets a root bone.
            if (type == typeof(Object) || type == typeof(GameObject)) return Prefabs.Load(path) ?? (path.StartsWith("Skeleton/") ? Skeletons.WithRootBone(Placeholder(Path.GetFileName(path))) : Placeholder(Path.GetFileName(path)));
            if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && !typeof(Component).IsAssignableFrom(type))
            {
                var o = (Object)Activator.CreateInstance(type, true);
                o.name = Path.GetFileName(path);
                return o;
            }
            return null;
        }
        public static ResourceRequest LoadAsync(string path) { return new ResourceRequest { asset = Load(path) }; }
        /// <summary>
        /// Both unload nothing here.
        /// </summary>
        public static void UnloadUnusedAssets() { }
        public static void UnloadAsset(Object o) { }

        internal static GameObject Placeholder(string name)
        {
            return new GameObject(name, false) { placeholder = true, isAsset = true };
        }
        static string FindFile(string path)
        {
            var full = Path.Combine(Root, path);
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            var baseName = Path.GetFileName(full);
            return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == baseName);
        }
    }

    public class ResourceRequest : AsyncOperation { public Object asset; }

    /// <summary>A real request: http(s) through HttpClient, file:// from the disk. Done when the answer is in.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
        readonly Task task;
        byte[] data;
        string err;
        public string url { get; }

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form?.data) { }
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            task = Task.Run(() => Fetch(postData));
        }
        async Task Fetch(byte[] postData)
        {
            try
            {
                if (url.StartsWith("file://"))
                {
                    data = File.ReadAllBytes(new Uri(url).LocalPath);
                    return;
                }
                HttpResponseMessage resp = postData == null
                    ? await http.GetAsync(url)
                    : await http.PostAsync(url, new ByteArrayContent(postData) { Headers = { { "Content-Type", "application/x-www-form-urlencoded" } } });
                data = await resp.Content.ReadAsByteArrayAsync();
                if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
            }
            catch (HttpRequestException e) when (e.InnerException is SocketException se && se.SocketErrorCode == SocketError.ConnectionRefused)
            {
                err = "couldn't connect to host";
            }
            catch (Exception e) { err = e.GetBaseException().Message; }
        }
        public bool isDone { get { return task.IsCompleted; } }
        /// <summary>
        /// Progress only jumps from 0 to 1, unlike Unity's WWW, which reports fractions while
        /// downloading.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { return isDone ? err : null; } }
        public byte[] bytes { get { return isDone ? data ?? new byte[0] : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public AssetBundle assetBundle { get { return isDone && err == null ? new AssetBundle { name = url } : null; } }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? ""); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s ?? ""); }
        public void Dispose() { }
    }

    public class WWWForm
    {
        readonly StringBuilder sb = new StringBuilder();
        public void AddField(string name, string value)
        {
            if (sb.Length > 0) sb.Append('&');
            sb.Append(Uri.EscapeDataString(name)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
        }
        public void AddField(string name, int value) { AddField(name, value.ToString()); }
        public byte[] data { get { return Encoding.UTF8.GetBytes(sb.ToString()); } }
    }

    /// <summary>A loaded bundle: its prefabs are blank placeholders.</summary>
    public class AssetBundle : Object
    {
        /// <summary>
        /// Bundle contents are never read: mainAsset and Load(n) give new blank placeholders, not
        /// the stored assets Unity returns.
        /// </summary>
        public Object mainAsset { get { return Resources.Placeholder(name); } }
        public Object Load(string n) { return Resources.Placeholder(n); }
        public Object Load(string n, Type t) { return Resources.Load(n, t) ?? Resources.Placeholder(n); }
        public T LoadAsset<T>(string n) where T : Object { return Load(n, typeof(T)) as T; }
        public void Unload(bool all) { }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string m) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string t) { } }
}
