// Stand-in for a prefab's serialized values: Resources/<path>.prefab.json lists the prefab's
// components ("type") with their field values ("fields"); Resources.Load sets them on the prefab
// it returns. Prefabs without such a file stay blank placeholders.
using System;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    static class Prefabs
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };

        internal static GameObject Load(string path)
        {
            string file = Path.Combine(Resources.Root, path + ".prefab.json");
            if (!File.Exists(file)) return null;
            GameObject go = Resources.Placeholder(Path.GetFileName(path));
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file));
            foreach (JsonElement ce in doc.RootElement.GetProperty("components").EnumerateArray())
            {
                Type t = EngineLoop.FindType(ce.GetProperty("type").GetString());
                var c = (Component)Activator.CreateInstance(t, true);
                c.go = go;
                c.name = go.name;
                go.components.Add(c);
                foreach (JsonProperty f in ce.GetProperty("fields").EnumerateObject())
                {
                    FieldInfo fi = t.GetField(f.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    fi.SetValue(c, f.Value.Deserialize(fi.FieldType, options));
                }
            }
            return go;
        }
    }
}
