// The main menu's tournament pages (stand-in for the MainMenu scene's tournament page, its row and prize-zone prefabs, the opponent profile and the tournament pop-up).
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static partial void MainMenuTournament(MainMenuManager m, Transform ui)
        {
            TournamentLeaderbordHandler t = m.pnl_Tournament.GetComponent<TournamentLeaderbordHandler>();
            t.btn_Tournament = Button("btn_Tournament", t.transform, t, "btnTournamentClick");
            t.btn_Leaderboard = Button("btn_Leaderboard", t.transform, t, "btnLeaderClick");
            Button("btn_Back", t.transform, t, "BackClick");
            t.TourmanetHeader = Obj("TourmanetHeader", t.transform);
            t.lblTimer = Obj<UILabel>("lblTimer", t.TourmanetHeader.transform);
            t.lblBucksPrize = Obj<UILabel>("lblBucksPrize", t.TourmanetHeader.transform);
            t.lblCoinsPrize = Obj<UILabel>("lblCoinsPrize", t.TourmanetHeader.transform);
            t.btn_Info_Prize = Button("btn_Info_Prize", t.TourmanetHeader.transform, t, "prizeInfoClick").gameObject;
            t.btn_Info_Tournamnet = Button("btn_Info_Tournamnet", t.TourmanetHeader.transform, t, "OpenInfoTournament").gameObject;
            t.LeaderboarHeader = Obj("LeaderboarHeader", t.transform, false);

            t.InfoTournamentPanel = Obj("InfoTournamentPanel", t.transform, false);
            Button("btn_Close", t.InfoTournamentPanel.transform, t, "CloseInfoTorunament");
            t.Info = Obj("Info", t.transform, false);
            t.infoScroll = Obj<UIScrollView>("infoScroll", t.Info.transform);
            t.InfoGrid = Obj<UIGrid>("InfoGrid", t.infoScroll.transform);
            Button("btn_Close", t.Info.transform, t, "CloseInfo");
            t.InfoTableCell = Engine.Asset("InfoTableCell");
            t.InfoTableCell.AddComponent<InfoHolderHandler>();
            t.InfoTableCell.AddComponent<UI2DSprite>();

            t._Scroll = Obj<UIScrollView>("_Scroll", t.transform);
            t._Grid = Obj<UIGrid>("_Grid", t._Scroll.transform);
            t._Grid.sorting = UIGrid.Sorting.Alphabetic;
            t._Grid.gameObject.AddComponent<UICenterOnChild>();
            t.scrollBar = Obj<UIScrollBar>("scrollBar", t.transform);
            t.scrollBar.onChange.Add(new EventDelegate(t, "onBarDragged"));
            t._Scroll.verticalScrollBar = t.scrollBar;
            t.PrefabHolder = Row(Engine.Asset("PositionHolder"));
            t.PlayerHolder = Row(Obj("PlayerHolder", t.transform));

            OpponentProfileHandler profile = Obj<OpponentProfileHandler>("OpponentProfile", t.transform, false);
            Button("btn_Close", profile.transform, profile, "CloseClick");
            t.OpponentProfile = profile.gameObject;

            TournamentPopUpHandler popUp = m.pnl_PopUp_Tournament.GetComponent<TournamentPopUpHandler>();
            popUp.lblButton = Obj<UILabel>("lblButton", Button("ProceedBtn", popUp.transform, popUp, "ProceedBtn").transform);

            // The main menu's tournament button opens the page and shows the countdown.
            GameObject button = m.pnl_MainMenu.transform.Find("btn_Tournament").gameObject;
            button.GetComponent<UIButton>().onClick.Add(new EventDelegate(m.pnl_MainMenu.GetComponent<MainPanelHandler>(), "OnTournamentClick"));
        }

        // A ranking row: the position, the player, their score, and the button to their profile.
        static GameObject Row(GameObject row)
        {
            PositionTabHandler holder = row.AddComponent<PositionTabHandler>();
            row.AddComponent<UI2DSprite>();
            row.AddComponent<UIDragScrollView>();
            holder.btnInfo = Button("btnInfo", row.transform, holder, "showOpponentClick").gameObject;
            return row;
        }
    }
}
