/*
 * Menu handlers that forward each store button to MainMenuManager.instance navigation. The
 * special-store and weapon-store buttons both open the weapon shop through gotoWeaponShop, while
 * coins and bucks have their own pages.
 */
using Facebook.Unity;
using GameAnalyticsSDK;
using UnityEngine;



public class StoreMenuManager : MonoBehaviour {
    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }
    public void BackClick () {
        MainMenuManager.instance.Back();
    }

    public void OnCoinsStoreClick () {
        MainMenuManager.instance.gotoCoinStore();
    }

    public void OnBuckStoreClick () {
        MainMenuManager.instance.gotoBucksStore();
    }

    public void OnWeaponStoreClick () {
        MainMenuManager.instance.gotoWeaponShop();
    }

    public void OnSpecialStoreClick () {
        MainMenuManager.instance.gotoWeaponShop();
    }
}
