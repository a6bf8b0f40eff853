// The main menu's hub (stand-in for the Unity project's scene objects): main page buttons, top bar, weapon button, profile, options, pop-ups and prompts.
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static partial void MainMenuHub(MainMenuManager m, Transform ui)
        {
            // The main page: the category buttons (the first one with its hint arrow) and the page buttons.
            MainPanelHandler main = m.pnl_MainMenu.GetComponent<MainPanelHandler>();
            main.btnGrid = Obj<UIGrid>("btnGrid", m.pnl_MainMenu.transform).gameObject;
            Obj("Arrow", Button("btn_Iron", main.btnGrid.transform, main, "CategoryIronClick").transform);
            main.acogBtn.transform.SetParent(main.btnGrid.transform, false);
            main.acogBtn.AddComponent<UIButton>().onClick.Add(new EventDelegate(main, "CategoryAcogClick"));
            Button("btn_Tele", main.btnGrid.transform, main, "CategoryTeleClick");
            Button("btn_Training", m.pnl_MainMenu.transform, main, "OnTrainingClick");
            Button("btn_Crate", m.pnl_MainMenu.transform, main, "OnCrateClick");
            Button("btn_Daily", m.pnl_MainMenu.transform, main, "OnDailyClick");
            Button("btn_Options", m.pnl_MainMenu.transform, main, "OnOptionsClick");

            BarraAltoManager bar = ui.GetComponentInChildren<BarraAltoManager>();
            bar.lblCoin.transform.parent.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(bar, "OnCoinsStoreClick"));
            bar.lblBucks.transform.parent.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(bar, "OnBuckStoreClick"));
            WeaponButtonHandler weapon = m.pnl_MainMenu.GetComponentInChildren<WeaponButtonHandler>();
            weapon.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(weapon, "OnShopClick"));
            ProfileHandler badge = m.pnl_MainMenu.GetComponentInChildren<ProfileHandler>();
            badge.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(badge, "OnProvileClick"));

            ProfileManager profile = m.pnl_Profile.GetComponent<ProfileManager>();
            Button("btn_Back", profile.transform, profile, "BackClick");
            Button("btn_CoinShop", profile.transform, profile, "OnCoinsStoreClick");
            Button("btn_BucksShop", profile.transform, profile, "OnBuckStoreClick");
            Button("btn_Achivements", profile.transform, profile, "OnAchivementClick");

            // The options: btn_LogOut is found by name when the page first opens; the Facebook button unlinks.
            OptionMenuManager options = m.pnl_Option.GetComponent<OptionMenuManager>();
            Button("btn_Back", options.transform, options, "BackClick");
            options.AudioBtn = Obj<UILabel>("AudioBtn", Button("btn_Audio", options.transform, options, "OnAudioClick").transform);
            options.MetricBtn = Obj<UILabel>("MetricBtn", Button("btn_Metric", options.transform, options, "YardMetriClick").transform);
            Button("btn_LogOut", options.transform, options, "onlogout");
            Button("btn_Facebook", options.transform, options, "onUnlink");

            PopUpHandler popUp = m.pnl_GenericPopUp.GetComponent<PopUpHandler>();
            popUp.btn1 = Obj<UIButton>("btn1", popUp.transform);
            popUp.btnText = Obj<UILabel>("btnText", popUp.btn1.transform);
            Button("btn_Close", popUp.transform, popUp, "closeBtn");
            PopUpAllerHandler warning = m.pnl_PopUp_Allert.GetComponent<PopUpAllerHandler>();
            Obj<UILabel>("lblText", warning.transform).text = LocalizedString.GetText("lbl_allert_weapon_text");
            Button("btn_Back", warning.transform, warning, "BackClick");
            Button("btn_Buy", warning.transform, warning, "BuyClick");

            // The rating and push prompts: each a manager with its own pop-up panel.
            RatePopUpManager rate = Obj<RatePopUpManager>("RatePopUp", ui);
            rate.ratePopup = Obj<UIPanel>("pnl_RatePopUp", rate.transform, false).gameObject;
            rate.lblTitle = Obj<UILabel>("lblTitle", rate.ratePopup.transform);
            rate.lblMessage = Obj<UILabel>("lblMessage", rate.ratePopup.transform);
            rate.btn1 = Obj<UIButton>("btn1", rate.ratePopup.transform);
            rate.lblBtn1 = Obj<UILabel>("lblBtn1", rate.btn1.transform);
            rate.btn2 = Obj<UIButton>("btn2", rate.ratePopup.transform);
            rate.lblBtn2 = Obj<UILabel>("lblBtn2", rate.btn2.transform);
            PushPopUpManager push = Obj<PushPopUpManager>("PushPopUp", ui);
            push.pushPopup = Obj("pnl_PushPopUp", push.transform, false);
            push.lblTitle = Obj<UILabel>("lblTitle", push.pushPopup.transform);
            push.lblMessage = Obj<UILabel>("lblMessage", push.pushPopup.transform);
            push.btn1 = Obj<UIButton>("btn1", push.pushPopup.transform);
            push.lblBtn1 = Obj<UILabel>("lblBtn1", push.btn1.transform);
            push.btn2 = Obj<UIButton>("btn2", push.pushPopup.transform);
            push.lblBtn2 = Obj<UILabel>("lblBtn2", push.btn2.transform);

            Button("btn_EndTutorial", m.pnl_tut2.transform, m.pnl_tut2.GetComponent<PnlTutorialMain>(), "onclick");
        }
    }
}
