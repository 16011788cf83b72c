// Stand-in for the engine's asset loading (Unity): Resources reads the resources folder beside
// the assemblies, and prefab files (JSON) are built into fresh objects. Not the engine itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }

        public override string ToString()
        {
            return text;
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>GameObject from path.prefab, TextAsset from path.json, Sprite from path.png; null when missing.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string key = typeof(T).Name + ":" + path;
            if (!loaded.TryGetValue(key, out Object asset))
            {
                asset = LoadFile(typeof(T), Path.Combine(AppContext.BaseDirectory, "Resources", path));
                if (asset != null)
                {
                    asset.name = Path.GetFileName(path);
                }
                loaded[key] = asset;
            }
            return asset as T;
        }

        static Object LoadFile(Type type, string file)
        {
            if (type == typeof(GameObject) && File.Exists(file + ".prefab"))
            {
                return new GameObject("", false) { prefab = JObject.Parse(File.ReadAllText(file + ".prefab")) };
            }
            if (type == typeof(TextAsset) && File.Exists(file + ".json"))
            {
                return new TextAsset { text = File.ReadAllText(file + ".json") };
            }
            if (type == typeof(Sprite) && File.Exists(file + ".png"))
            {
                // Only the file's presence is checked, and the sprite holds no image, size or
                // texture, unlike Unity's, which carries the imported picture.
                return new Sprite();
            }
            return null;
        }

        /// <summary>
        /// This is empty and returns nothing here, whereas Unity's version frees assets that
        /// nothing references and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    /// <summary>
    /// Builds a prefab file: {"name", "tag", "active", "position": [x, y], "components": {TYPE: {FIELD: VALUE}},
    /// "children": [...]}. A GameObject, Transform or component field takes a path inside the prefab
    /// ("" is the root) or "@PATH" for another prefab from Resources.
    /// </summary>
    static class Prefabs
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static GameObject Build(GameObject asset, Transform parent, bool instantiateInWorldSpace)
        {
            List<(Component, JObject)> fields = new List<(Component, JObject)>();
            GameObject root = Create(asset.prefab, asset.name + "(Clone)", fields);
            foreach ((Component component, JObject values) in fields)
            {
                foreach (JProperty value in values.Properties())
                {
                    SetField(component, value.Name, value.Value, root);
                }
            }
            Vector3 position = root.transform.localPosition;
            root.transform.SetParent(parent, false);
            if (instantiateInWorldSpace)
            {
                root.transform.position = position;
            }
            return root;
        }

        static GameObject Create(JObject json, string name, List<(Component, JObject)> fields)
        {
            GameObject go = new GameObject(name, false);
            go.tag = (string)json["tag"] ?? go.tag;
            go.activeSelf = (bool?)json["active"] ?? true;
            if (json["position"] is JArray position)
            {
                go.transform.localPosition = new Vector3((float)position[0], (float)position[1], 0);
            }
            if (json["components"] is JObject components)
            {
                foreach (JProperty component in components.Properties())
                {
                    fields.Add((go.AddComponentQuietly(FindType(component.Name)), (JObject)component.Value));
                }
            }
            if (json["children"] is JArray children)
            {
                foreach (JObject child in children)
                {
                    Create(child, (string)child["name"] ?? "GameObject", fields).transform.SetParent(go.transform, false);
                }
            }
            return go;
        }

        static Type FindType(string name)
        {
            if (!types.TryGetValue(name, out Type type))
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    foreach (Type t in assembly.GetTypes())
                    {
                        if (t.Name == name && typeof(Component).IsAssignableFrom(t))
                        {
                            type = t;
                        }
                    }
                }
                types[name] = type ?? throw new TypeLoadException("no component type named " + name);
            }
            return type;
        }

        static void SetField(Component component, string name, JToken value, GameObject root)
        {
            FieldInfo field = null;
            for (Type t = component.GetType(); field == null && t != null; t = t.BaseType)
            {
                field = t.GetField(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (field == null)
            {
                throw new MissingFieldException(component.GetType().Name, name);
            }
            field.SetValue(component, Convert(field.FieldType, value, root));
        }

        static object Convert(Type type, JToken value, GameObject root)
        {
            if (typeof(Object).IsAssignableFrom(type))
            {
                string path = (string)value;
                GameObject go = path.StartsWith("@") ? Resources.Load<GameObject>(path.Substring(1)) : Find(root, path);
                return type == typeof(GameObject) ? go : go.GetComponent(type);
            }
            if (type == typeof(Vector2))
            {
                return new Vector2((float)value[0], (float)value[1]);
            }
            return value.ToObject(type);
        }

        static GameObject Find(GameObject root, string path)
        {
            GameObject go = root;
            foreach (string part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                go = go.transform.children.Find(t => t.name == part)?.gameObject ?? throw new ArgumentException("no child " + path + " in " + root.name);
            }
            return go;
        }
    }
}
