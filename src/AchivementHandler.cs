/*
 * Builds the achievement list panel. Every time the object is enabled, it destroys the rows it
 * made before and makes one row from the AchivementHolder template for each entry in
 * AchievementData.objectList. Each row's AchivementTableHandler is wired to the shared bucks,
 * coins and animation objects. UpdateGrid later refreshes the rows that already exist with fresh
 * data, looked up by their stored id, and creates no new rows. The remaining public methods are
 * button handlers that pass navigation to MainMenuManager or to the Google Play achievements
 * screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchivementHandler : MonoBehaviour {
    public GameObject btn_iOS;
    public GameObject btn_Android;
    public GameObject btn_PC;

    public int FROM;

    public GameObject AchivementHolder;

    public UIGrid _Grid;
    public UIScrollView _Scrol;

    public GameObject BucksHolder;
    public GameObject CoinsHolder;
    public GameObject AnimationLayer;


    public List<GameObject> AchivementHolderList = new List<GameObject>();

    // Use this for initialization
    void Start() {

    }

    void OnEnable() {
        foreach (GameObject holder in AchivementHolderList) {
            NGUITools.Destroy(holder);
        }
        AchivementHolderList = new List<GameObject>();
        _Grid.Reposition();
        _Scrol.ResetPosition();
        btn_Android.SetActive(true);
      
        // AchiToRedeem is reset to 0 before the rows are set up again; UpdateGrid resets it the
        // same way before refreshing.
        PlayerPrefs.SetInt("AchiToRedeem", 0);
        // The list was replaced with an empty one just above, so this block runs on every enable.
        if (AchivementHolderList.Count <= 0) {


            foreach (AchievementData data in AchievementData.objectList.Values) {
                GameObject h = Instantiate(AchivementHolder, new Vector3(0, 0, 0), Quaternion.identity);
                h.gameObject.SetActive(true);
                h.transform.parent = _Grid.transform;
                h.transform.localScale = new Vector3(1, 1, 1);
                h.transform.position = new Vector3(1, 1, 1);

                h.GetComponent<AchivementTableHandler>().setAchivement(data);
                h.GetComponent<AchivementTableHandler>().BucksHolder = BucksHolder;
                h.GetComponent<AchivementTableHandler>().CoinsHolder = CoinsHolder;
                h.GetComponent<AchivementTableHandler>().AnimationLayer = AnimationLayer;
                AchivementHolderList.Add(h);

                // The row name records the state: unlocked gives "0_" plus the id, collected gives
                // "1_", inizializing gives "2_", and any other state keeps the bare id, so a
                // collected row with id 7 is named 1_7.
                h.name = string.Empty + data.id;
                if (data.state == AchievementState.unlocked)
                    h.name = "0_" + data.id;
                if (data.state == AchievementState.collected)
                    h.name = "1_" + data.id;
                if (data.state == AchievementState.inizializing)
                    h.name = "2_" + data.id;
            }
            _Grid.Reposition();
            _Scrol.ResetPosition();
        }
    }


    // Update is called once per frame
    void Update() {

    }





    public void UpdateGrid() {
        PlayerPrefs.SetInt("AchiToRedeem", 0);
        foreach (GameObject alert in AchivementHolderList) {
            // Each row is reloaded from objectList by the id held in its tempData, so an id no
            // longer present in objectList throws KeyNotFoundException.
            alert.GetComponent<AchivementTableHandler>().setAchivement(AchievementData.objectList[alert.GetComponent<AchivementTableHandler>().tempData.id]);
        }
        _Grid.Reposition();



    }

    public void Backclick() {
        MainMenuManager.instance.Back();
    }

    public void AchievementStoreClick() {
        GlobalGooglePlayManager.instance.ShowAchievementsUI();
    }

    public void CoinClick()
    {
        MainMenuManager.instance.gotoPage(navPosition.coinShop);
    }

    public void BuckClick()
    {
        MainMenuManager.instance.gotoPage(navPosition.bucksShop);
    }
}
