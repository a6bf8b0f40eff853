/*
 * Base for load operations that return their loaded asset by type.
 */
using UnityEngine;

namespace AssetBundles
{
    public abstract class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
    {
        abstract public T GetAsset<T>() where T : UnityEngine.Object;
    }
}
