// Stand-in for the Unity engine: time, input, logging, saved preferences, resources, layers,
// raycasts, coroutine waits and HTTP through WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace UnityEngine {
    public static class Time {
        /// <summary>
        /// These are plain fields that nothing here advances, whereas Unity's Time values are
        /// read-only and moved on by the engine each frame.
        /// </summary>
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    /// <summary>The host sets the touches of a frame.</summary>
    public static class Input {
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) {
            return touches[index];
        }
    }

    public struct Touch {
        public Vector2 position;
        public Vector2 deltaPosition;
        public int tapCount;
        public TouchPhase phase;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public static class Debug {
        public static void Log(object message) {
            Console.Error.WriteLine(message);
        }

        public static void LogException(Exception exception) {
            Console.Error.WriteLine(exception);
        }
    }

    /// <summary>Kept in PlayerPrefs.txt in the working folder, so values last from one run to the next.</summary>
    public static class PlayerPrefs {
        static readonly string file = Path.Combine(Environment.CurrentDirectory, "PlayerPrefs.txt");
        static Dictionary<string, object> prefs;

        static Dictionary<string, object> Prefs {
            get {
                if (prefs == null) {
                    prefs = new Dictionary<string, object>();
                    foreach (string[] line in File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split(new[] { '\t' }, 3)) : new string[0][]) {
                        prefs[line[0]] = line[1] == "int" ? (object)int.Parse(line[2]) : line[2];
                    }
                }
                return prefs;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) {
            return Prefs.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "") {
            return Prefs.TryGetValue(key, out object value) && value is string s ? s : defaultValue;
        }

        /// <summary>
        /// Set values live only in memory until Save or DeleteAll writes the file; Unity also saves
        /// them itself when the application quits.
        /// </summary>
        public static void SetInt(string key, int value) {
            Prefs[key] = value;
        }

        public static void SetString(string key, string value) {
            Prefs[key] = value;
        }

        public static void DeleteAll() {
            Prefs.Clear();
            Save();
        }

        public static void Save() {
            File.WriteAllLines(file, Prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
        }
    }

    /// <summary>Reads the files under Resources beside the program.</summary>
    public static class Resources {
        public static Object Load(string path) {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");
            // The first file whose name is the path plus a dot and an extension is read as text
            // and always comes back as a TextAsset, whereas Unity returns each asset in its own
            // type.
            string file = Directory.GetFiles(folder, path + ".*").FirstOrDefault();
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
        }
    }

    /// <summary>Layer names come from ProjectSettings/TagManager.asset beside the program.</summary>
    public struct LayerMask {
        static string[] layers;

        static string[] Layers => layers ?? (layers = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProjectSettings", "TagManager.asset"))
            .SkipWhile(l => l.Trim() != "layers:").Skip(1).TakeWhile(l => l.TrimStart().StartsWith("-"))
            .Select(l => l.Trim().Substring(1).Trim()).ToArray());

        public static string LayerToName(int layer) {
            return layer >= 0 && layer < Layers.Length ? Layers[layer] : string.Empty;
        }

        public static int NameToLayer(string layerName) {
            return Array.IndexOf(Layers, layerName);
        }
    }

    public static class Physics2D {
        /// <summary>The nearest box on the mask's layers that the ray meets within distance.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
            RaycastHit2D nearest = new RaycastHit2D();
            float best = float.MaxValue;
            foreach (Collider2D collider in Object.FindObjectsOfType<Collider2D>()) {
                if ((layerMask & (1 << collider.gameObject.layer)) != 0
                    && collider.Hit(origin, direction.normalized, out float hit) && hit <= distance && hit < best) {
                    best = hit;
                    // Only the collider is recorded; Unity's RaycastHit2D also reports the point,
                    // normal, distance and fraction of the hit.
                    nearest.collider = collider;
                }
            }
            return nearest;
        }
    }

    public struct RaycastHit2D {
        public Collider2D collider;
        public Transform transform => collider == null ? null : collider.transform;

        public static implicit operator bool(RaycastHit2D hit) {
            return hit.collider != null;
        }
    }

    public class YieldInstruction {
    }

    public sealed class WaitForSeconds : YieldInstruction {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction {
    }

    public sealed class Coroutine : YieldInstruction {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator routine;
        internal object wait;
        internal int resumeFrame;
        internal double resumeAt;
    }

    /// <summary>
    /// Real HTTP, done when it is made, through the http_proxy setting where one is given. Header
    /// names come upper-cased as Unity gives them.
    /// </summary>
    public class WWW {
        public string text { get; private set; } = string.Empty;
        public string error { get; private set; }
        public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();

        public WWW(string url) : this(url, null, null) {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers) {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            string proxy = Environment.GetEnvironmentVariable("http_proxy");
            if (!string.IsNullOrEmpty(proxy)) request.Proxy = new WebProxy(proxy);
            request.Timeout = 10000;
            foreach (var header in headers ?? new Dictionary<string, string>()) request.Headers[header.Key] = header.Value;
            try {
                if (postData != null) {
                    request.Method = "POST";
                    request.ContentType = "application/x-www-form-urlencoded";
                    using (Stream body = request.GetRequestStream()) body.Write(postData, 0, postData.Length);
                }
                Read((HttpWebResponse)request.GetResponse());
            }
            catch (WebException e) {
                HttpWebResponse response = e.Response as HttpWebResponse;
                error = response == null ? e.Message : (int)response.StatusCode + " " + response.StatusDescription;
                if (response != null) Read(response);
            }
        }

        void Read(HttpWebResponse response) {
            using (response) {
                foreach (string name in response.Headers.AllKeys) responseHeaders[name.ToUpperInvariant()] = response.Headers[name];
                using (StreamReader reader = new StreamReader(response.GetResponseStream())) text = reader.ReadToEnd();
            }
        }
    }

    public class WWWForm {
        readonly List<string> fields = new List<string>();

        public void AddField(string fieldName, string value) {
            fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value));
        }

        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields));
    }
}
