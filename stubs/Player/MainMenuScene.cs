// The main menu scene (stand-in for the Unity project's MainMenu scene): the menu manager, its pages and pop-ups.
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static void MainMenu()
        {
            Transform ui = Obj<UIRoot>("UI Root", null).transform;
            MainMenuManager m = Obj<MainMenuManager>("MainMenu", ui);

            m.pnl_MainMenu = Obj("pnl_MainMenu", ui);
            MainPanelHandler main = m.pnl_MainMenu.AddComponent<MainPanelHandler>();
            GameObject free = Obj("btn_free", m.pnl_MainMenu.transform);
            Button("btn_FreeCoin", free.transform, main, "OnFreeCoinClick");
            main.sprFree = Obj<UI2DSprite>("sprFree", free.transform);
            main.sprFree.sprite2D = Resources.Load<Sprite>("Img/Free_btn");
            main.sprFree.gameObject.AddComponent<TweenAlpha>().enabled = false;
            main.acogBtn = Obj<UICenterOnChild>("acogBtn", m.pnl_MainMenu.transform).gameObject;
            BarraAltoManager bar = Obj<BarraAltoManager>("BarraAlto", ui);
            bar.gameObject.AddComponent<UIPanel>();
            bar.lblCoin = Obj<UILabel>("lblCoin", Obj<UI2DSprite>("btn_Coins", bar.transform).transform);
            bar.lblBucks = Obj<UILabel>("lblBucks", Obj("btn_Bucks", bar.transform).transform);
            WeaponButtonHandler weapon = Obj<WeaponButtonHandler>("btn_Weapon", m.pnl_MainMenu.transform);
            weapon.gameObject.AddComponent<UI2DSprite>();
            weapon.maintenace = Obj<UI2DSprite>("maintenace", weapon.transform);
            weapon.maintenaceBar = Obj<UI2DSprite>("maintenaceBar", weapon.maintenace.transform);
            ProfileHandler profile = Obj<ProfileHandler>("btn_Profile", m.pnl_MainMenu.transform);
            Obj<UI2DSprite>("img", Obj("Icon", profile.transform).transform);
            Obj<Tournamet_Button_Handler>("btn_Tournament", m.pnl_MainMenu.transform).gameObject.AddComponent<UIButton>();

            m.pnl_Achivement = Obj<AchivementHandler>("pnl_Achivement", ui, false).gameObject;
            m.pnl_Profile = Obj<ProfileManager>("pnl_Profile", ui, false).gameObject;
            m.pnl_Option = Obj<OptionMenuManager>("pnl_Option", ui, false).gameObject;
            m.pnl_Store_Coins = Obj<StoreCoinHandler>("pnl_Store_Coins", ui, false).gameObject;
            m.pnl_Store_Bucks = Obj<StoreBucksHandler>("pnl_Store_Bucks", ui, false).gameObject;
            m.pnl_Store_Weapon = Obj<StoreWeaponHandler>("pnl_Store_Weapon", ui, false).gameObject;
            m.pnl_Free_Coin = Obj<FreeCoinHandler>("pnl_Free_Coin", ui, false).gameObject;
            m.pnl_one_one = Obj<OneVsOneHandler>("pnl_one_one", ui, false).gameObject;
            m.pnl_ShowOpponent = Obj<ShowOpponentHandler>("pnl_ShowOpponent", ui, false).gameObject;
            m.pnl_Loading = Obj("pnl_Loading", ui, false);
            m.pnl_popUpNoCUR = Obj<NoCurrencyPopUp>("pnl_popUpNoCUR", ui, false).gameObject;
            m.pnl_CratesMenu = Obj<CratesMenuHandler>("pnl_CratesMenu", ui, false).gameObject;
            m.pnl_NewWeapon = Obj<NewWeaponHandler>("pnl_NewWeapon", ui, false).gameObject;
            m.pnl_UpGradeWeapon = Obj<UpgradeWeaponHandler>("pnl_UpGradeWeapon", ui, false).gameObject;
            m.pnl_RepairWeapon = Obj<RechargeWeaponHandler>("pnl_RepairWeapon", ui, false).gameObject;
            m.pnl_Choose_Weapon = Obj<ChooseWeaponHandler>("pnl_Choose_Weapon", ui, false).gameObject;
            m.pnl_GenericPopUp = Obj<PopUpHandler>("pnl_GenericPopUp", ui, false).gameObject;
            m.pnl_Dayli = Obj<DailyHandler>("pnl_Dayli", ui, false).gameObject;
            m.pnl_PopUp_Allert = Obj<PopUpAllerHandler>("pnl_PopUp_Allert", ui, false).gameObject;
            m.pnl_PopUp_Cur = Obj<PopUpCURHandler>("pnl_PopUp_Cur", ui, false).gameObject;
            m.pnl_Tournament = Obj<TournamentLeaderbordHandler>("pnl_Tournament", ui, false).gameObject;
            m.pnl_PopUp_Tournament = Obj<TournamentPopUpHandler>("pnl_PopUp_Tournament", ui, false).gameObject;
            m.pnl_tut1 = Obj("pnl_tut1", ui, false);
            m.pnl_tut2 = Obj<PnlTutorialMain>("pnl_tut2", ui, false).gameObject;
            m.pnl_blockAds = Obj("pnl_blockAds", ui, false);

            MainMenuHub(m, ui);
            MainMenuCrates(m, ui);
            MainMenuWeapons(m, ui);
            MainMenuShops(m, ui);
            MainMenuDaily(m, ui);
            MainMenuAchievements(m, ui);
            MainMenuMatch(m, ui);
            MainMenuTraining(m, ui);
            MainMenuTournament(m, ui);
        }

        // Each group of pages fills in its own details (templates, prefabs, inspector buttons) in its own file.
        static partial void MainMenuHub(MainMenuManager m, Transform ui);
        static partial void MainMenuCrates(MainMenuManager m, Transform ui);
        static partial void MainMenuWeapons(MainMenuManager m, Transform ui);
        static partial void MainMenuShops(MainMenuManager m, Transform ui);
        static partial void MainMenuDaily(MainMenuManager m, Transform ui);
        static partial void MainMenuAchievements(MainMenuManager m, Transform ui);
        static partial void MainMenuMatch(MainMenuManager m, Transform ui);
        static partial void MainMenuTraining(MainMenuManager m, Transform ui);
        static partial void MainMenuTournament(MainMenuManager m, Transform ui);
    }
}
