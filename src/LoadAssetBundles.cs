using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using AssetBundles;

/// <summary>
/// Loads the game's asset bundles and puts their sprites, textures, sounds and scenes where the
/// menus and the match need them. The set* coroutines run on the caller and download a bundle
/// that is not loaded yet first.
/// </summary>
public class LoadAssetBundles : MonoBehaviour
{
    public static LoadAssetBundles insance;

    /// <summary>
    /// False while StartLoadAssetBundle is downloading.
    /// </summary>
    public static bool LoadedAsset = false;

    /// <summary>
    /// Bundle name to server version, from the "AssetBundles" title data.
    /// </summary>
    public static Dictionary<string, float> AssetBundleVersion;

    /// <summary>
    /// Where the bundles are downloaded from, the bundle name appended; set in the scene.
    /// </summary>
    public string assetBundleURL = string.Empty;

    void Awake()
    {
        insance = this;
        DontDestroyOnLoad(gameObject);
        AssetBundleManager.BaseDownloadingURL = assetBundleURL;
        gameObject.AddComponent<AssetBundleManager>();
    }

    /// <summary>
    /// Downloads every bundle of AssetBundleVersion, one after the other, and stores the version
    /// of each one loaded in PlayerPrefs "bundleVersion_" + name, which DataManager compares with
    /// the server's. LoadedAsset is set once all have been tried.
    /// </summary>
    public void StartLoadAssetBundle()
    {
        LoadedAsset = false;
        StartCoroutine(loadAllBundles());
    }

    IEnumerator loadAllBundles()
    {
        foreach (KeyValuePair<string, float> bundle in AssetBundleVersion)
        {
            yield return AssetBundleManager.LoadAssetBundle(bundle.Key, bundle.Value);
            string error;
            if (AssetBundleManager.GetLoadedAssetBundle(bundle.Key, out error) != null)
                PlayerPrefs.SetFloat("bundleVersion_" + bundle.Key, bundle.Value);
        }
        LoadedAsset = true;
    }

    IEnumerator loadBundle(string bundle)
    {
        float version;
        AssetBundleVersion.TryGetValue(bundle, out version);
        return AssetBundleManager.LoadAssetBundle(bundle, version);
    }

    // Loads the bundle, then the asset of that type, and hands it on when the bundle has it.
    IEnumerator loadAsset<T>(string bundle, string asset, System.Action<T> use) where T : Object
    {
        yield return loadBundle(bundle);
        AssetBundleLoadAssetOperation request = AssetBundleManager.LoadAssetAsync(bundle, asset, typeof(T));
        yield return request;
        if (request.GetAsset<T>() != null)
            use(request.GetAsset<T>());
    }

    public IEnumerator setSprite(string bundle, string asset, UI2DSprite target)
    {
        return loadAsset<Sprite>(bundle, asset, sprite => target.sprite2D = sprite);
    }

    public IEnumerator setSprite(string bundle, string asset, SpriteRenderer target)
    {
        return loadAsset<Sprite>(bundle, asset, sprite => target.sprite = sprite);
    }

    public IEnumerator setTexture(string bundle, string asset, MeshRenderer target, string textureName)
    {
        return loadAsset<Texture2D>(bundle, asset, texture => target.material.SetTexture(textureName, texture));
    }

    public IEnumerator setAudioEffect(string bundle, string asset, AudioSource target)
    {
        return loadAsset<AudioClip>(bundle, asset, clip => target.clip = clip);
    }

    public IEnumerator setAudioEffectAndPlay(string bundle, string asset, AudioSource target)
    {
        return loadAsset<AudioClip>(bundle, asset, clip =>
        {
            target.clip = clip;
            target.Play();
        });
    }

    /// <summary>
    /// Loads the scene from its bundle after the level bundle, in place of the scenes open now.
    /// The loading panel, when given, is shown while the bundles download.
    /// </summary>
    public IEnumerator LoadSceneAsync(string sceneAssetBundle, string levelAssetBundle, string levelName, GameObject loadingPanel = null)
    {
        if (loadingPanel != null)
            loadingPanel.SetActive(true);
        yield return loadBundle(levelAssetBundle);
        yield return loadBundle(sceneAssetBundle);
        yield return SceneManager.LoadSceneAsync(levelName, LoadSceneMode.Single);
    }
}
