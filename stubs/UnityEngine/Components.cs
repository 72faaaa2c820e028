// Stand-in for the Unity engine's built-in components and assets: colliders and physics queries, camera,
// animation, audio, meshes, materials, shaders, particles and stored prefs. Nothing is drawn or heard;
// each keeps the state the scripts read back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // Only an enabled collider on an active object in the scene touches others.
        internal bool live { get { return enabled && gameObject.inScene && gameObject.activeInHierarchy; } }

        /// <summary>
        /// Only box colliders get a size here; other colliders count as a point, unlike Unity's
        /// real shapes.
        /// </summary>
        internal virtual Bounds worldBounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// Unscaled and axis-aligned here, unlike Unity's box, which scales and turns with its
        /// object.
        /// </summary>
        internal override Bounds worldBounds { get { return new Bounds(transform.position + transform.rotation * center, size); } }
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Engine.colliders.Where(c => c.live && (layerMask & (1 << c.gameObject.layer)) != 0 && Distance(c.worldBounds, position) <= radius).ToArray();
        }

        private static float Distance(Bounds b, Vector3 p)
        {
            Vector3 closest = Vector3.Max(b.min, Vector3.Min(b.max, p));
            return (closest - p).magnitude;
        }
    }

    public struct LayerMask
    {
        /// <summary>
        /// Fixed layer table here, not the project's settings as in Unity; unknown names give -1 in
        /// both.
        /// </summary>
        private static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Wall", "Player", "Coin", "Power", "Magnet" };
        public int value;

        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main
        {
            // First enabled camera found, whatever its tag; Unity takes the enabled one tagged
            // MainCamera.
            get { return Engine.objects.Where(g => g.inScene && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Plays until Stop; in Unity a non-looping clip stops itself at its end.
        /// </summary>
        public bool Play() { isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();

        public static int StringToHash(string name) { return name.GetHashCode(); }
        /// <summary>
        /// Triggers are ignored here, unlike Unity.
        /// </summary>
        public void SetTrigger(int id) { }
        public void SetBool(int id, bool value) { bools[id] = value; }
        public bool GetBool(int id) { bool b; return bools.TryGetValue(id, out b) && b; }
    }

    public class AudioClip : Object
    {
        public float length = 0.5f;

        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1f;
        private float startedAt = -1f;

        public bool isPlaying
        {
            // Pitch is ignored here; in Unity a higher pitch ends the clip sooner.
            get { return startedAt >= 0f && clip != null && (loop || Time.realtimeSinceStartup < startedAt + clip.length); }
        }

        public void Play() { startedAt = Time.realtimeSinceStartup; }
        public void Stop() { startedAt = -1f; }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];

        public Bounds bounds
        {
            get
            {
                if (vertices.Length == 0) return new Bounds();
                Vector3 min = vertices.Aggregate(Vector3.Min), max = vertices.Aggregate(Vector3.Max);
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

        public void SetVector(string name, Vector4 value) { vectors[name] = value; }
        public Vector4 GetVector(string name) { Vector4 v; vectors.TryGetValue(name, out v); return v; }
    }

    public class Shader : Object
    {
        private static readonly HashSet<string> keywords = new HashSet<string>();

        public static void EnableKeyword(string keyword) { keywords.Add(keyword); }
        public static void DisableKeyword(string keyword) { keywords.Remove(keyword); }
        public static bool IsKeywordEnabled(string keyword) { return keywords.Contains(keyword); }
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }

    public class ParticleSystem : Component
    {
        private float simulationSpeed = 1f;

        public MainModule main { get { return new MainModule { system = this }; } }

        public struct MainModule
        {
            internal ParticleSystem system;

            public float simulationSpeed
            {
                get { return system.simulationSpeed; }
                set { system.simulationSpeed = value; }
            }
        }
    }

    /// <summary>Kept in a file that outlives the process; File may be pointed elsewhere (the tests do).</summary>
    public static class PlayerPrefs
    {
        public static string File = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "unity-standin", "PlayerPrefs.txt");
        private static Dictionary<string, int> values;
        private static string loadedFrom;

        private static Dictionary<string, int> Values
        {
            get
            {
                if (values == null || loadedFrom != File)
                {
                    loadedFrom = File;
                    values = System.IO.File.Exists(File)
                        ? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                }
                return values;
            }
        }

        private static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(File));
            System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0) { int v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
        /// <summary>
        /// Writes the file on every SetInt; Unity writes on PlayerPrefs.Save or on quit.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        /// <summary>
        /// Does nothing here; Unity blends to this snapshot over the given time.
        /// </summary>
        public void TransitionTo(float timeToReach) { }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string data = eventData == null ? "" : " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value));
            Engine.Print("Analytics: " + customEventName + data);
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult Transaction(string productId, decimal amount, string currency)
        {
            Engine.Print("Analytics: Transaction " + productId + " " + amount + " " + currency);
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine.Advertisements
{
    // Stand-in for the Unity Ads service: a video is always ready and, shown, finishes.
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId) { return true; }

        public static void Show(string placementId, ShowOptions options)
        {
            Engine.Print("Ads: video " + placementId + " shown");
            if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
        }
    }
}
