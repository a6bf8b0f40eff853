// The main menu's match pages (stand-in for the Unity project's scene objects): the scenario list with its card prefab, and the opponent page.
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static partial void MainMenuMatch(MainMenuManager m, Transform ui)
        {
            OneVsOneHandler scenarios = m.pnl_one_one.GetComponent<OneVsOneHandler>();
            scenarios.scenarioScrollview = Obj<UIScrollView>("scenarioScrollview", scenarios.transform).gameObject;
            scenarios.scenarioGrid = Obj<UIGrid>("scenarioGrid", scenarios.scenarioScrollview.transform).gameObject;
            scenarios.scenarioGrid.AddComponent<UICenterOnChild>();
            scenarios.showOpponentPanel = m.pnl_ShowOpponent;
            scenarios.PopUpNoCur = m.pnl_popUpNoCUR;
            scenarios.weaponBtn = m.pnl_MainMenu.GetComponentInChildren<WeaponButtonHandler>().gameObject;
            scenarios.btnRecudeFee = Button("btnRecudeFee", scenarios.transform, scenarios, "onFeeReductionClisk").gameObject;
            Button("btn_Back", scenarios.transform, scenarios, "BackClick");

            // A scenario card: its button plays the scenario; locked cards show their cover and required level.
            GameObject card = Engine.Asset("scenarioContainer");
            ScenarioHandler handler = card.AddComponent<ScenarioHandler>();
            card.AddComponent<UIButton>().onClick.Add(new EventDelegate(handler, "onBtnPlayClick"));
            card.AddComponent<TweenAlpha>().enabled = false;
            handler.spr_FeeIcon = Obj("spr_FeeIcon", card.transform, false);
            scenarios.scenarioContainerPrefab = card;

            ShowOpponentHandler opponent = m.pnl_ShowOpponent.GetComponent<ShowOpponentHandler>();
            Button("btnPlay", opponent.transform, opponent, "onBtnPlayClick");
            Button("btn_Back", opponent.transform, opponent, "BackClick");
            if (m.pnl_Loading.transform.Find("lbl_loading") == null)
            {
                Obj<UILabel>("lbl_loading", m.pnl_Loading.transform);
            }
        }
    }
}
