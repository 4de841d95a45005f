// Stand-in for Unity's Resources: Load(path) reads <Player.ResourcesPath>/<path>.json, whose "m_Script" names the ScriptableObject class to fill.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

        public static Object Load(string path)
        {
            string file = Path.Combine(Player.ResourcesPath, path + ".json");
            if (!File.Exists(file)) return null;
            string json = File.ReadAllText(file);
            string script = JsonDocument.Parse(json).RootElement.GetProperty("m_Script").GetString();
            Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .First(t => t.Name == script && typeof(ScriptableObject).IsAssignableFrom(t));
            // Each call builds a new object from the file, unlike Unity, which returns the one
            // loaded asset for a path.
            var asset = (Object)JsonSerializer.Deserialize(json, type, Options);
            asset.name = Path.GetFileName(path);
            return asset;
        }
    }
}
