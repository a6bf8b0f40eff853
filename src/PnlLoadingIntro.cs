/*
 * Drives the intro loading bar through three waits: PlayFab login, asset bundle download and
 * database load. Each stage sets the fill to a fixed mark (0.15, 0.9, 1), and during the bundle
 * stage the fill grows with the download counters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PnlLoadingIntro : MonoBehaviour
{

	public UI2DSprite barraLoading;
	public UILabel lblLoadingLog;
	public int downoladNum;
	int assetBundleNumber;
    public int downoladNumber = 5;

	// Use this for initialization
	void Start()
	{
		// Reset here so the bar and label start from zero instead of counts left from before.
		AssetBundles.AssetBundleManager.downloadNum = 0.0f;
		lblLoadingLog.text = LocalizedString.GetText("lbl_loading");  
        barraLoading.fillAmount = 0.1f;
		StartCoroutine(UpdateLoadingBar());
    }


	IEnumerator UpdateLoadingBar()
	{
        lblLoadingLog.text = LocalizedString.GetText("lbl_loading");
        while (!PlayfabManager.Instance.isLoggedIn)
		{
			yield return null;
		}
		barraLoading.fillAmount = 0.15f;
		while (!LoadAssetBundles.LoadedAsset)
		{
			// Each unit of downloadNum adds 0.05, and downloadProgress (0 to 1) adds up to 0.05
			// more. For example, downloadNum 3 at progress 0.5 gives 0.15 + 0.15 + 0.025 = 0.325.
			barraLoading.fillAmount = 0.15f + (AssetBundles.AssetBundleManager.downloadNum/20f) + (AssetBundles.AssetBundleManager.downloadProgress/20f);
            // This is skipped while the lookup returns the key itself, so a missing text never
            // reaches the label.
            if (AssetBundles.AssetBundleManager.downloadNum >1 && LocalizedString.GetText("lbl_loading_asset") != "lbl_loading_asset")
            {
                lblLoadingLog.text = LocalizedString.GetText("lbl_loading_asset") + " " + (AssetBundles.AssetBundleManager.downloadNum-1) + " (" + Mathf.Round(AssetBundles.AssetBundleManager.downloadProgress * 100)+"%"+")";
            }
			yield return null;
		}
		barraLoading.fillAmount = 0.9f;
		lblLoadingLog.text = LocalizedString.GetText("lbl_loading");

		while (!DataManager.Instance.isDatabaseLoaded)
		{
			yield return null;
		}
		barraLoading.fillAmount = 1;
	}
}
