// Stand-in for Unity's Resources, TextAsset and Texture. Prefabs and scenes are not shipped: Resources.Load
// gives a file under the Resources folder (.txt/.json as a TextAsset), a blank Texture for art (paths under
// Imgs/), a prefab listed in a .prefab file (its components, one a line), or else a placeholder prefab named after
// the path's last part, carrying the component of that name where the project has one. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Texture : Object { }

    public static class Resources
    {
        /// <summary>The Resources folder; by default the one copied beside the client.</summary>
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        private static readonly string[] s_arrTextExtensions = { ".txt", ".json" };

        public static Object Load(string path)
        {
            foreach (string ext in s_arrTextExtensions)
            {
                string file = Path.Combine(Root, path + ext);
                if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            string lastPart = path.Split('/').Last();
            if (path.StartsWith("Imgs/")) return new Texture { name = lastPart };

            string prefab = Path.Combine(Root, path + ".prefab");
            IEnumerable<string> components = File.Exists(prefab)
                ? File.ReadAllLines(prefab).Select(l => l.Trim()).Where(l => l.Length > 0)
                : new[] { lastPart };
            return Placeholder.Build(lastPart, components);
        }

        public static void UnloadAsset(Object asset) { }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    internal static class Placeholder
    {
        private static readonly Dictionary<string, Type> s_dicTypes = new Dictionary<string, Type>();

        internal static Type FindComponentType(string name)
        {
            lock (s_dicTypes)
            {
                if (s_dicTypes.TryGetValue(name, out Type cached)) return cached;
                Type found = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => !a.IsDynamic && !a.FullName.StartsWith("System") && !a.FullName.StartsWith("Microsoft"))
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                    .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
                s_dicTypes[name] = found;
                return found;
            }
        }

        internal static GameObject Build(string name, IEnumerable<string> components)
        {
            bool building = PlayerLoop.s_bBuildingAsset;
            PlayerLoop.s_bBuildingAsset = true;
            try
            {
                GameObject go = new GameObject(name) { m_bPlaceholder = true };
                foreach (string typeName in components)
                {
                    Type type = FindComponentType(typeName);
                    if (type != null) go.AddComponent(type);
                }
                return go;
            }
            finally { PlayerLoop.s_bBuildingAsset = building; }
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField))) yield return f;
                }
            }
        }

        [ThreadStatic] private static int s_nDepth;

        // Each serialized field that holds a Component or a GameObject gets a new child object carrying that type.
        internal static void FillFields(Component c)
        {
            if (s_nDepth > 3) return;
            s_nDepth++;
            try
            {
                foreach (FieldInfo f in SerializedFields(c.GetType()))
                {
                    if (f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
                    bool isGameObject = f.FieldType == typeof(GameObject);
                    bool isComponent = typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract;
                    if (!(isGameObject || isComponent) || f.GetValue(c) is Object existing && existing != null) continue;
                    GameObject child = new GameObject(f.Name) { m_bPlaceholder = true };
                    child.transform.parent = c.transform;
                    if (isGameObject) f.SetValue(c, child);
                    else f.SetValue(c, f.FieldType == typeof(Transform) ? child.transform : child.AddComponent(f.FieldType));
                }
            }
            finally { s_nDepth--; }
        }
    }
}
