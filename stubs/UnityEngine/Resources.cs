// Stand-in for Unity's Resources and TextAsset (engine, plain stand-in): text files from src/Resources, prefabs the Player registers, blank art.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text = "";

        public TextAsset()
        {
        }

        public TextAsset(string text)
        {
            this.text = text;
        }

        public byte[] bytes
        {
            get { return System.Text.Encoding.UTF8.GetBytes(text); }
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type type)
        {
            GameObject prefab;
            if (Engine.Prefabs.TryGetValue(path, out prefab) && prefab)
            {
                if (type.IsAssignableFrom(typeof(GameObject)))
                {
                    return prefab;
                }
                if (typeof(Component).IsAssignableFrom(type))
                {
                    return prefab.GetComponent(type);
                }
            }
            if (Engine.ResourcesPath != null && (type == typeof(TextAsset) || type == typeof(Object)))
            {
                string dir = Path.GetDirectoryName(Path.Combine(Engine.ResourcesPath, path));
                string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
                if (file != null)
                {
                    return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                }
            }
            if (type == typeof(Sprite) || type == typeof(Texture2D) || type == typeof(AudioClip))
            {
                // A Sprite, Texture2D or AudioClip asked for at any path falls through to
                // AssetBundle.Blank, where Unity gives null for a path with no asset.
                return AssetBundle.Blank(Path.GetFileName(path), type);
            }
            return null;
        }
    }
}
