using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace AssetBundles
{
    /// <summary>
    /// Downloads asset bundles by name from BaseDownloadingURL, keeps the loaded ones and drives the
    /// asset loads made from them. Its Update has to run every frame, so LoadAssetBundles adds it to
    /// its own object.
    /// </summary>
    public class AssetBundleManager : MonoBehaviour
    {
        public static string BaseDownloadingURL = string.Empty;
        public static AssetBundleManifest AssetBundleManifestObject;

        /// <summary>
        /// For the loading bar: downloads ended so far, and how far the current one has got (0..1).
        /// </summary>
        public static float downloadNum;
        public static float downloadProgress;

        static Dictionary<string, LoadedAssetBundle> m_LoadedAssetBundles = new Dictionary<string, LoadedAssetBundle>();
        static Dictionary<string, WWW> m_DownloadingWWWs = new Dictionary<string, WWW>();
        static Dictionary<string, string> m_DownloadingErrors = new Dictionary<string, string>();
        static List<AssetBundleLoadOperation> m_InProgressOperations = new List<AssetBundleLoadOperation>();

        /// <summary>
        /// Null until the bundle is loaded; error is set when its last download failed.
        /// </summary>
        public static LoadedAssetBundle GetLoadedAssetBundle(string assetBundleName, out string error)
        {
            m_DownloadingErrors.TryGetValue(assetBundleName, out error);
            LoadedAssetBundle bundle;
            m_LoadedAssetBundles.TryGetValue(assetBundleName, out bundle);
            return bundle;
        }

        /// <summary>
        /// Downloads the bundle, or takes it from the cache when it holds that version, and ends when
        /// it is loaded or has failed. A loaded bundle is not fetched again, one being downloaded is
        /// waited for, and a failed one is tried again.
        /// </summary>
        public static IEnumerator LoadAssetBundle(string assetBundleName, float version)
        {
            if (m_LoadedAssetBundles.ContainsKey(assetBundleName))
                yield break;

            WWW download;
            if (!m_DownloadingWWWs.TryGetValue(assetBundleName, out download))
            {
                m_DownloadingErrors.Remove(assetBundleName);
                // The cache takes whole numbers: version 1.25 is kept as 125.
                download = WWW.LoadFromCacheOrDownload(BaseDownloadingURL + assetBundleName, Mathf.RoundToInt(version * 100));
                m_DownloadingWWWs.Add(assetBundleName, download);
            }
            while (!download.isDone)
            {
                downloadProgress = download.progress;
                yield return null;
            }

            // Whoever sees the download end first keeps its bundle or its error.
            if (m_DownloadingWWWs.Remove(assetBundleName))
            {
                if (download.error != null)
                    m_DownloadingErrors.Add(assetBundleName, download.error);
                else
                    m_LoadedAssetBundles.Add(assetBundleName, new LoadedAssetBundle(download.assetBundle));
                downloadNum++;
                downloadProgress = 0;
            }
        }

        /// <summary>
        /// Loads an asset of that type from a bundle loaded or being loaded by LoadAssetBundle.
        /// </summary>
        public static AssetBundleLoadAssetOperation LoadAssetAsync(string assetBundleName, string assetName, System.Type type)
        {
            AssetBundleLoadAssetOperation operation = new AssetBundleLoadAssetOperationFull(assetBundleName, assetName, type);
            m_InProgressOperations.Add(operation);
            return operation;
        }

        void Update()
        {
            for (int i = 0; i < m_InProgressOperations.Count; )
            {
                if (m_InProgressOperations[i].Update())
                    i++;
                else
                    m_InProgressOperations.RemoveAt(i);
            }
        }
    }
}
