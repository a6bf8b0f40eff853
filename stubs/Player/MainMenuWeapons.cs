// The main menu's weapon pages (stand-in for the Unity project's scene objects): the weapon shop with its pooled rows, the weapon row prefab, and the new-weapon, upgrade and repair panels.
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static partial void MainMenuWeapons(MainMenuManager m, Transform ui)
        {
            StoreWeaponHandler store = m.pnl_Store_Weapon.GetComponent<StoreWeaponHandler>();
            store.scrollViewWeapon = Obj<UIScrollView>("scrollViewWeapon", store.transform);
            store.gridWeapon = Obj<UIGrid>("gridWeapon", store.scrollViewWeapon.transform);
            store.gridWeapon.gameObject.AddComponent<UICenterOnChild>();
            store.weaponShopTableCellPrefab = WeaponRow("Weapon_shop_Table", null).gameObject;
            Button("btn_Back", store.transform, store, "BackClick");
            Button("btn_Crates", store.transform, store, "BuyClick");
            ProfileButton(store.transform, store, "GoToprofile");
            Obj<WeaponStorePool>("WeaponStorePool", ui).weaponShopTableCellPrefab = store.weaponShopTableCellPrefab;

            NewWeaponHandler newWeapon = m.pnl_NewWeapon.GetComponent<NewWeaponHandler>();
            Weapon_shop_Table newRow = WeaponRow("weaponPrefab", newWeapon.transform);
            newWeapon.weaponPrefab = newRow.gameObject;
            // The row's own button equips the new weapon.
            newWeapon.btnEcquip = newRow.btn_state.gameObject;
            Button("btn_Proceed", newWeapon.transform, newWeapon, "ProceedBtn");

            UpgradeWeaponHandler upgrade = m.pnl_UpGradeWeapon.GetComponent<UpgradeWeaponHandler>();
            Weapon_shop_Table upgradeRow = WeaponRow("weaponPrefab", upgrade.transform);
            upgrade.weaponPrefab = upgradeRow.gameObject;
            upgrade.charginFlash = Flash("charginFlash", upgrade.transform);
            upgrade.zoomFlash = Flash("zoomFlash", upgrade.transform);
            upgrade.precisionFlash = Flash("precisionFlash", upgrade.transform);
            upgrade.rangeFlash = Flash("rangeFlash", upgrade.transform);
            upgrade.reliabiliFlash = Flash("reliabiliFlash", upgrade.transform);
            Button("btn_Proceed", upgrade.transform, upgrade, "ProceedBtn");

            RechargeWeaponHandler recharge = m.pnl_RepairWeapon.GetComponent<RechargeWeaponHandler>();
            Weapon_shop_Table rechargeRow = WeaponRow("weaponObject", recharge.transform);
            recharge.weaponObject = rechargeRow.gameObject;
            recharge.FlashEffect = Flash("FlashEffect", recharge.transform);
            Button("btn_Proceed", recharge.transform, recharge, "ProceedBtn");
            Button("btn_Ecquip", recharge.transform, recharge, "useClick");

            // The panels' rows belong to no list: the shop and the chooser stay unset on them.
            Unwired.Add(newRow);
            Unwired.Add(upgradeRow);
            Unwired.Add(rechargeRow);
        }

        // A weapon row (the Weapon_shop_Table cell prefab when parent is null): its button and price with their labels,
        // the upkeep icon and bar, and the sprite the repair tween tints.
        public static Weapon_shop_Table WeaponRow(string name, Transform parent)
        {
            GameObject go = parent == null ? Engine.Asset(name) : Obj(name, parent);
            Weapon_shop_Table row = go.AddComponent<Weapon_shop_Table>();
            row.lbl_Title = Obj<UILabel>("lbl_Title", go.transform);
            row.btn_state = Obj<UIButton>("btn_state", go.transform);
            row.Lbl_button = Obj<UILabel>("Lbl_button", row.btn_state.transform);
            row.spr_Price = Obj<UI2DSprite>("spr_Price", go.transform);
            row.lbl_Price = Obj<UILabel>("lbl_Price", row.spr_Price.transform);
            row.iconRepair = Obj<UI2DSprite>("iconRepair", go.transform);
            row.repairBar = Obj<UI2DSprite>("repairBar", row.iconRepair.transform);
            row.repairIconAnimation = Obj<TweenColor>("repairIconAnimation", go.transform);
            row.repairIconAnimation.gameObject.AddComponent<UI2DSprite>();
            row.repairIconAnimation.enabled = false;
            return row;
        }

        static TweenAlpha Flash(string name, Transform parent)
        {
            TweenAlpha flash = Obj<TweenAlpha>(name, parent, false);
            flash.gameObject.AddComponent<UI2DSprite>();
            flash.enabled = false;
            return flash;
        }
    }
}
