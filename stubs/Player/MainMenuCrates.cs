// The main menu's crate pages (stand-in for the Unity project's scene objects): the crate shop with its crate template and buy button, and the opening view.
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static partial void MainMenuCrates(MainMenuManager m, Transform ui)
        {
            CratesMenuHandler menu = m.pnl_CratesMenu.GetComponent<CratesMenuHandler>();
            menu.CrateSelect = Obj("CrateSelect", menu.transform);
            menu._ScrollView = Obj<UIScrollView>("_ScrollView", menu.CrateSelect.transform);
            menu._Grid = Obj<UIGrid>("_Grid", menu._ScrollView.transform);
            menu.CrateOpen = Obj("CrateOpen", menu.transform, false);
            menu.crateDapreire = Obj<UI2DSprite>("crateDapreire", menu.CrateOpen.transform);
            menu.BackBtn = Button("btn_Back", menu.transform, menu, "btnBackClick").gameObject;
            // The top bar with the wallet hides while a crate opens.
            menu.BarraAlto = ui.GetComponentInChildren<BarraAltoManager>().gameObject;
            ProfileButton(menu.transform, menu, "onProfileClick");

            // One crate of the shop, copied per crate: odds, icon, price, the special banner and the buy button.
            GameObject crate = Engine.Asset("Crate");
            CrateHandler handler = crate.AddComponent<CrateHandler>();
            crate.AddComponent<UIDragScrollView>();
            handler.Fascia = Obj<UI2DSprite>("Fascia", crate.transform);
            handler.lblFascia = Obj<UILabel>("lblFascia", handler.Fascia.transform);
            Button("btn_Buy", crate.transform, handler, "BuyClick");
            menu.Crates = crate;
        }

        // A page's profile button, with the profile widget that an unlocked achievement refreshes.
        static void ProfileButton(Transform page, MonoBehaviour target, string method)
        {
            ProfileHandler profile = Button("btn_Profile", page, target, method).gameObject.AddComponent<ProfileHandler>();
            Obj<UI2DSprite>("img", Obj("Icon", profile.transform).transform);
        }
    }
}
