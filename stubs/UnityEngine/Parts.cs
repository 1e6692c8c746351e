// Stand-in for the Unity engine's parts, not Unity's code: physics kept to triggers, saved
// preferences, resources, scenes, and the parts that only hold what a player would see or hear.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Sets the position at once in this stub, while Unity's Rigidbody.MovePosition moves the
        /// body during the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    /// <summary>No forces: a collider only reports the other colliders that it begins to overlap.</summary>
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public Vector3 center;

        internal abstract Vector3 Closest(Vector3 point);
        internal Vector3 Centre => transform.position + center;

        internal bool Overlaps(Collider other) => other is SphereCollider s
            ? Vector3.Distance(Closest(other.Centre), other.Centre) <= s.radius
            : (other.Closest(Centre) - Closest(other.Closest(Centre))).magnitude < 1e-4f;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 Closest(Vector3 p) => new Vector3(
            Math.Clamp(p.x, Centre.x - size.x / 2, Centre.x + size.x / 2),
            Math.Clamp(p.y, Centre.y - size.y / 2, Centre.y + size.y / 2),
            Math.Clamp(p.z, Centre.z - size.z / 2, Centre.z + size.z / 2));
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override Vector3 Closest(Vector3 p)
        {
            Vector3 offset = p - Centre;
            return offset.magnitude <= radius ? p : Centre + offset.normalized * radius;
        }
    }

    /// <summary>Kept in a plain file, so that a later start reads what an earlier one saved.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;

        /// <summary>Reads the file, or starts empty; with no file the prefs live in memory only.</summary>
        public static void Open(string file)
        {
            path = file;
            values.Clear();
            if (file == null || !File.Exists(file)) return;
            foreach (var parts in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                values[parts[1]] = parts[0] == "int" ? int.Parse(parts[2]) : parts[0] == "float" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : (object)parts[2];
        }

        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        static void Set(string key, object value)
        {
            values[key] = value;
            // Each set rewrites the whole file at once in this stub, while Unity's PlayerPrefs
            // writes to disk only on quit or on PlayerPrefs.Save.
            if (path != null)
                File.WriteAllLines(path, values.Select(p => (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + p.Key + "\t"
                    + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }
    }

    /// <summary>Serves what the start program registers, as the project's Resources folder would.</summary>
    public static class Resources
    {
        static readonly List<(string path, Object asset)> assets = new List<(string, Object)>();

        public static void Add(string path, Object asset)
        {
            if (asset is GameObject prefab) Engine.MakeAsset(prefab);
            assets.Add((path, asset));
        }

        public static Object Load(string path) => assets.FirstOrDefault(a => a.path == path).asset;

        public static Object[] LoadAll(string path, Type systemTypeInstance)
            => assets.Where(a => a.path.StartsWith(path + "/") && systemTypeInstance.IsInstanceOfType(a.asset)).Select(a => a.asset).ToArray();
    }

    public class AsyncOperation
    {
        internal string scene;
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; internal set; }
        /// <summary>Loading is done at once; while activation is held, progress stays at 0.9.</summary>
        public float progress => isDone ? 1f : 0.9f;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class Material : Object
    {
        public int renderQueue = 3000;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material sharedMaterial = new Material();
    }

    public class Projector : Behaviour
    {
        public Material material = new Material();
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public string state = "";
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName) => state = stateName;
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;

        /// <summary>
        /// Only prints the clip name, the source volume and the scale here, where Unity plays the
        /// clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
            => Engine.Print(string.Format(CultureInfo.InvariantCulture, "sound: {0} at volume {1} x {2}", clip.name, volume, volumeScale));
    }

    /// <summary>Orthographic, looking along its forward axis.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// Checks only the tag and whether the object is active in the hierarchy; Unity's
        /// Camera.main also requires the Camera component itself to be enabled.
        /// </summary>
        public static Camera main => Engine.live.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = orthographicSize, halfWidth = orthographicSize * pixelWidth / pixelHeight;
            var local = new Vector3((position.x / pixelWidth * 2 - 1) * halfWidth, (position.y / pixelHeight * 2 - 1) * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at a 1080 by 1920 portrait screen in this stub, where Unity reports the real
        /// screen size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>
        /// Prints the address instead of opening it, unlike Unity, which opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Engine.Print("open url: " + url);
    }

    public static class QualitySettings
    {
        public static int level { get; private set; }
        public static void SetQualityLevel(int index) => level = index;
    }

    public enum KeyCode { Space }

    public static class Input
    {
        /// <summary>The keys the player holds; the start program sets them.</summary>
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>Kept for display with the object that drew it.</summary>
        public static void Label(Rect position, string text, GUIStyle style) => Engine.Labels[Engine.Drawing] = text;
    }

    public static class Debug
    {
        /// <summary>
        /// A null message throws here on ToString, whereas Unity's Debug.Log prints Null.
        /// </summary>
        public static void Log(object message) => Engine.Print(message.ToString());
        public static void LogError(object message) => Engine.Error(message.ToString());
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is replaced at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.nextScene = sceneName;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation { scene = sceneName };
            Engine.loads.Add(operation);
            return operation;
        }
    }
}
