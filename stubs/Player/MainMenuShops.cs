// The main menu's shops (stand-in for the Unity project's scene objects): the coin and bucks shops with their pack template, the store tabs, the no-currency and currency pop-ups.
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static partial void MainMenuShops(MainMenuManager m, Transform ui)
        {
            // One pack button, copied per CreditShop entry; its bonus label sits in the bonus badge.
            GameObject pack = Engine.Asset("btn_Store_Pack");
            pack.AddComponent<UIButton>();
            pack.AddComponent<UIDragScrollView>();
            ShopBtnHandler shop = pack.AddComponent<ShopBtnHandler>();
            pack.AddComponent<StoreItemData>();
            shop.Sconto = Obj("Sconto", pack.transform);
            shop.lblSconto = Obj<UILabel>("lblSconto", shop.Sconto.transform);

            StoreCoinHandler coins = m.pnl_Store_Coins.GetComponent<StoreCoinHandler>();
            coins.CoinsPref = pack;
            Button("btnBack", coins.transform, coins, "BackClick");
            Button("btnGotoFreeCoin", coins.transform, coins, "OnFreeCoinClick");
            StoreTabs(coins.transform);

            StoreBucksHandler bucks = m.pnl_Store_Bucks.GetComponent<StoreBucksHandler>();
            bucks.CoinsPref = pack;
            Button("btnBack", bucks.transform, bucks, "BackClick");
            Button("btnGotoFreeCoin", bucks.transform, bucks, "OnFreeCoinClick");
            StoreTabs(bucks.transform);

            NoCurrencyPopUp noCur = m.pnl_popUpNoCUR.GetComponent<NoCurrencyPopUp>();
            noCur.btncoin = Button("btncoin", noCur.transform, noCur, "gotoStoreCoin").gameObject;
            noCur.lblBtncoin = Obj<UILabel>("lblBtncoin", noCur.btncoin.transform);
            noCur.btnbuks = Button("btnbuks", noCur.transform, noCur, "gotoStoreBuks").gameObject;
            noCur.lblBtnbucks = Obj<UILabel>("lblBtnbucks", noCur.btnbuks.transform);
            Button("btnClose", noCur.transform, noCur, "OnCloseBtn");

            PopUpCURHandler cur = m.pnl_PopUp_Cur.GetComponent<PopUpCURHandler>();
            cur.CoinIcon = Obj("CoinIcon", cur.transform);
            cur.lbl_Coins = Obj<UILabel>("lbl_Coins", cur.CoinIcon.transform);
            cur.BucksIcon = Obj("BucksIcon", cur.transform);
            cur.lbl_Bucks = Obj<UILabel>("lbl_Bucks", cur.BucksIcon.transform);
            cur.Coinstore = m.pnl_Store_Coins;
            cur.btn_Close = Button("btn_Close", cur.transform, cur, "OnCloseBtn").gameObject;
        }

        // The store hub's section tabs, on each shop page.
        static void StoreTabs(Transform page)
        {
            StoreMenuManager hub = Obj<StoreMenuManager>("StoreMenu", page);
            Button("tab_Coins", hub.transform, hub, "OnCoinsStoreClick");
            Button("tab_Bucks", hub.transform, hub, "OnBuckStoreClick");
            Button("tab_Weapons", hub.transform, hub, "OnWeaponStoreClick");
            Button("tab_Special", hub.transform, hub, "OnSpecialStoreClick");
        }
    }
}
