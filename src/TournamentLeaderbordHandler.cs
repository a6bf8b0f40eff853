/*
 * Drives a ranking screen with two modes, the current tournament and the global "globalChartPoint"
 * chart, shown as NGUI rows under _Grid. OnEnable subscribes onLoadTournament and requests
 * tournament stats. That callback calls updateTournamentList, whose results go to
 * CreateLeaderbord, which builds either the tournament list or the global list. Dragging the list
 * to the bottom or top, detected in Update and onBarDragged, fetches further pages of 10 through
 * PlayfabManager.getGlobalLeaderboard. The flags isLoading and addingPosition stop a new request
 * while one is pending, and the posizioniProssime offsets mark where the next page starts. Update
 * also writes the countdown and reloads the tournament when it reaches zero, and prizeInfoClick
 * fills a table of reward zones.
 */
using System.Collections.Generic;
using UnityEngine;

public class TournamentLeaderbordHandler : MonoBehaviour {

    [HideInInspector]
    public List<GameObject> listaEntry = new List<GameObject>();
    /// <summary>
    /// Info table cells made by prizeInfoClick; each new opening destroys the previous ones.
    /// </summary>
    List<GameObject> ListaPremi = new List<GameObject>();

    public UIButton btn_Tournament;
    public UIButton btn_Leaderboard;
    [Header("tournament")]
    public GameObject TourmanetHeader;
    public UILabel lblTimer;
    public GameObject btn_Info_Prize;
    public GameObject btn_Info_Tournamnet;
    public UILabel lblBucksPrize;
    public UILabel lblCoinsPrize;
    [HideInInspector]
    public bool refreshingTournament = false;
    
    [Header("leaderboard")]
    public GameObject LeaderboarHeader;

    [Header("info panel")]
    public GameObject InfoTournamentPanel;
    public GameObject InfoTableCell;
    public UIGrid InfoGrid;
    public UIScrollView infoScroll;
    public GameObject Info;

    [Header("grid e scrollview")]
    public UIScrollBar scrollBar;
    public UIGrid _Grid;
    public UIScrollView _Scroll;
    public GameObject PrefabHolder;

    [Header("topPosition")]
    public GameObject PlayerHolder;
    public GameObject LoadingSpr;
    public GameObject LoadingBottom;
    public GameObject OpponentProfile;

    /// <summary>
    /// Selects the mode; the page callbacks check it so that results arriving after a tab switch
    /// are dropped.
    /// </summary>
    bool isTournament = false;
    /// <summary>
    /// True while a full list load is pending; it blocks tab switches, paging and the prize table
    /// until a build step clears it.
    /// </summary>
    bool isLoading = false;
    bool isscrollbarvisible = false;

    GameObject posTocenter;
    /// <summary>
    /// Index of the player's row in listaEntry, used by centra.
    /// </summary>
    int tournamentPosCenter;
    /// <summary>
    /// Zero-based start of the next global page; it starts at 10 because the first global load
    /// fetches 10 rows from offset 0, and it grows by 10 per page.
    /// </summary>
    int posizioniProssime = 10;
    /// <summary>
    /// Zero-based chart position where the next downward tournament page starts; onLoadTournament
    /// resets it to 0.
    /// </summary>
    int posizioniProssimeTournaemnt;
    /// <summary>
    /// Zero-based chart position of the topmost loaded tournament row; upward paging fetches the
    /// rows above it.
    /// </summary>
    int posizioniProssimeTournaemntup;

    /// <summary>
    /// Set when a downward tournament page comes back empty; downward paging then stops until the
    /// list is reloaded.
    /// </summary>
    public bool endLeaderboardTournament = false;

    [Header("addposition")]
    [HideInInspector]
    public bool addingPosition = false;

    int correctPositionProssime = 0;
    /// <summary>
    /// Reward zone that holds the player's tournament rank, or null when the player has no score;
    /// prizeInfoClick highlights it.
    /// </summary>
    TournamentRewardZone PlayerZone;


    void Start()
    {
	       
    }

    void OnEnable()
    {
        // Paging stays blocked until the first list has been built.
        isLoading = true;
        PlayerHolder.SetActive(false);
        
        AnaliticsManager.SendDesignEvent("SH_TOURNAMENT:View");
        // PlayerPrefs.GetInt returns 0 for a missing key, so the info panel opens only the first
        // time this screen is shown.
        if(PlayerPrefs.GetInt("FirstTimeTournament") == 0)
        {
             InfoTournamentPanel.SetActive(true);
             PlayerPrefs.SetInt("FirstTimeTournament",1);
        }

        isTournament = true;

        // Rows are destroyed from the end so each RemoveAt takes the last item and shifts nothing.
        if (listaEntry.Count != 0)
        {
            while (listaEntry.Count > 0)
            {
                Destroy(listaEntry[listaEntry.Count - 1]);
                listaEntry.RemoveAt(listaEntry.Count - 1);
            }
        }

        btn_Leaderboard.isEnabled = true;
        btn_Tournament.isEnabled = false;

        TourmanetHeader.SetActive(true);
        LeaderboarHeader.SetActive(false);

        LoadingSpr.SetActive(true);

        // Marks a refresh as running so the timer branch in Update does not start a second load.
        TournamentManager.refreshingTournament = true;

        // TournamentData.LoadingTournament is shared, so only one subscription and one stats
        // request run at a time; onLoadTournament unsubscribes itself when the stats arrive.
        if (!TournamentData.LoadingTournament)
        {
            TournamentData.LoadingTournament = true;
            TournamentManager.OnLoadedTournemant += onLoadTournament;
            TournamentManager.Instance.loadTournamentStats();
        }

    }
    public void BackClick()
    {
        // Shows the push prompt and counts this exit in PushPopUpManager.tournamentForPush before
        // returning to the main page.
        FindObjectOfType<PushPopUpManager>().showPushMessage();
        PushPopUpManager.tournamentForPush++;
        
        MainMenuManager.instance.gotoPage(navPosition.main);
    }
    void OnDisable()
    {
        // Stops any coroutine started on this behaviour when the screen is hidden.
        StopAllCoroutines();
    }
    void Update()
    {
        // While the list is being dragged, this makes the same checks as onBarDragged: a scrollbar
        // value of 1 or more means the bottom and 0 or less the top. Upward paging exists only in
        // tournament mode.
        if (_Scroll.isDragging)
        {
            if (!isTournament)
            {
                if (scrollBar.value >= 1 && !addingPosition && !isLoading)
                {
                    addingPosition = true;
                    addtoLeaderbordList();
                }
            }
            else
            {
                if (scrollBar.value >= 1 && !addingPosition && !isLoading && !endLeaderboardTournament)
                {
                    addingPosition = true;
                    addtoTournamentList();
                }
                else if (scrollBar.value <= 0 && !addingPosition && !isLoading)
                {
                    addingPosition = true;
                    addtoTournamentListUp();
                }
            }
        }

        // The countdown is written only while a timer named "tournamentTimer" exists.
        if (TimerManager.existTimer("tournamentTimer"))
        {
            string dr = LocalizedString.GetText("lbl_tr_d");
            string hr = LocalizedString.GetText("lbl_tr_h");
            string mr = LocalizedString.GetText("lbl_tr_m");
            string sr = LocalizedString.GetText("lbl_tr_s");


            // Day is treated as one-based, so 1 is subtracted to get whole days left; the other
            // parts are not zero-padded, so 5 minutes shows as "5".
            int giorni = TimerManager.instance.getTime("tournamentTimer").Day - 1;
            string ore = string.Empty + TimerManager.instance.getTime("tournamentTimer").Hour;
            string minuti = string.Empty + TimerManager.instance.getTime("tournamentTimer").Minute;
            string secondi = string.Empty + TimerManager.instance.getTime("tournamentTimer").Second;

            // The limits 86400, 3600 and 60 are seconds in a day, hour and minute, and they choose
            // the largest unit shown. For example, 5000 left is above 3600 but not 86400, so
            // hours, minutes and seconds are shown.
            if (TimerManager.instance.getDuration("tournamentTimer") > 86400)
            {
                lblTimer.text = giorni + dr + " " + ore + hr + " " + minuti + mr + " " + secondi + sr;
            }
            else
            if (TimerManager.instance.getDuration("tournamentTimer") > 3600)
            {
                lblTimer.text = ore + hr + " " + minuti + mr + " " + secondi + sr;
            }
            else if (TimerManager.instance.getDuration("tournamentTimer") > 60)
            {
                lblTimer.text = minuti + mr + " " + secondi + sr;
            }
            else if (TimerManager.instance.getDuration("tournamentTimer") > 0)
            {
                lblTimer.text = secondi + sr;
            }else if (TimerManager.instance.getDuration("tournamentTimer") <= 0 && !TournamentManager.refreshingTournament && !isLoading && !addingPosition)
            {

                // Once time runs out and nothing is pending, the refresh flag is set first so this
                // branch does not fire again on every frame while the stats reload.
                TournamentManager.refreshingTournament = true;
                lblTimer.text = LocalizedString.GetText("lbl_tournament_ended");
                if (!TournamentData.LoadingTournament)
                {
                    TournamentData.LoadingTournament = true;
                    TournamentManager.OnLoadedTournemant += onLoadTournament;
                    TournamentManager.Instance.loadTournamentStats();
                }
            }
        }
    }
    public void btnTournamentClick()
    {
        // Ignored while a load is pending; the list is rebuilt from the first tournament request.
        if (!isLoading)
        {
            AudioManager.playEffect("Click_generic");
            removeLoadingLeaderboard();
            isLoading = true;
            isTournament = true;
            btn_Leaderboard.isEnabled = true;
            btn_Tournament.isEnabled = false;
            TourmanetHeader.SetActive(true);
            LeaderboarHeader.SetActive(false);
            PlayerHolder.SetActive(false);
            updateTournamentList();
        }
    }
    public void btnLeaderClick()
    {
        // Ignored while a load is pending; the paging offsets are reset because the global list is
        // rebuilt from offset 0.
        if (!isLoading)
        {
            AudioManager.playEffect("Click_generic");
            AnaliticsManager.SendDesignEvent("SH_TOURNAMENT:Leaderboard");
            removeLoadingLeaderboard();
            isLoading = true;
            isTournament = false;
            btn_Leaderboard.isEnabled = false;
            btn_Tournament.isEnabled = true;
            TourmanetHeader.SetActive(false);
            LeaderboarHeader.SetActive(true);
            PlayerHolder.SetActive(false);
            // The first global load takes rows 0 to 9, so the next page starts at 10.
            posizioniProssime = 10;
            correctPositionProssime = 0;
            updateLeaderbordList();
        }
    }
    public void addLoaadingLeaderboard()
    {
        LoadingBottom.SetActive(true);
    }
    public void removeLoadingLeaderboard()
    {
        LoadingBottom.SetActive(false);
    }
    public void onBarDragged()
    {
        // Same end-of-list checks as in Update, run when the scrollbar itself is dragged.
        Debug.Log("OBARDRAGGED " + scrollBar.value);
        if (!isTournament)
        {
            if (scrollBar.value >= 1 && !addingPosition && !isLoading)
            {
                addingPosition = true;
                addtoLeaderbordList();
            }
        }
        else
        {
            if (scrollBar.value >= 1 && !addingPosition && !isLoading && !endLeaderboardTournament)
            {
                addingPosition = true;
                addtoTournamentList();
            }
            else if (scrollBar.value <= 0 && !addingPosition && !isLoading)
            {
                addingPosition = true;
                addtoTournamentListUp();
            }
        }
    }


    void clearLeaderboarList()
    {
        // Each row is moved out of the grid before Destroy, which Unity defers to the end of the
        // frame; otherwise the Reposition below would still lay the rows out.
        foreach (GameObject o in listaEntry)
        {
            o.transform.parent = transform;
            Destroy(o);
        }
        listaEntry = new List<GameObject>();
        _Grid.Reposition();
    }
    public void CreateLeaderbord(LeaderboardData leaderboard)
    {
        if (isTournament)
        {
            // At most one row and no score for the player means nobody is in the tournament.
            // isLoading is cleared first because btnLeaderClick ignores clicks while a load is
            // pending, and the screen then switches to the global chart.
            if (leaderboard.leaderboardList.Count <= 1 && leaderboard.playerScore <= 0)
            {
                LoadingSpr.SetActive(false);
                isLoading = false;
                MainMenuManager.instance.openGenericPopUp("lbl_tournament_error_title", "lbl_pop_tr_nessunpartecipante");
                btnLeaderClick();
            }
            else
            if (leaderboard.playerScore <= 0)
            {
                // With no tournament score, a separate list of 20 is requested through
                // getLeaderboardfirst; isLoading stays true until createTournaentLeaderboard
                // clears it.
                isLoading = true;
                TournamentManager.Instance.getLeaderboardfirst(createTournaentLeaderboard, 20);
            }
            else
            {
                isLoading = false;
                LoadingSpr.SetActive(false);
                createTournaentLeaderboard(leaderboard);
            }
        }
        else
        {
            isLoading = false;
            LoadingSpr.SetActive(false);
            createGlobalLeaderboar(leaderboard);
        }
    }
    void createTournaentLeaderboard(LeaderboardData leaderboard)
    {
        // The result can arrive after the screen has closed, and nothing is built then.
        if (gameObject.activeInHierarchy)
        {
            isLoading = false;
            LoadingSpr.SetActive(false);
            _Grid.Reposition();
            _Scroll.ResetPosition();
            GameObject _element;

            int playerPositionBadge = 0;
            int positionLeft = 0;
            bool putPosition = false;
            foreach (OpponentData opponent in leaderboard.leaderboardList)
            {
                _element = Instantiate(PrefabHolder, new Vector3(0, 0, 0), Quaternion.identity);
                _element.transform.parent = _Grid.transform;
                _element.transform.localScale = new Vector3(1, 1, 1);
                _element.GetComponent<PositionTabHandler>().SetHolder(opponent);
                // After the loop, posizioniProssimeTournaemnt is one past the last row's chart
                // position. For rows 40 to 59, the next downward page starts at 60.
                correctPositionProssime = opponent.chartPosition + 1;
                posizioniProssimeTournaemnt = opponent.chartPosition + 1;

                // Only the first row's zero-based chart position is kept as the upper paging edge,
                // which is 40 in the example above.
                if (!putPosition)
                {
                    putPosition = true;
                    posizioniProssimeTournaemntup = opponent.chartPosition;
                }

                _element.GetComponent<PositionTabHandler>().setPosition(opponent.chartPosition + 1);
                if (opponent.playfabId == PlayerData.Instance.playerId)
                {
                    posTocenter = _element;
                    // Read before Add, the count equals the index this row gets in listaEntry.
                    tournamentPosCenter = listaEntry.Count;
                    // Stored one-based here, and used below for the badge and the zone lookup.
                    leaderboard.playerPosition = opponent.chartPosition + 1;
                }

                // Chart position 0 is rank 1; that opponent is shown in PlayerHolder.
                if (opponent.chartPosition == 0)
                {
                    leaderboard.topPlayer = opponent;
                }
                // Zero-padded names, such as "0007" for position 7, keep string order the same as
                // rank order.
                _element.name = opponent.chartPosition.ToString("D4");
                _element.GetComponent<UIDragScrollView>().scrollView = _Scroll;
                listaEntry.Add(_element);
                // Rows with a zero score stay in listaEntry but are hidden, and they don't count
                // toward positionLeft.
                if(opponent.chartScore == 0)
                {
                    _element.SetActive(false);
                }else
                {
                    positionLeft = positionLeft + 1;
                }
            }
            _Grid.Reposition();
            _Scroll.ResetPosition();
            PlayerHolder.SetActive(true);

            // PlayerHolder shows rank 1 when that row was loaded, and otherwise shows the player's
            // own name, score and level.
            if (leaderboard.topPlayer != null)
            {
                PlayerHolder.GetComponent<PositionTabHandler>().SetHolder(leaderboard.topPlayer);
                if (leaderboard.topPlayer.playfabId == PlayerData.Instance.playerId)
                {
                    // No info button on the player's own entry; for anyone else, DATA holds the
                    // opponent the button refers to.
                    PlayerHolder.GetComponent<PositionTabHandler>().btnInfo.SetActive(false);
                }
                else
                {
                    PlayerHolder.GetComponent<PositionTabHandler>().btnInfo.SetActive(true);
                    PlayerHolder.GetComponent<PositionTabHandler>().DATA = leaderboard.topPlayer;
                }
                PlayerHolder.GetComponent<PositionTabHandler>().setImageProfile(leaderboard.topPlayer.ProfileImageUrl);
            }
            else
            {
                Debug.Log("Metto player nel top perche non ce nessuno ");
                PlayerHolder.GetComponent<PositionTabHandler>().lblPlayerName.text = PlayerData.Instance.name;
                PlayerHolder.GetComponent<PositionTabHandler>().lblPlayerScore.text = leaderboard.playerScore.ToString();
                PlayerHolder.GetComponent<PositionTabHandler>().lblPlayerLavel.text = string.Empty + PlayerData.Instance.level;
                // The badge shows the player's rank, set above when the player's row was loaded; it
                // stays 0 when the player has no rank.
                if (leaderboard.playerPosition != 0)
                {
                    playerPositionBadge = leaderboard.playerPosition;
                }
                PlayerHolder.GetComponent<PositionTabHandler>().setBadgePosition(playerPositionBadge);
                PlayerHolder.GetComponent<PositionTabHandler>().btnInfo.SetActive(false);
                PlayerHolder.GetComponent<PositionTabHandler>().setImageProfile(PlayerData.Instance.ProfileImageUrl);
            }
            // Scrolling is only turned on when more than 3 rows are visible; then a player with a
            // score is centred after 0.2 seconds through centra.
            if(positionLeft>3)
            {
                _Scroll.enabled = true;
                scrollBar.gameObject.SetActive(true);
                isscrollbarvisible = true;
                if (leaderboard.playerScore > 0)
                {
                    Invoke("centra", .2f);
                }
                else
                {
                    _Scroll.ResetPosition();
                }
            }else
             {
                 scrollBar.gameObject.SetActive(false);
                 isscrollbarvisible = false;
                 _Scroll.ResetPosition();
                 _Scroll.enabled = false;
             }
             
            // The zone is the first one whose running total of places reaches the player's rank;
            // if none does, the labels and PlayerZone keep their earlier values.
            int playerPosition = leaderboard.playerPosition;
            float numofplayers = 0;

            foreach (TournamentRewardZone zones in TournamentRewardZone.objectList)
            {
                // Each zone's players value is a percentage of TournamentDAU times daumultiplier,
                // rounded up. With a product of 250 and zones of 10 and 30, the totals are 25 and
                // 100, so rank 30 falls in the second zone.
                numofplayers = numofplayers + Mathf.CeilToInt(zones.players * (TournamentData.TournamentDAU * TournamentData.daumultiplier) / 100f);
                if (playerPosition <= numofplayers)
                {
                    lblBucksPrize.text = zones.awardedbucks;
                    lblCoinsPrize.text = zones.awardedcoin;
                    PlayerZone = zones;
                    break;
                }
            }
            // Players with no score belong to no zone, whatever the lookup above found.
            if (leaderboard.playerScore <= 0)
            {
                PlayerZone = null;
            }
        }
    }
    void createGlobalLeaderboar(LeaderboardData leaderboard)
    {
        _Grid.Reposition();
        _Scroll.ResetPosition();
        GameObject _element;

        int playerPosition = 0;
        // The count includes rows that are hidden below for a zero score.
        if (leaderboard.leaderboardList.Count > 3)
        {
            scrollBar.gameObject.SetActive(true);
            isscrollbarvisible = true;

        }
        else
        {
            scrollBar.gameObject.SetActive(false);
            isscrollbarvisible = false;
        }

        bool putPosition = false;

        foreach (OpponentData opponent in leaderboard.leaderboardList)
        {
            _element = Instantiate(PrefabHolder, new Vector3(0, 0, 0), Quaternion.identity);
            _element.transform.parent = _Grid.transform;
            _element.transform.localScale = new Vector3(1, 1, 1);
            _element.GetComponent<PositionTabHandler>().SetHolder(opponent);
            correctPositionProssime = opponent.chartPosition + 1;
            posizioniProssimeTournaemnt = opponent.chartPosition + 1;

            if (!putPosition)
            {
                putPosition = true;
                posizioniProssimeTournaemntup = opponent.chartPosition;
            }
            _element.GetComponent<PositionTabHandler>().setPosition(opponent.chartPosition + 1);
            // In global mode, only the player's rank is recorded here; in tournament mode, the
            // player's row is marked for centring.
            if (!isTournament)
            {
                if (opponent.playfabId == PlayerData.Instance.playerId)
                {
                    playerPosition = opponent.chartPosition + 1;
                }
            }
            else
            {
                if (opponent.playfabId == PlayerData.Instance.playerId)
                {
                    posTocenter = _element;
                    tournamentPosCenter = listaEntry.Count;
                }
            }

            _element.name = opponent.chartPosition.ToString("D4");
            _element.GetComponent<UIDragScrollView>().scrollView = _Scroll;
            listaEntry.Add(_element);
            if(opponent.chartScore == 0)
                {
                    _element.SetActive(false);
                }
        }
        _Grid.Reposition();
        _Scroll.ResetPosition();
        if (leaderboard.leaderboardList.Count <= 3)
        {
            _Scroll.enabled = false;
        }else
        {
            _Scroll.enabled = true;
        }
        PlayerHolder.SetActive(true);
        PlayerHolder.GetComponent<PositionTabHandler>().lblPlayerName.text = PlayerData.Instance.name;
        PlayerHolder.GetComponent<PositionTabHandler>().lblPlayerScore.text = leaderboard.playerScore.ToString();
        PlayerHolder.GetComponent<PositionTabHandler>().lblPlayerLavel.text = string.Empty + PlayerData.Instance.level;
        // If the player is not on the loaded page, the badge falls back to
        // leaderboard.playerPosition plus 1, which treats that value as zero-based here. For
        // example, 41 shows as 42.
        if (playerPosition == 0)
        {
            playerPosition = leaderboard.playerPosition + 1;
        }
        PlayerHolder.GetComponent<PositionTabHandler>().setBadgePosition(playerPosition);
        PlayerHolder.GetComponent<PositionTabHandler>().SetBackGround(playerPosition, true);
        PlayerHolder.GetComponent<PositionTabHandler>().setImageProfile(PlayerData.Instance.ProfileImageUrl);
        PlayerHolder.GetComponent<PositionTabHandler>().btnInfo.SetActive(false);
    }

    void updateTopPosition(OpponentData topPlayer)
    {
        // Puts rank 1 in PlayerHolder when that row turns up during upward paging, as
        // createTournaentLeaderboard does.
        PlayerHolder.GetComponent<PositionTabHandler>().SetHolder(topPlayer);
        if (topPlayer.playfabId == PlayerData.Instance.playerId)
        {
            PlayerHolder.GetComponent<PositionTabHandler>().btnInfo.SetActive(false);
        }
        else
        {
            PlayerHolder.GetComponent<PositionTabHandler>().btnInfo.SetActive(true);
            PlayerHolder.GetComponent<PositionTabHandler>().DATA = topPlayer;
        }
        PlayerHolder.GetComponent<PositionTabHandler>().setImageProfile(topPlayer.ProfileImageUrl);
    }

    void updatePlayerPosition(int _playerPosition, int _playerscore)
    {
        // Refreshes the holder when the player's row appears on a later global page.
        PlayerHolder.GetComponent<PositionTabHandler>().lblPlayerScore.text = _playerscore.ToString();
        PlayerHolder.GetComponent<PositionTabHandler>().setBadgePosition(_playerPosition);
        PlayerHolder.GetComponent<PositionTabHandler>().SetBackGround(_playerPosition, true);
        PlayerHolder.GetComponent<PositionTabHandler>().btnInfo.SetActive(false);
    }
    public void onLoadTournament(TournamentRewardZone premio)
    {
        // A fresh load restarts paging from the top and allows downward paging again.
        posizioniProssimeTournaemnt = 0;
        posizioniProssimeTournaemntup = 0;
        endLeaderboardTournament = false; 
        TournamentManager.refreshingTournament = false;
        // Unsubscribing here makes the handler run once per request, and clearing the shared flag
        // allows the next stats request.
        TournamentManager.OnLoadedTournemant -= onLoadTournament;
        TournamentData.LoadingTournament = false;

        // A non-null prize is a reward to claim: the popup shows it and the event records its zone
        // id.
        if (premio != null)
        {
            MainMenuManager.instance.pnl_PopUp_Tournament.SetActive(true);
            MainMenuManager.instance.pnl_PopUp_Tournament.GetComponent<TournamentPopUpHandler>().setText(premio);
            AnaliticsManager.SendDesignEvent("SH_TOURNAMENT:Redeem:"+premio.id); 
        }
        // The list is rebuilt only if the tournament tab is still selected; in global mode only
        // the flags above change.
        if (isTournament)
        {
            removeLoadingLeaderboard();
            isLoading = true;
            isTournament = true;
            updateTournamentList();
            btn_Leaderboard.isEnabled = true;
            btn_Tournament.isEnabled = false;
            TourmanetHeader.SetActive(true);
            LeaderboarHeader.SetActive(false);
            PlayerHolder.SetActive(false);
        }
    }

    void updateTournamentList()
    {
        // Clears the old rows and asks for 20 tournament rows; the results go to CreateLeaderbord.
        endLeaderboardTournament = false;
        LoadingSpr.SetActive(true);
        clearLeaderboarList();
        TournamentManager.Instance.getLeaderboard(CreateLeaderbord,20);
    }
    /// <summary>
    /// Needs listaEntry to hold the player's index; it is only invoked when more than 3 rows are
    /// visible.
    /// </summary>
    public void centra()
    {
        // The first and last rows are not centred directly, and the neighbour next to them is used
        // instead. For 20 rows with the player at index 19, index 18 is centred.
        if (tournamentPosCenter == 0 && listaEntry.Count >1)
        {
            tournamentPosCenter++;
        }
        if (tournamentPosCenter == listaEntry.Count-1 && listaEntry.Count >3)
        {
            tournamentPosCenter--;
        }
        // UICenterOnChild is turned on only for this one CenterOn call and then turned off again.
        _Grid.GetComponent<UICenterOnChild>().enabled = true;
        _Grid.GetComponent<UICenterOnChild>().CenterOn(listaEntry[tournamentPosCenter].transform);
        _Grid.GetComponent<UICenterOnChild>().enabled = false;

    }

    void addtoTournamentList()
    {
        addLoaadingLeaderboard();

        // The stat name is TurnemtStatName followed by the id padded to three digits, so id 7
        // gives "007".
        string tournamentStatName = TournamentData.TurnemtStatName + TournamentData.TournamentId.ToString("D3");
        PlayfabManager.Instance.getGlobalLeaderboard(addtoTournament, tournamentStatName, 10, posizioniProssimeTournaemnt);
    }
    public void addtoTournament(LeaderboardData leaderboard)
    {
        removeLoadingLeaderboard();
        // A result that arrives after switching to the global tab is dropped, and only the paging
        // flag is cleared.
        if (!isTournament)
        {
            addingPosition = false;
            return;
        }
        Debug.Log("Dimensione Leaderbord " + leaderboard.leaderboardList.Count);

        // An empty page means the end of the tournament list, and downward paging stops.
        if (leaderboard.leaderboardList.Count == 0)
        {
            endLeaderboardTournament = true;
        }

        GameObject _element;

        foreach (OpponentData opponent in leaderboard.leaderboardList)
        {
            _element = NGUITools.AddChild(_Grid.gameObject, PrefabHolder);
            _element.GetComponent<PositionTabHandler>().SetHolder(opponent);
            _element.GetComponent<PositionTabHandler>().setPosition(opponent.chartPosition + 1);
            _element.name = opponent.chartPosition.ToString("D4");
            _element.GetComponent<UIDragScrollView>().scrollView = _Scroll;
            listaEntry.Add(_element);
        }
        _Grid.Reposition();
        addingPosition = false;
        // The offset moves on by 10 whatever number of rows came back.
        posizioniProssimeTournaemnt = posizioniProssimeTournaemnt + 10;
    }
    //add top position
    void addtoTournamentListUp()
    {
        addLoaadingLeaderboard();
        // A top edge below 1 means rank 1 is already loaded, so there is nothing above to fetch.
        if(posizioniProssimeTournaemntup < 1)
        {
            removeLoadingLeaderboard();
            addingPosition = false;
            return;
        }

        // Fetches the 10 rows just above the top edge; with the edge at 40, that is offset 30,
        // rows 30 to 39. Near the top, it instead fetches all remaining rows from offset 0; with
        // the edge at 7, that is 7 rows, positions 0 to 6.
        if(posizioniProssimeTournaemntup > 10)
        {
            string tournamentStatName = TournamentData.TurnemtStatName + TournamentData.TournamentId.ToString("D3");
            PlayfabManager.Instance.getGlobalLeaderboard(addtoTournamentUp, tournamentStatName, 10, posizioniProssimeTournaemntup-10);
        }else
        {
            string tournamentStatName = TournamentData.TurnemtStatName + TournamentData.TournamentId.ToString("D3");
            PlayfabManager.Instance.getGlobalLeaderboard(addtoTournamentUp, tournamentStatName, posizioniProssimeTournaemntup, 0);
        }
    }
    public void addtoTournamentUp(LeaderboardData leaderboard)
    {
        removeLoadingLeaderboard();
        // A result that arrives after switching to the global tab is dropped, and only the paging
        // flag is cleared.
        if (!isTournament)
        {
            addingPosition = false;
            return;
        }
        GameObject _element;

        foreach (OpponentData opponent in leaderboard.leaderboardList)
        {
            _element = NGUITools.AddChild(_Grid.gameObject, PrefabHolder);
            _element.GetComponent<PositionTabHandler>().SetHolder(opponent);
            _element.GetComponent<PositionTabHandler>().setPosition(opponent.chartPosition + 1);
            _element.name = opponent.chartPosition.ToString("D4");
            _element.GetComponent<UIDragScrollView>().scrollView = _Scroll;
            listaEntry.Add(_element);
            if(opponent.chartPosition == 0)
            {
                updateTopPosition(opponent);
            }
        }
        _Grid.Reposition();
        addingPosition = false;
        // The edge drops by 10 even when fewer rows were fetched. From 7 it goes to -3, which is
        // below 1, so the next upward drag stops.
        posizioniProssimeTournaemntup = posizioniProssimeTournaemntup - 10;
    }

    void updateLeaderbordList()
    {
        // The first global page is 10 rows from offset 0, built through CreateLeaderbord.
        LoadingSpr.SetActive(true);
        clearLeaderboarList();
        PlayfabManager.Instance.getGlobalLeaderboard(CreateLeaderbord, "globalChartPoint", 10, 0);
    }
    void addtoLeaderbordList()
    {
        addLoaadingLeaderboard();
        // Asks for the next 10 global rows starting at posizioniProssime; they are added in
        // addtolist.
        PlayfabManager.Instance.getGlobalLeaderboard(addtolist, "globalChartPoint", 10, posizioniProssime);
    }
    public void addtolist(LeaderboardData leaderboard)
    {
        LoadingSpr.SetActive(false);
        removeLoadingLeaderboard();
        // A global page that arrives after switching to the tournament tab is dropped.
        if (isTournament)
        {
            addingPosition = false;
            return;
        }
        Debug.Log("Dimensione Leaderbord " + leaderboard.leaderboardList.Count);

        GameObject _element;
        foreach (OpponentData opponent in leaderboard.leaderboardList)
        {
            // When the player's row is on this page, the holder gets the new rank. Rows for the
            // player already in the list are hidden before the new row is added, so only the
            // newest one stays visible.
            if (opponent.playfabId == PlayerData.Instance.playerId)
            {
                updatePlayerPosition(opponent.chartPosition + 1, opponent.chartScore);
                foreach (GameObject el in listaEntry)
                {
                    PositionTabHandler holder = el.GetComponent<PositionTabHandler>();
                    if (holder.DATA.playfabId == PlayerData.Instance.playerId)
                    {
                        el.SetActive(false);
                    }
                }
            }
            _element = Instantiate(PrefabHolder, new Vector3(0, 0, 0), Quaternion.identity);
            _element.transform.parent = _Grid.transform;
            _element.transform.localScale = new Vector3(1, 1, 1);
            _element.GetComponent<PositionTabHandler>().SetHolder(opponent);
            correctPositionProssime = opponent.chartPosition + 1;
            _element.GetComponent<PositionTabHandler>().setPosition(opponent.chartPosition + 1);
            _element.name = opponent.chartPosition.ToString("D4");
            _element.GetComponent<UIDragScrollView>().scrollView = _Scroll;
            listaEntry.Add(_element);
        }
        _Grid.Reposition();
        addingPosition = false;
        // The next global page starts 10 places further down.
        posizioniProssime = posizioniProssime + 10;
    }

    public void prizeInfoClick()
    {
        // Blocked while a list is loading, because PlayerZone and the counts may still be
        // changing.
        if (isLoading)
        {
            return;
        }
        AudioManager.playEffect("Click_generic");
        AnaliticsManager.SendDesignEvent("SH_TOURNAMENT:ZoneHelp");
        // The list scrollbar and the info buttons are hidden while the table is open; CloseInfo
        // brings them back.
        scrollBar.gameObject.SetActive(false);
        btn_Info_Tournamnet.SetActive(false);
        btn_Info_Prize.SetActive(false);

        foreach (GameObject o in ListaPremi)
        {
            // Old cells are moved out of the grid before Destroy, because Destroy only takes
            // effect at the end of the frame.
            o.transform.parent = transform;
            Destroy(o);
        }
        ListaPremi.Clear();
        ListaPremi = new List<GameObject>();
        Info.SetActive(true);
        GameObject _element;
        TournamentRewardZone zoneSopra;
        TournamentRewardZone zona;
        float numofplayers = 0;
        bool lastZone = false;
        float forelement = 0;

        for (int i = 0; i < TournamentRewardZone.objectList.Count; i++)
        {
            zona = TournamentRewardZone.objectList[i];
            if (i == 0)
            {
                zoneSopra = null;
            }
            else
            {
                zoneSopra = TournamentRewardZone.objectList[i - 1];
            }
            _element = GameObject.Instantiate(InfoTableCell);
            _element.transform.parent = InfoGrid.transform;
            _element.transform.localScale = new Vector3(1, 1, 1);
            // Each cell gets its zone, the zone above it (null for the first), a one-based index
            // and the range of places between the previous running total and the new one. With
            // caps of 25 and 75 places, the second cell covers 25 to 100.
            forelement = numofplayers;
            numofplayers = numofplayers + Mathf.CeilToInt(zona.players * (TournamentData.TournamentDAU * TournamentData.daumultiplier) / 100f);
            if (i >= TournamentRewardZone.objectList.Count - 1)
            {
                lastZone = true;
            }
            _element.GetComponent<InfoHolderHandler>().SetText(zona, zoneSopra, i+1, (int)forelement, (int)numofplayers, lastZone);
            // The player's own zone is tinted green, matched by id.
            if (PlayerZone != null)
            {
                if (zona.id == PlayerZone.id)
                {
                    _element.GetComponent<UI2DSprite>().color = Color.green;
                }
            }
            ListaPremi.Add(_element);
        }
        // The grid and its scroll view are laid out again after all cells are added.
        InfoGrid.repositionNow = true;
        InfoGrid.Reposition();
        infoScroll.ResetPosition();
    }
    public void CloseInfo()
    {
        AudioManager.playEffect("Click_generic");
        // Restores the scrollbar to the state chosen when the list was last built.
        if (isscrollbarvisible)
        {
            scrollBar.gameObject.SetActive(true);
        }
        else
        {
            scrollBar.gameObject.SetActive(false);
        }
        btn_Info_Tournamnet.SetActive(true);
        btn_Info_Prize.SetActive(true);
        Info.SetActive(false);
    }
    public void OpenInfoTournament()
    {
        AudioManager.playEffect("Click_generic");
        // Shows the tournament info panel, which OnEnable also opens the first time the screen is
        // shown.
        InfoTournamentPanel.SetActive(true);
    }
      public void CloseInfoTorunament()
      {
        // Hides the tournament info panel again.
        AudioManager.playEffect("Click_generic");
          InfoTournamentPanel.SetActive(false);
      }
}
