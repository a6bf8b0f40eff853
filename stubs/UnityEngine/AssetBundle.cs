// Stand-in for Unity's AssetBundle and its manifest and requests (engine, plain stand-in): bundles are art, so their assets are blank placeholders of the asked type and name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public class AssetBundleManifest : Object
    {
    }

    public class AssetBundle : Object
    {
        readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        internal static AssetBundle Placeholder(string path)
        {
            string last = path.Split('?')[0].TrimEnd('/', '\\');
            AssetBundle bundle = new AssetBundle();
            bundle.name = last.Substring(Math.Max(last.LastIndexOf('/'), last.LastIndexOf('\\')) + 1);
            return bundle;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return LoadAsset(name, typeof(T)) as T;
        }

        public Object LoadAsset(string name)
        {
            return LoadAsset(name, typeof(Object));
        }

        /// <summary>
        /// Any name gets a blank asset of the asked type, cached per type and name. Unity instead
        /// gives null for a name the bundle does not hold.
        /// </summary>
        public Object LoadAsset(string name, Type type)
        {
            string key = type.FullName + ":" + name;
            Object asset;
            if (!assets.TryGetValue(key, out asset) || asset == null)
            {
                asset = Blank(name, type);
                assets[key] = asset;
            }
            return asset;
        }

        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
        {
            return LoadAssetAsync(name, typeof(T));
        }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            AssetBundleRequest request = new AssetBundleRequest();
            Engine.Later(() =>
            {
                request.asset = LoadAsset(name, type);
                request.progress = 1f;
                request.isDone = true;
            });
            return request;
        }

        internal static Object Blank(string name, Type type)
        {
            Object asset;
            if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                asset = new Texture2D(4, 4);
            }
            else if (type == typeof(Sprite))
            {
                asset = Sprite.Create(new Texture2D(4, 4) { name = name }, new Rect(0f, 0f, 4f, 4f), new Vector2(0.5f, 0.5f));
            }
            else if (type == typeof(AudioClip))
            {
                asset = AudioClip.Create(name, 0, 1, 44100, false);
            }
            else if (type == typeof(TextAsset))
            {
                asset = new TextAsset(string.Empty);
            }
            else if (type == typeof(Material))
            {
                asset = new Material(Shader.Find("Standard"));
            }
            else if (type == typeof(AssetBundleManifest))
            {
                asset = new AssetBundleManifest();
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = Engine.Asset(name);
                return prefab.GetComponent(type) ?? prefab.AddComponent(type);
            }
            else if (type.IsAssignableFrom(typeof(GameObject)))
            {
                asset = Engine.Asset(name);
            }
            else if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
            {
                asset = (Object)Activator.CreateInstance(type);
            }
            else
            {
                Debug.LogWarning("No placeholder asset of type " + type.Name + " for " + name);
                return null;
            }
            asset.name = name;
            return asset;
        }
    }
}
