/*
 * Builds the coin-pack shop from the coins entries of CreditShopData.objectList and handles buying
 * them. Start clones one button per coins pack under the grid. It names each button
 * btn_Coin_Store_N by its place in the enumeration and wires its click to onCrrencyClic by method
 * name. For discounted packs it shows a bonus percentage measured against the COINS_001 pack. On
 * click, the button name picks the case and the pack id stored on its ShopBtnHandler looks up
 * price and quantity; the purchase then spends Curr2, grants Curr1 and reports analytics, or opens
 * the not-enough-currency popup.
 */
using GameAnalyticsSDK;
using UnityEngine;

public class StoreCoinHandler : MonoBehaviour {
    #region Variables
    public int _IDWeaponChoose;
    public GameObject PopUp;

    /// <summary>
    /// Prefab cloned once per coins pack; Start needs it to carry ShopBtnHandler, UIDragScrollView
    /// and UIButton components.
    /// </summary>
    public GameObject CoinsPref;

    public UIGrid _Grid;
    public UIScrollView _ScrollView;
    public int FROM;

    public UILabel lblFreeCoinTimeLbl;
    #endregion

    #region Data members
    string selectedCurrency;

    #endregion

    #region Service
    #endregion

    #region Unity Methods
    // Use this for initialization
    void Start () {
        // Index counts the coins packs seen so far and is both the button-name suffix and the grid
        // sizing count. coinsmoney and coinsPrice hold the COINS_001 baseline and stay zero until
        // that pack is enumerated, so a discounted pack listed before it is measured against
        // zeros.
        int Index = 0;
        int coinsmoney = 0;
        int coinsPrice = 0;
        foreach (CreditShopData shopData in CreditShopData.objectList.Values) {

            if (shopData.currency_type == "coins") {
                Index++;
                GameObject clone = Instantiate(CoinsPref);
                clone.GetComponent<ShopBtnHandler>()._ID = shopData.id;
                if (shopData.id == "COINS_001") {
                    coinsmoney = shopData.quantity;
                    coinsPrice = shopData.price_value;
                }
                clone.GetComponent<ShopBtnHandler>().SetCoins(shopData.icon, shopData.quantity, shopData.price_value);
                clone.transform.parent = _Grid.transform;
                clone.GetComponent<UIDragScrollView>().scrollView = _ScrollView;
                // Assigning transform.parent keeps the world transform, so the position is set to
                // the origin and the local scale reset to 1 here; the grid lays the children out
                // at the end of Start.
                clone.transform.position = new Vector3(0, 0, 0);
                clone.transform.localScale = new Vector3(1, 1, 1);

                // The name is the only link to the purchase code: onCrrencyClic switches on it, so
                // only the first five coins packs have a case.
                clone.name = "btn_Coin_Store_" + Index;
                // The delegate finds the handler by its string name, so renaming onCrrencyClic
                // breaks every button without a compile error.
                clone.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "onCrrencyClic"));

                if (shopData.discount_discount) {
                    clone.GetComponent<ShopBtnHandler>().Sconto.SetActive(true);
                    // The bonus is this pack's coins per price over that of COINS_001, minus one.
                    // With COINS_001 at 100 coins for 10 and this pack at 600 for 50, the ratios
                    // are 10 and 12, and 12/10 - 1 = 0.2, shown as +20%.
                    float rapporto1 = (float)shopData.quantity / (float)shopData.price_value;
                    float rapporto2 = (float)coinsmoney / (float)coinsPrice;
                    float differenza = (rapporto1 / rapporto2) - 1;
                    float risultato = 100 * differenza;
                    int risultatoInt = Mathf.RoundToInt(risultato);
                    clone.GetComponent<ShopBtnHandler>().lblSconto.text = "+" + risultatoInt + "%";
                }
                else {
                    clone.GetComponent<ShopBtnHandler>().Sconto.SetActive(false);
                }
            }
        }
        // Rounds an odd count up so the grid gets two rows: 5 packs become 6 and maxPerLine
        // becomes 3, giving rows of 3 and 2.
        if (Index % 2 == 1) {
            Index++;
        }
        _Grid.maxPerLine = Index / 2;
        _Grid.repositionNow = true;

    }

    // Update is called once per frame
    void Update () {

    }
    #endregion

    #region Button Methods
    public void BackClick () {
        // The looping money effect is stopped first so it does not continue after this page is
        // left.
        AudioManager.stopEffectLoop("Added_money_Loop");
        MainMenuManager.instance.Back();
    }

    public void onCrrencyClic () {
        // UIButton.current is the button whose onClick is firing, so this only works when run from
        // a button click; its name and its ShopBtnHandler id identify the pack.
        GameObject go = UIButton.current.gameObject;
        selectedCurrency = go.name;

        CreditShopData creditData = CreditShopData.objectList[go.GetComponent<ShopBtnHandler>()._ID];

        switch (go.name) {
            case "btn_Coin_Store_1":
                // Coins are granted and events sent only when useMoney returns true for the Curr2
                // price; the particle effect starts at the btn_Coins object found by name.
                if (PlayerData.useMoney(creditData.price_value, CurrencyType.Curr2, "none", string.Empty)) {
                    AnimationCoin.createPartcleCoin(GameObject.Find("btn_Coins"), GameObject.Find("btn_Coins").transform.position);
                    PlayerData.addMoney(creditData.quantity, CurrencyType.Curr1, "none", string.Empty);
                    AnaliticsManager.SendDesignEvent("MONEY:BuyCoins:Buy:" + go.GetComponent<ShopBtnHandler>()._ID);
                    // Analytics records the price as bucks leaving and the quantity as coins
                    // entering, both tagged with the pack id.
                    AnaliticsManager.SendResourceEvent(GAResourceFlowType.Sink, "bucks", creditData.price_value, "MoneyShop", go.GetComponent<ShopBtnHandler>()._ID);
                    AnaliticsManager.SendResourceEvent(GAResourceFlowType.Source, "coins", creditData.quantity, "MoneyShop", go.GetComponent<ShopBtnHandler>()._ID);
                }

                else {
                    MainMenuManager.instance.popUpNoCur(CurrencyType.Curr2);
                }

                break;
            // Cases 2 to 5 repeat case 1 with the same calls, so any change to the purchase flow
            // has to be made in every case.
            case "btn_Coin_Store_2":
                if (PlayerData.useMoney(creditData.price_value, CurrencyType.Curr2, "none", string.Empty)) {
                    AnimationCoin.createPartcleCoin(GameObject.Find("btn_Coins"), GameObject.Find("btn_Coins").transform.position);
                    PlayerData.addMoney(creditData.quantity, CurrencyType.Curr1, "none", string.Empty);
                    AnaliticsManager.SendResourceEvent(GAResourceFlowType.Sink, "bucks", creditData.price_value, "MoneyShop", go.GetComponent<ShopBtnHandler>()._ID);
                    AnaliticsManager.SendDesignEvent("MONEY:BuyCoins:Buy:" + go.GetComponent<ShopBtnHandler>()._ID);
                    AnaliticsManager.SendResourceEvent(GAResourceFlowType.Source, "coins", creditData.quantity, "MoneyShop", go.GetComponent<ShopBtnHandler>()._ID);
                }
                else {
                    MainMenuManager.instance.popUpNoCur(CurrencyType.Curr2);
                }
                break;
            case "btn_Coin_Store_3":
                if (PlayerData.useMoney(creditData.price_value, CurrencyType.Curr2, "none", string.Empty)) {
                    AnimationCoin.createPartcleCoin(GameObject.Find("btn_Coins"), GameObject.Find("btn_Coins").transform.position);
                    PlayerData.addMoney(creditData.quantity, CurrencyType.Curr1, "none", string.Empty);
                    AnaliticsManager.SendDesignEvent("MONEY:BuyCoins:Buy:" + go.GetComponent<ShopBtnHandler>()._ID);
                    AnaliticsManager.SendResourceEvent(GAResourceFlowType.Sink, "bucks", creditData.price_value, "MoneyShop", go.GetComponent<ShopBtnHandler>()._ID);
                    AnaliticsManager.SendResourceEvent(GAResourceFlowType.Source, "coins", creditData.quantity, "MoneyShop", go.GetComponent<ShopBtnHandler>()._ID);
                }
                else {
                    MainMenuManager.instance.popUpNoCur(CurrencyType.Curr2);
                }
                break;
            case "btn_Coin_Store_4":
                if (PlayerData.useMoney(creditData.price_value, CurrencyType.Curr2, "none", string.Empty)) {
                    AnimationCoin.createPartcleCoin(GameObject.Find("btn_Coins"), GameObject.Find("btn_Coins").transform.position);
                    PlayerData.addMoney(creditData.quantity, CurrencyType.Curr1, "none", string.Empty);
                    AnaliticsManager.SendDesignEvent("MONEY:BuyCoins:Buy:" + go.GetComponent<ShopBtnHandler>()._ID);
                    AnaliticsManager.SendResourceEvent(GAResourceFlowType.Sink, "bucks", creditData.price_value, "MoneyShop", go.GetComponent<ShopBtnHandler>()._ID);
                    AnaliticsManager.SendResourceEvent(GAResourceFlowType.Source, "coins", creditData.quantity, "MoneyShop", go.GetComponent<ShopBtnHandler>()._ID);
                }
                else {
                    MainMenuManager.instance.popUpNoCur(CurrencyType.Curr2);
                }
                break;
            case "btn_Coin_Store_5":
                if (PlayerData.useMoney(creditData.price_value, CurrencyType.Curr2, "none", string.Empty)) {
                    AnimationCoin.createPartcleCoin(GameObject.Find("btn_Coins"), GameObject.Find("btn_Coins").transform.position);
                    PlayerData.addMoney(creditData.quantity, CurrencyType.Curr1, "none", string.Empty);
                    AnaliticsManager.SendDesignEvent("MONEY:BuyCoins:Buy:" + go.GetComponent<ShopBtnHandler>()._ID);
                    AnaliticsManager.SendResourceEvent(GAResourceFlowType.Sink, "bucks", creditData.price_value, "MoneyShop", go.GetComponent<ShopBtnHandler>()._ID);
                    AnaliticsManager.SendResourceEvent(GAResourceFlowType.Source, "coins", creditData.quantity, "MoneyShop", go.GetComponent<ShopBtnHandler>()._ID);
                }
                else {
                    MainMenuManager.instance.popUpNoCur(CurrencyType.Curr2);
                }
                break;

        }
    }
    public void OnFreeCoinClick () {
        MainMenuManager.instance.gotoFreeCoin();
    }
    #endregion

    #region Methods
    #endregion
}
