// The main menu's training page (stand-in for the Unity project's scene objects): the weapon chooser with its grid of the weapon shop's rows and its buttons.
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        // Training opens this page straight from the main page (navPosition.trainingScenario); the chosen weapon's category picks the training scenario.
        static partial void MainMenuTraining(MainMenuManager m, Transform ui)
        {
            ChooseWeaponHandler choose = m.pnl_Choose_Weapon.GetComponent<ChooseWeaponHandler>();
            choose.scrollViewWeapon = Obj<UIScrollView>("scrollViewWeapon", choose.transform);
            choose.gridWeapon = Obj<UIGrid>("gridWeapon", choose.scrollViewWeapon.transform);
            choose.gridWeapon.gameObject.AddComponent<UICenterOnChild>();
            choose.weaponShopTableCellPrefab = m.pnl_Store_Weapon.GetComponent<StoreWeaponHandler>().weaponShopTableCellPrefab;
            Button("btn_Next", choose.transform, choose, "nextBtn");
            Button("btn_Back", choose.transform, choose, "backPreGameClick");
        }
    }
}
