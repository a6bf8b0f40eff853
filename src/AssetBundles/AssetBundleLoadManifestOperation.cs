/*
 * Loads the bundle manifest through the full asset operation. Once the inherited request finishes,
 * Update stores the manifest in AssetBundleManager's static field and returns false to stop
 * further updates.
 */
using UnityEngine;

namespace AssetBundles
{
    public class AssetBundleLoadManifestOperation : AssetBundleLoadAssetOperationFull
    {
        public AssetBundleLoadManifestOperation(string bundleName, string assetName, System.Type type) :
            base(bundleName, assetName, type)
        {}

        public override bool Update()
        {
            base.Update();

            if (m_Request != null && m_Request.isDone)
            {
                AssetBundleManager.AssetBundleManifestObject = GetAsset<AssetBundleManifest>();
                return false;
            }
            else
                return true;
        }
    }
}
