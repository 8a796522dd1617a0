// Stand-in for the Unity engine (not the engine): scene loading and Resources.Load of the prefabs
// kept as JSON in src/Resources/ (copied beside the build's output).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// The stub's Scene carries only a build index and a loaded flag, while Unity's Scene also has
    /// a name, a path and its root objects.
    /// </summary>
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        /// <summary>False for a prefab outside the scene, and while the scene's objects are destroyed on a load.</summary>
        public bool isLoaded { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        private static Scene active;
        private static int? pending;
        private static bool unloading;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        internal static void LoadPending()
        {
            if (pending == null) return;
            // Only the index changes here, and the stub builds none of the new scene's objects,
            // while Unity's LoadScene creates the contents of the scene it loads.
            active = new Scene { buildIndex = pending.Value };
            pending = null;
            unloading = true;
            foreach (var o in Engine.objects.ToArray()) if (o.transform.parent is null) Engine.Kill(o);
            unloading = false;
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static Scene SceneOf(GameObject go) => new Scene { buildIndex = active.buildIndex, isLoaded = go.inScene && !unloading };

        internal static void Reset()
        {
            active = default;
            pending = null;
            sceneLoaded = null;
        }
    }
}

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

        /// <summary>The prefab stored as Resources/&lt;path&gt;.json, built once outside the scene; null when there is none.</summary>
        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out var prefab)) return prefab;
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            using (var doc = JsonDocument.Parse(File.ReadAllText(file)))
                prefab = Build(Path.GetFileName(path), doc.RootElement);
            return loaded[path] = prefab;
        }

        private static GameObject Build(string name, JsonElement e)
        {
            var go = new GameObject(name, false);
            if (e.TryGetProperty("tag", out var tag)) go.tag = tag.GetString();
            if (e.TryGetProperty("layer", out var layer)) go.layer = layer.GetInt32();
            if (e.TryGetProperty("position", out var pos)) go.transform.localPosition = (Vector3)Read(pos, typeof(Vector3));
            if (e.TryGetProperty("components", out var components))
                foreach (var ce in components.EnumerateArray())
                {
                    var c = (Component)Activator.CreateInstance(FindType(ce.GetProperty("type").GetString()));
                    c.gameObject = go;
                    go.components.Add(c);
                    foreach (var p in ce.EnumerateObject())
                    {
                        if (p.Name == "type") continue;
                        var f = c.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                        f.SetValue(c, Read(p.Value, f.FieldType));
                    }
                }
            if (e.TryGetProperty("children", out var children))
                foreach (var ch in children.EnumerateArray())
                    Build(ch.GetProperty("name").GetString(), ch).transform.SetParent(go.transform);
            return go;
        }

        private static object Read(JsonElement v, Type type)
        {
            if (type == typeof(Vector3) || type == typeof(Vector2))
            {
                var n = new List<float>();
                foreach (var x in v.EnumerateArray()) n.Add(x.GetSingle());
                var v3 = new Vector3(n[0], n[1], n.Count > 2 ? n[2] : 0);
                return type == typeof(Vector3) ? v3 : (object)(Vector2)v3;
            }
            return type == typeof(bool) ? v.GetBoolean() : type == typeof(string) ? v.GetString() : Convert.ChangeType(v.GetDouble(), type);
        }

        private static Type FindType(string typeName)
        {
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                if (a.GetName().Name == "Assembly-CSharp" || a.GetName().Name == "UnityEngine")
                    foreach (var t in a.GetTypes())
                        if (t.Name == typeName && typeof(Component).IsAssignableFrom(t)) return t;
            throw new ArgumentException("No component type " + typeName);
        }
    }
}
