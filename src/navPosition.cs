/// <summary>
/// Main-menu pages, as MainMenuManager.gotoPage and NavigationController know them.
/// </summary>
public enum navPosition
{
    main,
    weaponShop,
    crate,
    bucksShop,
    coinShop,
    Achivements,
    profile,
    ironScenario,
    teleScenario,
    acogScenario,
    trainingScenario,
    tournament,
    chooseWeapon,
    option
}
