/*
 * Builds the bucks store: for every shop entry with currency type "bucks" it creates a button
 * inside a scroll grid, shows the store price when the store has reported one, and for discounted
 * entries shows a bonus percentage comparing bucks per unit of price against the "BUCKS_001"
 * package. Clicking a button remembers its shop entry in tempData and starts a store purchase.
 * giveBucksPurchased then credits that entry's quantity, so it relies on tempData having been set
 * by a click.
 */
using UnityEngine;

public class StoreBucksHandler : MonoBehaviour
{
    public int _IDWeaponChoose;
    public GameObject PopUp;
    public int FROM;
    public GameObject CoinsPref;
    public UIGrid _Grid;
    public UIScrollView _ScrollView;
    public UILabel lblFreeCoinTimeLbl;

    string selectedCurrency;
    /// <summary>
    /// Shop entry of the last clicked button; giveBucksPurchased reads its quantity and id.
    /// </summary>
    public CreditShopData tempData;

    // Use this for initialization
    void Start()
    {
        
        int counterBucks = 0;
        int quantityBasePackage = 1;
        // Fallback base price and quantity, used until the "BUCKS_001" entry is reached with a
        // known store price. Entries visited before it are compared against these defaults.
        float BucksPriceBasePacckage = 2.99f;
        float BucksPrice = 1.99f;

        foreach (CreditShopData item in CreditShopData.objectList.Values)
        {
            if (item.currency_type == "bucks")
            {
                counterBucks++;
                GameObject curr = Instantiate(CoinsPref);
                curr.GetComponent<ShopBtnHandler>()._ID = item.id;
                curr.transform.parent = _Grid.transform;
                curr.GetComponent<UIDragScrollView>().scrollView = _ScrollView;
                curr.transform.position = new Vector3(0, 0, 0);
                curr.transform.localScale = new Vector3(1f, 1f, 1f);
                curr.name = "btn_Bucks_Store_" + counterBucks;
                curr.GetComponent<ShopBtnHandler>().SetBucks(item.icon, item.quantity, item.price_value);

                if (item.store_google != string.Empty)
                {
                    if (GlobalStoreManager.storePriceList.ContainsKey(item.store_google))
                    {
                        curr.GetComponent<ShopBtnHandler>().setRealPrice(GlobalStoreManager.storePriceList[item.store_google]);
                        // BucksPrice is only updated when the store knows the product, so an entry
                        // without a store price reuses the previous entry's price in its discount.
                        BucksPrice = GlobalStoreManager.storePriceOnlyList[item.store_google];

                        if (item.id == "BUCKS_001")
                        {
                            quantityBasePackage = item.quantity;
                            BucksPriceBasePacckage = GlobalStoreManager.storePriceOnlyList[item.store_google];
                        }
                    }
                }

                curr.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "onCrrencyClic"));

                Debug.Log(BucksPriceBasePacckage);
                if (item.discount_discount)
                {
                    curr.GetComponent<ShopBtnHandler>().Sconto.SetActive(true);

                    // Bucks per unit of price for this entry compared with the base package, as a
                    // rounded percentage. For example, a base of 100 at 1.99 gives about 50.25 per
                    // unit, and 550 at 9.99 gives about 55.06, so the ratio is about 1.096 and the
                    // label reads "+10%".
                    float rapporto1 = item.quantity / BucksPrice;
                    float rapporto2 = quantityBasePackage / BucksPriceBasePacckage;

                    float differenza = rapporto1 / rapporto2 - 1;
                    float risultato = Mathf.RoundToInt(100 * differenza);
                    int pct = int.Parse(risultato.ToString());
                    curr.GetComponent<ShopBtnHandler>().lblSconto.text = "+" + pct + "%";
                }
                else
                {
                    curr.GetComponent<ShopBtnHandler>().Sconto.SetActive(false);
                }
            }
        }
        // Rounds the count up to an even number and puts half of it on each line, giving two
        // lines. For example, 5 entries become 6, so 3 per line.
        if (counterBucks % 2 == 1) counterBucks++;
        _Grid.maxPerLine = counterBucks / 2;

        _Grid.repositionNow = true;
    }

    void OnEnable()
    {


    }

    void Update()
    {

    }

    public void BackClick()
    {
        AudioManager.stopEffectLoop("Added_banknote");
        MainMenuManager.instance.Back();

    }

    /// <summary>
    /// Identifies the shop entry through the clicked button's ShopBtnHandler id and sends its store
    /// product id to GlobalStoreManager.purchase.
    /// </summary>
    public void onCrrencyClic()
    {
        addLoading();

        GameObject clickedGameObject = UIButton.current.gameObject;

        selectedCurrency = clickedGameObject.name;

        tempData = CreditShopData.objectList[clickedGameObject.GetComponent<ShopBtnHandler>()._ID];
        AnaliticsManager.SendDesignEvent("MONEY:BuyBucks:Choose:" + tempData.id);


        addLoading();

        GlobalStoreManager.purchase(tempData.store_google);

    }

    public void OnFreeCoinClick()
    {
        MainMenuManager.instance.gotoFreeCoin();
    }

    public void giveBucksPurchased()
    {
        removeLoading();
        AnimationCoin.createPartclebuks(GameObject.Find("btn_Bucks"), GameObject.Find("btn_Bucks").transform.position);
        PlayerData.addMoney(tempData.quantity, CurrencyType.Curr2, "none", string.Empty);
        AnaliticsManager.SendDesignEvent("MONEY:BuyBucks:Buy:" + tempData.id);
        AnaliticsManager.SendResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "bucks", tempData.quantity, "MoneyShop", tempData.id);
    }

    public void removeLoading()
    {
        MainMenuManager.removeLoading();
    }

    public void addLoading()
    {
        MainMenuManager.addLoading();
    }
}
