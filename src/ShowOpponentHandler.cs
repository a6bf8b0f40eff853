/*
 * Runs the versus screen before a match: it shows the player's name, level and win/loss record,
 * finds an opponent, charges the entry fee and counts the prize label up, then loads the scenario
 * scene after a countdown. In the tutorial's tut2 state it uses a fixed guest opponent instead of
 * searching. Opponent search and replay loading are polled through flags on DataManager and
 * ReplayManager, and the countdown waits on the shared count field. Online matches also wait until
 * the replay has loaded before leaving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PlayFab;
using UnityEngine.SceneManagement;

public class ShowOpponentHandler : MonoBehaviour
{
    [Header("UI")]
    public UI2DSprite Background;
    public UILabel lbl_Price, lbl_Count, lbl_SetTarghet, lbl_vs;
    public GameObject priceholder, Spinner;

    [Header("player")]
    public GameObject playerContainer; // con il nome e il ranking e quant'altro del giocatore
    public UILabel lbl_PlayerName;
    public UI2DSprite playerImageProfile;
    public GameObject levelBadgePlayer;
    public UILabel lbl_levelPlayer;


    [Header("opponent")] 
    public GameObject OpponentContainer; // come il precedente ma in questo caso è l'avversario
    public UILabel lbl_OpponentName;
    public UI2DSprite opponentImageProfile;
    public GameObject levelBadgeOpponent;
    public UILabel lbl_levelOpponent;
    public UILabel lbl_winLosePlayer, lbl_winLoseOpponent;
    public GameObject Sponsordfrom;
    /// <summary>
    /// Entry fee in coins for the current scenario, computed once in Start and charged in
    /// loadOpponent.
    /// </summary>
    private int posta;
    [Header("Animation")]
    public GameObject pnl_Animation;
    public GameObject anim_player_start, anim_end, anim_opponent_start,anim_ads_start;


    // Use this for initialization
    void Start()
    {
        if (DataManager.Instance.sponsoredEntryFee)
        {
            // The Ads_Scenario reward is read as a percentage discount. For example, a fee of 1000
            // with a reward of 30 gives a factor of 0.3 and a fee of 700; the int cast drops any
            // fraction.
            float sconto = (AdsData.objectList["Ads_Scenario"].reward) / 100f;   
            posta = (int)(DataManager.Instance.CurrentScenarioData.posta - (DataManager.Instance.CurrentScenarioData.posta*sconto));
        }
        else
        {
            posta = DataManager.Instance.CurrentScenarioData.posta;
        }

        StartCoroutine(LoadAssetBundles.insance.setSprite("icone",DataManager.Instance.CurrentScenarioData.icon,Background));
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Resets the screen to placeholders, fills in the local player's data, then takes either the
    /// tutorial path or the opponent search.
    /// </summary>
    public void createVsPage()
    {
        //prepara pagina loading, mette a false tutto............

         
        GameObject.Find("lbl_loading").GetComponent<UILabel>().text = LocalizedString.GetText("lbl_find_opponent");

        playerContainer.SetActive(false);
        OpponentContainer.SetActive(false);
        lbl_vs.gameObject.SetActive(false);
        priceholder.SetActive(false);
        Spinner.SetActive(false);

        lbl_Price.text = "0";

        lbl_PlayerName.text = "???";
        lbl_OpponentName.text = "???";
        lbl_levelOpponent.text = "???";

        lbl_winLoseOpponent.text = "( " + LocalizedString.GetText("lbl_win_small") + " ? - " + LocalizedString.GetText("lbl_lose_small") + " ? )";

        if (FacebookManager.instance.profileImage) playerImageProfile.sprite2D = (FacebookManager.instance.profileImage);

        // Uses the player id as the display name when the name is empty.
        if (DataManager.Instance.playerData.name != string.Empty)
        {
            lbl_PlayerName.text = DataManager.Instance.playerData.name;
        }
        else
        {
            lbl_PlayerName.text = DataManager.Instance.playerData.playerId;
        }
        lbl_levelPlayer.text = string.Empty + DataManager.Instance.playerData.level;

        int win = DataManager.Instance.playerData.matchWon;
        // Losses are matches played minus matches won; draws are not tracked separately.
        int lost = DataManager.Instance.playerData.matchPlayed - DataManager.Instance.playerData.matchWon;

        lbl_winLosePlayer.text = "( " + LocalizedString.GetText("lbl_win_small") + " " + win + " - " + LocalizedString.GetText("lbl_lose_small") + " " + lost + " )";

        lbl_Count.text = string.Empty;
        lbl_SetTarghet.text = string.Empty;


        // The tutorial path uses a fixed opponent, charges no fee and runs no coin animation, but
        // still loads replay data and waits on the countdown coroutine.
        if (TutorialManager.state == tutorialState.tut2)
        {
            AnaliticsManager.SendDesignEvent("TUTORIAL:Step6_LoadingMatch");
            MainMenuManager.addLoading();

            OpponentData data = new OpponentData();
            data.name = "Guest-012345678901";
            data.playfabId = "0001";
            data.level = 1;


            playerContainer.SetActive(true);
            OpponentContainer.SetActive(true);
            lbl_vs.gameObject.SetActive(true);
            priceholder.SetActive(false);

            lbl_SetTarghet.text = LocalizedString.GetText("lbl_preparing_targets");
            Spinner.SetActive(true);


            DataManager.Instance.CurrentOpponentData = data;
            DataManager.Instance.isOpponentSelected = true;
            creatOpponentObject();
            ReplayManager.isReplayLoaded = false;
            StartCoroutine(loadReplayData());
            StartCoroutine(countDownRutine());
        }
        else
        {
            StartCoroutine(loadOpponent());
        }
    }

    /// <summary>
    /// Runs twenty seconds after the search starts unless cancelled. If no opponent has been
    /// selected by then, the player becomes their own opponent, which lets loadOpponent's wait loop
    /// finish.
    /// </summary>
    public void erroreLoadingOpponent()
    {
        Debug.LogError("loadingOpponentError");
        if (!DataManager.Instance.isOpponentSelected)
        {
            OpponentData data = new OpponentData();
            data.name = DataManager.Instance.playerData.name; 
            data.playfabId = DataManager.Instance.playerData.playerId;
            DataManager.Instance.CurrentOpponentData = data;
            DataManager.Instance.isOpponentSelected = true;


        }
    }

    /// <summary>
    /// Waits frame by frame until DataManager reports an opponent, either from selectOpponent or
    /// from the fallback. Only then is the fee charged, so a search that never completes within
    /// twenty seconds ends up charging with the player as the opponent.
    /// </summary>
    IEnumerator loadOpponent()
    {
        Debug.Log("SearchingOpponent...");
        MainMenuManager.addLoading();
        DataManager.Instance.selectOpponent();
        Invoke("erroreLoadingOpponent", 20); // in caso di errore carica se stesso come opponente;
        while (!DataManager.Instance.isOpponentSelected)
        {
            yield return null;
        }
        CancelInvoke("erroreLoadingOpponent");
        PlayerData.useMoney(posta, CurrencyType.Curr1, "none", string.Empty);
        AnaliticsManager.SendResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, "coins", posta, "1vs1", DataManager.Instance.CurrentScenarioData.id);
		
        AnimationCoin.creaAnimationCoin(anim_player_start, anim_end, pnl_Animation, true, priceholder);
        AnimationCoin.creaAnimationCoin(anim_opponent_start, anim_end, pnl_Animation, false, null);
        if (DataManager.Instance.sponsoredEntryFee)  AnimationCoin.creaAnimationCoin(anim_ads_start, anim_end, pnl_Animation, false, null);
        // The prize counter starts one second after the coin animations begin.
        Invoke("addPostaAnim", 1);
        lbl_Count.text = LocalizedString.GetText("lbl_" + DataManager.Instance.CurrentScenarioData.id);
        playerContainer.SetActive(true);
        OpponentContainer.SetActive(true);
        lbl_vs.gameObject.SetActive(true);
        priceholder.SetActive(true);
        creatOpponentObject();
        // Online matches load a replay and use the coroutine countdown, which also waits for the
        // replay; any other mode uses the Invoke countdown, which waits only on time.
        if (GameManager.gameMode == GameMode.online)
        {
            GameManager.useReplay = true;
            LoadReplay();
            StartCoroutine(countDownRutine());

        }
        else
        {
            GameManager.useReplay = false;
            Invoke("countDown", 1f);
        }
    }

    void LoadReplay()
    {
        Debug.Log("LoadReplay...");
        ReplayManager.isReplayLoaded = false;
        StartCoroutine(loadReplayData());
    }

    int timeourReplay;

    /// <summary>
    /// Checks once per second; after more than ten checks without a loaded replay it resets the
    /// counter and asks for the replay again, so a new request goes out about every eleven seconds
    /// until the flag is set.
    /// </summary>
    IEnumerator loadReplayData()
    {
        ReplayManager.loadReplay();
        while (!ReplayManager.isReplayLoaded)
        {
            yield return new WaitForSeconds(1);
            timeourReplay++;
            if (timeourReplay > 10)
            {
                timeourReplay = 0;
                Debug.LogError("REPLAYTIMEOUT");
                ReplayManager.loadReplay();
                
            }
        }
        Debug.Log("START...");

    }

    /// <summary>
    /// Countdown ticks left. It is shared by countDown and countDownRutine, so only one of them
    /// should run per match.
    /// </summary>
    private int count = 3;

    /// <summary>
    /// Each call removes one tick. Scheduled one second after the search ends and then every
    /// second, it loads the scene three calls later, at about three seconds.
    /// </summary>
    public void countDown()
    {
        count--;
        if (count <= 0) LoadScenarioScene();
        else Invoke("countDown", 1f);
    }

    /// <summary>
    /// Loads the scene only after at least three one-second ticks and after the replay is flagged
    /// as loaded, whichever comes later.
    /// </summary>
    IEnumerator countDownRutine()
    {
        while (count > 0)
        {
            yield return new WaitForSeconds(1);
            count--;
        }
        while (!ReplayManager.isReplayLoaded)
        {
            yield return null;
        }
        LoadScenarioScene();
    }

    /// <summary>
    /// Also removes the loading overlay added when the search or tutorial started, so it must run
    /// after addLoading to keep the overlay count balanced.
    /// </summary>
    public void creatOpponentObject()
    {

        MainMenuManager.removeLoading();



        int win = DataManager.Instance.CurrentOpponentData.matchWon;
        int lost = DataManager.Instance.CurrentOpponentData.matchPlayed - DataManager.Instance.CurrentOpponentData.matchWon;
        lbl_winLoseOpponent.text = "( " + LocalizedString.GetText("lbl_win_small") + " " + win + " - " + LocalizedString.GetText("lbl_lose_small") + " " + lost + " )";


        lbl_OpponentName.text = DataManager.Instance.CurrentOpponentData.name;
        lbl_levelOpponent.text = string.Empty + DataManager.Instance.CurrentOpponentData.level;
    }


    public void onBtnPlayClick()
    {
        Debug.Log("LOAD GAME SCENE...");
        LoadScenarioScene();
    }

    /// <summary>
    /// Turns an equipped weapon's lvlupCurrent state into current and saves it before leaving.
    /// "Scenario01" is loaded directly by scene name, while any other scenario is loaded from the
    /// asset bundle named by Bundle_ID.
    /// </summary>
    public void LoadScenarioScene()
    {
        if (PlayerData.ecquippedWeaponData.state == Weapon_shop_Table.State.lvlupCurrent)
        {
            DataManager.Instance.PlayerWaponDataList[PlayerData.ecquippedWeaponData.weaponId].state = Weapon_shop_Table.State.current;
            DataManager.Instance.savePlayerWeaponData();
        }
        
        AudioManager.stopEffectLoop("Menu_Loop");
        if (DataManager.Instance.sponsoredEntryFee) AnaliticsManager.SendDesignEvent("SH_SINGLE:VideoEntryDiscount:" + DataManager.Instance.CurrentScenarioData.id);
        AnaliticsManager.SendDesignEvent("SH_SINGLE:EnterMatch:" + DataManager.Instance.CurrentScenarioData.id + ":" + PlayerData.Instance.ecquippedWeaponId);
        if (DataManager.Instance.CurrentScenarioData.scena == "Scenario01")
        {
            SceneManager.LoadSceneAsync(DataManager.Instance.CurrentScenarioData.scena, LoadSceneMode.Single);
        }
        else
        {
            StartCoroutine(LoadAssetBundles.insance.LoadSceneAsync(DataManager.Instance.CurrentScenarioData.Bundle_ID, DataManager.Instance.CurrentScenarioData.Bundle_ID, DataManager.Instance.CurrentScenarioData.scena));
        }
    }

    public void BackClick()
    {
        MainMenuManager.instance.Back();
    }

    public void addPostaAnim()
    {
        AudioManager.playEffectLoop("Added_money_Loop");
        StartCoroutine(counter(lbl_Price, 0, DataManager.Instance.CurrentScenarioData.prize));
    }

    /// <summary>
    /// Counts the label up from da to a, one step per frame, taking big steps while far away and
    /// single steps near the end, so it never overshoots. For example, from 0 to 2500 it adds 750,
    /// then 500 twice to 1750, then 50s up to 2400, 5s up to 2490, then 1s to reach 2500. When it
    /// finishes it stops the money loop, shows the preparing-targets text and removes a remaining
    /// AnimationCoin.
    /// </summary>
    IEnumerator counter(UILabel _label, int da, int a)
    {
        while (da < a)
        {
            if ((a - da) > 2000) da += 750;
            else if ((a - da) > 1000) da += 500;
            else if ((a - da) > 100) da += 50;
            else if ((a - da) > 10) da += 5;
            else da++;

            _label.text = string.Empty + da;
            yield return null;
        }
        AudioManager.stopEffectLoop("Added_money_Loop");
        lbl_SetTarghet.text = LocalizedString.GetText("lbl_preparing_targets");
        Spinner.SetActive(true);

        if (FindObjectOfType<AnimationCoin>()) FindObjectOfType<AnimationCoin>().elimina();


    }
}
