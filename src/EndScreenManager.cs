/*
 * Runs the results screen after a match. In multiplayer it fills in both players' names, levels,
 * scores and win/loss records, and decides win, draw or loss. It then updates match counters,
 * achievements and tournament stats, and animates the coin payout and the XP bar. In training it
 * shows the score and may play an interstitial before leaving. Start picks the branch from
 * GameManager.gameMode, and animazioneGiafatta lets only the first payout routine run, while
 * xpAccreditati marks XP as credited. Ad cooldowns persist in PlayerPrefs as a view counter per ad
 * id and a time string under the id plus "_frequency", which is rebuilt into TimerManager timers
 * on the next visit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using GameAnalyticsSDK;

public class EndScreenManager : MonoBehaviour
{
    [Header("Panel")]
    public GameObject pnl_blockAds;
    /// <summary>
    /// mainPanel holds the multiplayer results and endTraining the training results. pnlLoading is
    /// shown while whaitForAssetLoad waits for the asset bundles.
    /// </summary>
    public GameObject mainPanel,levelUpPanel,endTraining,pnlLoading;
    /// <summary>
    /// Filled asynchronously in Start with the current scenario's icon from the "icone" bundle.
    /// </summary>
    public UI2DSprite BackGround;

    [Header("UI")]
    public UILabel lblResults;
    public UILabel lblPlayerName;
    public UI2DSprite playerImageProfile;
    public UILabel lblPlayerName02;
    public UILabel lblPlayerLevel;
    public UILabel lbl_levelOpponent,lbl_levelPlayer,lbl_winLosePlayer,lblOpponentName;
    public UI2DSprite opponentImageProfile;

    public UILabel lblPlayerScore;
    public UILabel lblOpponentScore;
    public UILabel lbl_winLoseOpponent;

    /// <summary>
    /// profileHolder and opponentHolder get the winnerHolder sprite for whoever won, and they are
    /// the targets the coin animations fly to.
    /// </summary>
    public UI2DSprite profileHolder;
    public TweenScale playerWinLabel;
    public TweenScale opponentWinLabel;
    public UI2DSprite opponentHolder;
    public Sprite winnerHolder;

    /// <summary>
    /// Shows the bonus percentage of the "Ads_Winner" entry while the video offer is on screen, for
    /// example reward 50 gives "+50%".
    /// </summary>
    public UILabel lblPrizeMultiplaier;

    [Header("xp")]
    public UI2DSprite XpRewardContainer;
    public UILabel lblXp;
    public UI2DSprite playerIcon;
    public GameObject sponsorHolder;

    [Header("money")]
    public GameObject MoneyRewardContainer;
    /// <summary>
    /// PareggioAnimation, PersoAniamtion and runAnimazioneConin read the amount back with
    /// int.Parse, so the label must hold a plain integer when they run. After a full video it
    /// carries a percent suffix, which is why that path counts down from TotalPrice instead.
    /// </summary>
    public UILabel lblCoinsValue;
    /// <summary>
    /// CurrentPosta and CurrentPrize are copied from the scenario data in GameEnd.
    /// </summary>
    private int CurrentPosta;
    private int CurrentPrize;
    /// <summary>
    /// Starts as the player's xpPoint before this match is credited, and riempimentoBarra advances
    /// it as the bar fills.
    /// </summary>
    private int CurrentXp;

    [Header("Buttons")]
    public GameObject btnContinue;
    public GameObject btnNoAds;
    public GameObject btnYesAds;

    [Header("Training")]
    public UILabel tr_PlayerName;
    public UILabel tr_Score;
    public UI2DSprite BackGroundTraining;

    //PopUp Var
    private bool AdsCoolDown=false;


    /// <summary>
    /// The XP this match earns, from PlayerData.XpGained(xpState). Being static, it keeps its value
    /// across scene loads until the next GameEnd overwrites it.
    /// </summary>
    public static int CurrentXpGained = 0;
    /// <summary>
    /// 0 for a win, 1 for a loss, 2 for a draw. It is passed to PlayerData.XpGained and checked in
    /// onContinueClick, and it stays 0 in training.
    /// </summary>
    int xpState = 0;
    /// <summary>
    /// Coins that addPostaReward credits. It gets the prize on a win, plus the bonus after a full
    /// video: prize 200 with reward 50 gives 200 + 100 = 300. It stays 0 on a draw or loss, because
    /// the draw's posta is credited directly by PareggioAnimation.
    /// </summary>
    int TotalPrice = 0;

    [Header("Animation")]
    public GameObject animationPanel;
    /// <summary>
    /// Start and end anchors handed to AnimationCoin.creaAnimationCoin: coins fly from anim_start
    /// to the player or opponent end.
    /// </summary>
    public GameObject anim_start, anim_player_end, anim_opponent_end, anim_ads_start;
    /// <summary>
    /// Guard shared by every payout routine, so coins are credited and animated at most once per
    /// screen even when a timer, a button and onContinueClick all reach them.
    /// </summary>
    bool animazioneGiafatta = false;
    /// <summary>
    /// Set by CloseVideo after a full view, and makes addXpPrice leave the screen after 2 seconds.
    /// </summary>
    bool vistoAds = false;
    /// <summary>
    /// Set once addXpPrice has credited this match's XP.
    /// </summary>
    bool xpAccreditati = false;
    /// <summary>
    /// The per-step decrement used by counterBack when the gap is above 100, one hundredth of the
    /// gap.
    /// </summary>
    float quantoDiminuisce;

    // Use this for initialization
    void Start()
    {

        // Both flags start clear, so the single-payout guard and the video result begin fresh on
        // every visit to this scene.
        animazioneGiafatta = false;
        vistoAds = false;
        // Without DataManager none of the labels can be filled, so the scene sends the player back
        // to the start menu.
        if (DataManager.Instance == null)
        {
          
            // LoadScene only takes effect at the end of the frame, so Start stops here.
            SceneManager.LoadScene("StartMenu");
            return;
        }

        // In the tut3 tutorial state no results are shown: the loading panel appears and
        // whaitForAssetLoad goes on to the main menu.
        if (TutorialManager.state == tutorialState.tut3)
        {
            pnlLoading.SetActive(true);
            StartCoroutine(whaitForAssetLoad());
            return;
        }
        // The level-up panel stays hidden until riempimentoBarra finds the gained XP reaches the
        // threshold.
        levelUpPanel.SetActive(false);
        DataManager.Instance.sponsoredEntryFee = false;
        if (GameManager.gameMode == GameMode.multiplayer)
        {
            // JumpTo is set per outcome: 1 here, 3 after a level-up in addXpPrice, and 2 on
            // training exit in exitTrainging.
            MainMenuManager.JumpTo = 1;
            endTraining.SetActive(false);
            mainPanel.SetActive(true);
            GameEnd();
            // Replay upload is skipped during the first two tutorial steps.
            if (TutorialManager.state != tutorialState.tut2&&
                TutorialManager.state != tutorialState.tut1)
            {
Debug.Log ("salva replay");
                string tmplevel = string.Empty;

                // The level is padded to three digits and joined to the scenario, so scenario "s1"
                // at level 7 gives the key "s1_007".
                tmplevel = PlayerData.Instance.level.ToString("D3");
                string _id = ReplayManager.PARAM_scenary + "_" + tmplevel;

                // A replay is uploaded only when a ReplayData entry exists for that key and the
                // player's score reaches its minscore.
                if (ReplayData.objectList.ContainsKey(_id))
                {
Debug.Log ("salva replay2");
                    ReplayData _obj = ReplayData.objectList[_id];
                    if (GlobalVar.PLAYERSCORE >= _obj.minscore)
                    {
Debug.Log("salva replay1");
    					string platform = "editor";
    					platform = "android";

						// Sends scenario, level, replay file string and its sha1 to the
						// "WriteReplay" cloud script. Its callback onloadfile only logs.
						PlayfabManager.Instance.runCloudCode("WriteReplay",
    						new {
    							param1 = ReplayManager.PARAM_scenary,
    							param2 = ReplayManager.PARAM_level,
    							param3 = ReplayManager.PARAM_fileString,
    							param4 = ReplayManager.PARAM_sha1,
    						param5 = platform}, onloadfile);

                    }
                }
            }
            StartCoroutine(LoadAssetBundles.insance.setSprite("icone",
                DataManager.Instance.CurrentScenarioData.icon, BackGround));
        }
        else if (GameManager.gameMode == GameMode.training)
        {
            // Training shows its own panel, fills the name and score, and then lets ShowAds decide
            // on an interstitial before leaving.
            mainPanel.SetActive(false);
            endTraining.SetActive(true);
            TrainingEnd();
            ShowAds();
        }
    }

    void OnDisable()
    {
        // Stops the counter, XP bar and asset-wait coroutines and every looping reward sound, so
        // none keep running once the screen goes away.
        StopAllCoroutines();
        AudioManager.stopEffectLoop("Added_money_Loop_Anim");
            AudioManager.stopEffectLoop("Added_banknote_Anim");
            AudioManager.stopEffectLoop("Added_money_Loop");
            AudioManager.stopEffectLoop("Added_banknote");
        AudioManager.stopEffectLoop("xp");
        StopAllCoroutines();
    }

    public void onloadfile(string s) {
Debug.Log ("REPLAY FILE LOADED");
	}

    void GameEnd()
    {
        // XP is read before this match's gain is added, so riempimentoBarra can animate from the
        // old value up to old plus gained.
        CurrentXp = PlayerData.Instance.xpPoint;
        CurrentPosta = DataManager.Instance.CurrentScenarioData.posta;
        CurrentPrize = DataManager.Instance.CurrentScenarioData.prize;
        //Player info
        if (DataManager.Instance.playerData.name != string.Empty)
        {
            lblPlayerName.text = DataManager.Instance.playerData.name;
            lblPlayerName02.text = DataManager.Instance.playerData.name;
        }
        else
        {
            lblPlayerName.text = DataManager.Instance.playerData.playerId;
            lblPlayerName02.text = DataManager.Instance.playerData.playerId;
        }
        lbl_levelPlayer.text = "" + DataManager.Instance.playerData.level;

        //Opponent Info
        if (DataManager.Instance.CurrentOpponentData.name != string.Empty)
        {
            lblOpponentName.text = DataManager.Instance.CurrentOpponentData.name;
        }
        else
        {
            lblOpponentName.text = DataManager.Instance.CurrentOpponentData.playfabId;
        }

        lbl_levelOpponent.text = "" + DataManager.Instance.CurrentOpponentData.level;


        // The profile image is used only when one has been loaded; otherwise both sprites keep
        // what the scene gave them.
        if (FacebookManager.instance.profileImage)
        {
            playerImageProfile.sprite2D = FacebookManager.instance.profileImage;
            playerIcon.sprite2D = FacebookManager.instance.profileImage;
        }

        lblPlayerLevel.text = "" + PlayerData.Instance.level;
        // Scores use the "F" format with ScoreDecimalNumber places, so 12.5 with 2 places shows
        // "12.50".
        lblPlayerScore.text = "" + GlobalVar.PLAYERSCORE.ToString("F"+GlobalVar.ScoreDecimalNumber);
        lblOpponentScore.text = "" +
                                GlobalVar.OPPONENTSCORE.ToString("F"+GlobalVar.ScoreDecimalNumber);

        // The bar first shows progress before this match: 40 of 200 XP gives fill 0.2 and
        // "40/200".
        XpRewardContainer.fillAmount = (float)PlayerData.Instance.xpPoint / (float)PlayerData.XpForLEvelUp();
        lblXp.text = PlayerData.Instance.xpPoint + "/" + PlayerData.XpForLEvelUp();

        // The outcome uses strict comparison: a higher player score wins, an equal score draws,
        // and anything else loses.
        if (GlobalVar.PLAYERSCORE > GlobalVar.OPPONENTSCORE)
        {
            if (TutorialManager.state == tutorialState.tut2) {
                AnaliticsManager.SendDesignEvent ("TUTORIAL:Step8_B_WinMatch");
            }
            //if you won
            RatePopUpManager.winPopUp++;
            AudioManager.playEffect("Jingle_pos");
            xpState = 0;
            CurrentXpGained = PlayerData.XpGained(0);
            lblResults.text = LocalizedString.GetText("lbl_end_Win");
            profileHolder.sprite2D = winnerHolder;
            playerWinLabel.PlayForward();
            lblXp.gameObject.SetActive(true);
            lblCoinsValue.gameObject.SetActive(true);



            // A win adds to both matchPlayed and matchWon, a loss adds only to matchPlayed, and a
            // draw changes neither.
            PlayerData.Instance.matchPlayed++;
            PlayerData.Instance.matchWon++;
            // Chart points and tournament stats get the base prize now; any video bonus is added
            // to both later in CloseVideo.
            PlayerData.Instance.gloalChartPoint += CurrentPrize;

            //gestisco la qualificazione al torneo
            TournamentManager.Instance.saveTournamentStats(CurrentPrize);

            MoneyRewardContainer.SetActive(true);
            lblCoinsValue.text = "" + CurrentPrize;
            // The prize is only added to TotalPrice here; addPostaReward credits it later, once
            // the payout animation runs.
            TotalPrice += CurrentPrize;

            AchivementChecker.instance.SetValue(AchievementTipe.Vinto_X_Sfide, 1, string.Empty);
            AchivementChecker.instance.SetValue(AchievementTipe.Vinto_X_Sfide_Scenario_Y, 1, DataManager.Instance.CurrentScenarioData.id);
            AchivementChecker.instance.SetValue(AchievementTipe.Vinto_X_Sfide_Consecutive, 1, string.Empty);
            // The margin is truncated to an integer and bucketed by 5: 87.6 against 74.2 gives 13,
            // then 2, and the value sent is "10".
            int fasciaScarto = ((int)(GlobalVar.PLAYERSCORE - (GlobalVar.OPPONENTSCORE))) / 5;
            AchivementChecker.instance.SetValue(AchievementTipe.Vinto_X_Sfide_con_Z_Scarto, 1, string.Empty + (fasciaScarto * 5));
            // Each weapon category repeats the four win achievements under its own ids, and any
            // other category adds nothing extra.
            switch (GameManager.categoryMode)
            {
                case CategoryMode.acog:
                    AchivementChecker.instance.SetValue(AchievementTipe.Vinto_X_Sfide_acog, 1, string.Empty);
                    AchivementChecker.instance.SetValue(AchievementTipe.Vinto_X_Sfide_Scenario_Y_acog, 1, DataManager.Instance.CurrentScenarioData.id);
                    AchivementChecker.instance.SetValue(AchievementTipe.Vinto_X_Sfide_Consecutive_acog, 1, string.Empty);
                    AchivementChecker.instance.SetValue(AchievementTipe.Vinto_X_Sfide_con_Z_Scarto_acog, 1, string.Empty + (fasciaScarto * 5));
                    break;
                case CategoryMode.iron:
                    AchivementChecker.instance.SetValue(AchievementTipe.Vinto_X_Sfide_iron, 1, string.Empty);
                    AchivementChecker.instance.SetValue(AchievementTipe.Vinto_X_Sfide_Scenario_Y_iron, 1, DataManager.Instance.CurrentScenarioData.id);
                    AchivementChecker.instance.SetValue(AchievementTipe.Vinto_X_Sfide_Consecutive_iron, 1, string.Empty);
                    AchivementChecker.instance.SetValue(AchievementTipe.Vinto_X_Sfide_con_Z_Scarto_iron, 1, string.Empty + (fasciaScarto * 5));
                    break;
                case CategoryMode.tele:
                    AchivementChecker.instance.SetValue(AchievementTipe.Vinto_X_Sfide_tele, 1, string.Empty);
                    AchivementChecker.instance.SetValue(AchievementTipe.Vinto_X_Sfide_Scenario_Y_tele, 1, DataManager.Instance.CurrentScenarioData.id);
                    AchivementChecker.instance.SetValue(AchievementTipe.Vinto_X_Sfide_Consecutive_tele, 1, string.Empty);
                    AchivementChecker.instance.SetValue(AchievementTipe.Vinto_X_Sfide_con_Z_Scarto_tele, 1, string.Empty + (fasciaScarto * 5));
                    break;
                default:
                    break;
            }

            AnaliticsManager.SendDesignEvent("SH_SINGLE:" + "WinMatch" + ":" + DataManager.Instance.CurrentScenarioData.id + ":" + PlayerData.Instance.currentWeaponId);
            // If the saved time plus the ad's frequency in seconds is still ahead, the cooldown
            // timer is re-armed with the seconds left. A saved time T with frequency 600, read at
            // T+240, gives a 360-second timer.
            string t = PlayerPrefs.GetString("Ads_Winner_frequency");
            if (t != string.Empty)
            {
                DateTime tempFrequency = DateTime.Parse(t);
                if (tempFrequency.AddSeconds(AdsData.objectList["Ads_Winner"].frequency) > DateTime.Now)
                {
                    TimerManager.instance.AddTimer("Ads_Winner", (int)(tempFrequency.AddSeconds(AdsData.objectList["Ads_Winner"].frequency) - DateTime.Now).TotalSeconds);
                    AdsCoolDown = true;
                }
            }

            // Decides whether to offer the bonus video or to go straight to the coin and XP
            // animations.
            CheckAdsCollDown();
        }
        else if (GlobalVar.PLAYERSCORE == GlobalVar.OPPONENTSCORE)
        {
            if (TutorialManager.state == tutorialState.tut2) {
                AnaliticsManager.SendDesignEvent ("TUTORIAL:Step8_C_DrawMatch");
            }
            // A draw shows the posta with only the Continue button. PareggioAnimation credits the
            // posta and splits the coin animation between both holders.
            AudioManager.playEffect("Jingle_neg");
            xpState = 2;
            CurrentXpGained = PlayerData.XpGained(2);
            lblResults.text = LocalizedString.GetText("lbl_end_draw");
            lblCoinsValue.text = "" + CurrentPosta;
            lblCoinsValue.gameObject.SetActive(true);
            MoneyRewardContainer.SetActive(true);
            btnContinue.SetActive(true);
            btnYesAds.SetActive(false);
            btnNoAds.SetActive(false);

            // Invoke finds the method by its name string, so renaming PareggioAnimation breaks
            // this call without a compile error.
            Invoke("PareggioAnimation", 0.1f);
        }
        else
        {
            if (TutorialManager.state == tutorialState.tut2) {
                AnaliticsManager.SendDesignEvent ("TUTORIAL:Step8_A_LooseMatch");
            }
            // On a loss the label shows CurrentPrize only so it can count down to 0 while the
            // coins fly to the opponent.
            PlayerData.Instance.matchPlayed++;
            AudioManager.playEffect("Jingle_neg");
            xpState = 1;
            CurrentXpGained = PlayerData.XpGained(1);
            lblResults.text = LocalizedString.GetText("lbl_end_lose");
            opponentHolder.sprite2D = winnerHolder;
            opponentWinLabel.PlayForward();
            lblXp.gameObject.SetActive(true);
            lblCoinsValue.text = "" + CurrentPrize;
            lblCoinsValue.gameObject.SetActive(true);
            MoneyRewardContainer.SetActive(true);
            // A value of 0 with "Perso" resets the consecutive-wins streak, overall and for the
            // current category.
            AchivementChecker.instance.SetValue(AchievementTipe.Vinto_X_Sfide_Consecutive, 0, "Perso");
            switch (GameManager.categoryMode)
            {
                case CategoryMode.acog:
                    AchivementChecker.instance.SetValue(AchievementTipe.Vinto_X_Sfide_Consecutive_acog, 0, "Perso");
                    break;
                case CategoryMode.iron:
                    AchivementChecker.instance.SetValue(AchievementTipe.Vinto_X_Sfide_Consecutive_iron, 0, "Perso");
                    break;
                case CategoryMode.tele:
                    AchivementChecker.instance.SetValue(AchievementTipe.Vinto_X_Sfide_Consecutive_tele, 0, "Perso");
                    break;
                default:
                    break;
            }
            btnContinue.SetActive(true);
            btnYesAds.SetActive(false);
            btnNoAds.SetActive(false);

            Invoke("PersoAniamtion", 0.1f);
        }

//Player Records
        int vm = DataManager.Instance.playerData.matchWon;
        int pm = DataManager.Instance.playerData.matchPlayed - DataManager.Instance.playerData.matchWon;
        lbl_winLosePlayer.text = "( " + LocalizedString.GetText("lbl_win_small") + " " + vm + " - "
                                                        + LocalizedString.GetText("lbl_lose_small") + " " + pm + " )";
//Opponent Records
        vm = DataManager.Instance.CurrentOpponentData.matchWon;
        pm = DataManager.Instance.CurrentOpponentData.matchPlayed - DataManager.Instance.CurrentOpponentData.matchWon;
        if (GlobalVar.PLAYERSCORE > GlobalVar.OPPONENTSCORE) {
        pm = DataManager.Instance.CurrentOpponentData.matchPlayed+1 - DataManager.Instance.CurrentOpponentData.matchWon;
        }
         if (GlobalVar.PLAYERSCORE < GlobalVar.OPPONENTSCORE) {
        vm = DataManager.Instance.CurrentOpponentData.matchWon+1;
        }
        lbl_winLoseOpponent.text = "( "+LocalizedString.GetText("lbl_win_small")+" "+vm+" - "
                                                        + LocalizedString.GetText("lbl_lose_small")+" "+pm+" )";


        // Perfect hits count toward both the overall achievement and the one for the current
        // weapon category, which is counted first.
        switch (GameManager.categoryMode)
        {
            case CategoryMode.acog:
                AchivementChecker.instance.SetValue(AchievementTipe.Centri_X_acog, PlayerData.Instance.perfectHit, string.Empty);
                break;
            case CategoryMode.iron:
                AchivementChecker.instance.SetValue(AchievementTipe.Centri_X_iron, PlayerData.Instance.perfectHit, string.Empty);
                break;
            case CategoryMode.tele:
                AchivementChecker.instance.SetValue(AchievementTipe.Centri_X_tele, PlayerData.Instance.perfectHit, string.Empty);
                break;
            default:
                break;
        }
        AchivementChecker.instance.SetValue(AchievementTipe.Centri_X, PlayerData.Instance.perfectHit, string.Empty);
        // Saved once after every SetValue call above, including the perfect-hit counts.
        AchivementChecker.instance.SaveAchivementStats();
    }
    
    void CheckAdsCollDown()
    {
        // The video offer needs an expired cooldown timer, an available rewarded ad and a nonzero
        // sequence; a sequence of 0 turns the offer off.
        if (TimerManager.instance.isTimerExpired("Ads_Winner") && Heyzap.HZIncentivizedAd.IsAvailable() && AdsData.objectList["Ads_Winner"].sequence!=0)
        {
            lblPrizeMultiplaier.text = "+" + AdsData.objectList["Ads_Winner"].reward + "%";
            btnNoAds.SetActive(true);
            btnYesAds.SetActive(true);
            btnContinue.SetActive(false);
            AdsCoolDown = false;
            // Showing the offer after a full sequence resets the stored view counter for this ad.
            if (PlayerPrefs.GetInt("Ads_Winner") >= AdsData.objectList["Ads_Winner"].sequence) PlayerPrefs.SetInt("Ads_Winner", 0);
        }
        else
        {
            // Without an offer, Continue is shown, coins are paid after 0.5 seconds and the XP bar
            // starts filling at once.
            btnNoAds.SetActive(false);
            btnYesAds.SetActive(false);
            btnContinue.SetActive(true);
            Invoke("runAnimazioneConin",0.5f);
            StartCoroutine(riempimentoBarra());
        }
    }

    private void PareggioAnimation()
    {
        if (!animazioneGiafatta)
        {
            // The posta is credited straight to Curr1 here rather than through TotalPrice. The
            // label counts down from the posta to 0 while coins fly to both holders.
            StartCoroutine(counterBack(lblCoinsValue, int.Parse(lblCoinsValue.text), 0));
            PlayerData.addMoney(DataManager.Instance.CurrentScenarioData.posta, CurrencyType.Curr1, "none", string.Empty);
            animazioneGiafatta = true;
            AnimationCoin.creaAnimationCoin(anim_start, anim_player_end, animationPanel, true, profileHolder.gameObject);
            AnimationCoin.creaAnimationCoin(anim_start, anim_opponent_end, animationPanel, true, opponentHolder.gameObject);
            StartCoroutine(riempimentoBarra());
        }
     
    }
    /// <summary>
    /// On a loss no coins are credited. The coins only fly to the opponent.
    /// </summary>
    private void PersoAniamtion()
    {
        if (!animazioneGiafatta)
        {
            animazioneGiafatta = true;
            StartCoroutine(counterBack(lblCoinsValue, int.Parse(lblCoinsValue.text), 0));
            AnimationCoin.creaAnimationCoin(anim_start, anim_opponent_end, animationPanel, true, opponentHolder.gameObject);
            StartCoroutine(riempimentoBarra());
        }
    }
    /// <summary>
    /// training functions
    /// </summary>

    void ShowAds()
    {
        // Rebuilds the training-exit cooldown from its saved time, the same way GameEnd does for
        // the winner ad.
        string t = PlayerPrefs.GetString("Ads_Training_Exit_frequency");
        if (t != string.Empty)
        {
            DateTime tempFrequency = DateTime.Parse(t);
            if (tempFrequency.AddSeconds(AdsData.objectList["Ads_Training_Exit"].frequency) > DateTime.Now)
            {
                TimerManager.instance.AddTimer("Ads_Training_Exit", (int)(tempFrequency.AddSeconds(AdsData.objectList["Ads_Training_Exit"].frequency) - System.DateTime.Now).TotalSeconds);
            }
        }

        // While the view counter has not passed the sequence, an interstitial may show. Once it
        // has, the counter resets to 0, a fresh cooldown starts and the player leaves without an
        // ad.
        if (PlayerPrefs.GetInt("Ads_Training_Exit") <= AdsData.objectList["Ads_Training_Exit"].sequence)
        {
            if (Heyzap.HZInterstitialAd.IsAvailable("training_out") && TimerManager.instance.isTimerExpired("Ads_Training_Exit") && AdsData.objectList["Ads_Training_Exit"].sequence !=0)
            {
                // The counter counts shown interstitials. With sequence 3, the views raise it to
                // 1, 2 and then 3, and that third view arms the cooldown timer.
                int frequencyCounter = PlayerPrefs.GetInt("Ads_Training_Exit");
                frequencyCounter++;
                if (frequencyCounter >= AdsData.objectList["Ads_Training_Exit"].sequence)
                    TimerManager.instance.AddTimer("Ads_Training_Exit", AdsData.objectList["Ads_Training_Exit"].frequency);
                PlayerPrefs.SetInt("Ads_Training_Exit", frequencyCounter);
                // The saved time lets a later visit rebuild the remaining cooldown through the
                // parse above.
                PlayerPrefs.SetString("Ads_Training_Exit_frequency", System.DateTime.Now.AddSeconds(TimerManager.instance.getDuration("Ads_Training_Exit") - AdsData.objectList["Ads_Training_Exit"].frequency).ToString());
                Heyzap.HZInterstitialAd.ShowWithOptions(new Heyzap.HZShowOptions() { Tag = "training_out" });
                // The states show, hide, click and failed each call exitTrainging. Every other
                // state handled here only hides the blocking panel.
                Heyzap.HZInterstitialAd.AdDisplayListener listener = delegate (string adState, string adTag)
                {
                    Debug.Log("ADSTATE " + adState);
                    if (adState.Equals("show"))
                    {
                        pnl_blockAds.SetActive(true);
                        exitTrainging();
                    }
                    if (adState.Equals("hide"))
                    {
                        pnl_blockAds.SetActive(false);
                        exitTrainging();
                    }
                    if (adState.Equals("click"))
                    {
                        pnl_blockAds.SetActive(false);
                        exitTrainging();
                    }
                    if (adState.Equals("failed"))
                    {
                        pnl_blockAds.SetActive(false);
                        exitTrainging();
                    }
                    if (adState.Equals("available"))
                    {
                        pnl_blockAds.SetActive(false);

                    }
                    if (adState.Equals("fetch_failed"))
                    {
                        pnl_blockAds.SetActive(false);
                    }
                    if (adState.Equals("audio_starting"))
                    {
                        pnl_blockAds.SetActive(false);
                    }
                    if (adState.Equals("audio_finished"))
                    {
                        pnl_blockAds.SetActive(false);
                    }
                };
                Heyzap.HZInterstitialAd.SetDisplayListener(listener);

            }
            else
            {
                // When no interstitial can be shown, the player leaves training straight away.
                exitTrainging();
            }
        }
        else
        {
            PlayerPrefs.SetInt("Ads_Training_Exit", 0);
            TimerManager.instance.AddTimer("Ads_Training_Exit", AdsData.objectList["Ads_Training_Exit"].frequency);
            exitTrainging();
        }

    }
    void exitTrainging()
    {
        Debug.Log("ExitTeraining");
        // Leaving training always goes through onContinueClick after 0.8 seconds, with JumpTo set
        // to 2 for the main menu.
        MainMenuManager.JumpTo = 2;
        mainPanel.SetActive(false);
        endTraining.SetActive(true);


        Invoke("onContinueClick", 0.8f);
    }
    void TrainingEnd()
    {
        if (DataManager.Instance.playerData.name != string.Empty)
        {
            tr_PlayerName.text = DataManager.Instance.playerData.name;
        }
        else
        {
            tr_PlayerName.text = DataManager.Instance.playerData.playerId;
        }
         AnaliticsManager.SendDesignEvent("SH_TRAINING:" +  PlayerData.Instance.currentWeaponId);
        // The training score is truncated to an integer, so 87.9 shows "87".
        tr_Score.text = "" + (int)GlobalVar.PLAYERSCORE;
    }

    public void addPostaReward()
    {
        // Credits the whole TotalPrice in Curr1. It is called only from the two win payout
        // routines, so a video bonus must be added before it runs.
        PlayerData.addMoney(TotalPrice, CurrencyType.Curr1, "none", string.Empty);
    }

    public void addXpPrice()
    {
        // Only a positive coin total is reported, so draws and losses send no resource event.
        if(TotalPrice>0)
        {
            AnaliticsManager.SendResourceEvent(GAResourceFlowType.Source,"coins",TotalPrice,"1vs1",DataManager.Instance.CurrentScenarioData.id);
        }

        AudioManager.stopEffectLoop("xp");
        xpAccreditati = true;
        // XP is recomputed from xpState rather than taken from CurrentXpGained. A true result
        // takes the level-up path, which redraws the bar from the new xpPoint and draws a zero
        // ratio as 0.01.
        if (PlayerData.Instance.addXP(PlayerData.XpGained(xpState)))
        {
            AnaliticsManager.SendDesignEvent("SH_SINGLE:" + "LevelUp" + ":" + PlayerData.Instance.level);
            MainMenuManager.JumpTo = 3;
            float tmpxpperc = ((float)PlayerData.Instance.xpPoint / (float)PlayerData.XpForLEvelUp());
            if (tmpxpperc == 0f) { tmpxpperc = 0.01f; }
            XpRewardContainer.fillAmount = tmpxpperc;
            lblXp.text = PlayerData.Instance.xpPoint + "/" + PlayerData.XpForLEvelUp();
        }
        else if (vistoAds)
        {
            // After a full video the player leaves after 2 seconds.
            Invoke("onContinueClick", 2f);
        }
        // Where the continue button shows, the player leaves with it.
        else if (!btnContinue.activeSelf)
        {
            Invoke("onContinueClick", 1f);
        }
    }
    public void onContinueClick()
    {
        // A tap before the payout or the XP bar has ended still credits them, once.
        if (GameManager.gameMode == GameMode.multiplayer && !xpAccreditati)
        {
            // A win credits TotalPrice through runAnimazioneConin and a draw credits the posta
            // through PareggioAnimation; a loss has no payout. Pending invokes and coroutines are
            // then cancelled, so no timer or bar can credit XP a second time before addXpPrice
            // runs.
            if (xpState == 0) runAnimazioneConin();
            if (xpState == 2) PareggioAnimation();
            CancelInvoke();
            StopAllCoroutines();
            addXpPrice();
        }
        AudioManager.stopEffectLoop("Added_money_Loop_Anim");
        AudioManager.stopEffectLoop("Added_banknote_Anim");
        AudioManager.stopEffectLoop("Added_money_Loop");
        AudioManager.stopEffectLoop("Added_banknote");
        AudioManager.stopEffectLoop("xp");
        AudioManager.playEffectLoop("Menu_Loop");
        // The main menu loads at once if the bundles are ready; otherwise whaitForAssetLoad waits
        // for them.
        if (LoadAssetBundles.LoadedAsset == true)
        {
            SceneManager.LoadScene("MainMenu");
        }
        else
        {
            StartCoroutine(whaitForAssetLoad());
        }
    }
    IEnumerator whaitForAssetLoad()
    {
        Debug.LogError("Caricamento bundle");
        pnlLoading.SetActive(true);
        // Loading starts only if it has not finished, and the loop then polls once per frame until
        // LoadedAsset turns true.
        if (LoadAssetBundles.LoadedAsset == false)
        {
            LoadAssetBundles.insance.StartLoadAssetBundle();
        }
        while (LoadAssetBundles.LoadedAsset == false)
        {
            yield return null;
        }
        AudioManager.playEffectLoop("Menu_Loop");
        SceneManager.LoadScene("MainMenu");
    }
    //PopUp Event
    public void onYesAdsClick()
    {
        // Either answer to the video offer moves the tutorial from tut2 on to tut3.
        if (TutorialManager.state == tutorialState.tut2)
        {
            TutorialManager.isTutorial1 = false;
            TutorialManager.isTutorial2 = false;
            TutorialManager.isTutorial3 = true;
            TutorialManager.setState(tutorialState.tut3);
        }

        // If no rewarded ad is available the click does nothing, and both offer buttons stay on
        // screen.
        if (Heyzap.HZIncentivizedAd.IsAvailable())
        {
            btnNoAds.SetActive(false);
            btnYesAds.SetActive(false);
            Heyzap.HZIncentivizedAd.ShowWithOptions(new Heyzap.HZIncentivizedShowOptions() { Tag = "prize_increase" });
            // The view is counted before the ad plays, so a closed or failed ad still moves the
            // cooldown sequence forward.
            setFrequency("Ads_Winner");
            Debug.LogError("ShowAds ok");
            pnl_blockAds.SetActive(true);
            // Game audio stays paused until the listener reports hide, failed or a result, and
            // each of those resumes it.
            AudioManager.instance.pausaAudio();
            Heyzap.HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag)
            {
                Debug.LogError("adState" + adState);
                if (adState.Equals("show"))
                {
                    Debug.Log("block ads true");
                    pnl_blockAds.SetActive(true);
                }
                // A closed or failed ad pays the base prize; a full view's bonus is added by its
                // result before the payout runs.
                if (adState.Equals("hide") || adState.Equals("failed"))
                {
                    Debug.Log("ShowAds Closed or filed");
                    pnl_blockAds.SetActive(false);
                    CloseVideo(false);
                    AudioManager.instance.unPausaAudio();
                }
                if (adState.Equals("incentivized_result_complete"))
                {
                    pnl_blockAds.SetActive(false);
                    CloseVideo(true);
                    AudioManager.instance.unPausaAudio();
                }
                if (adState.Equals("incentivized_result_incomplete"))
                {
                    pnl_blockAds.SetActive(false);
                    CloseVideo(false);
                    AudioManager.instance.unPausaAudio();
                }
            };
            Heyzap.HZIncentivizedAd.SetDisplayListener(listener);
        }
    }



    void CloseVideo(bool Visto)
    {
        if (Visto)
        {
            AnaliticsManager.SendDesignEvent("SH_SINGLE:" + "VideoPrizeIncrease" + ":" + DataManager.Instance.CurrentScenarioData.id);
            // The bonus is a percentage of the base prize. With prize 200 and reward 50 the label
            // reads "300 (+50%)" in red, 100 is added to TotalPrice, and chart points and
            // tournament stats also grow by 100.
            float percentuale = AdsData.objectList["Ads_Winner"].reward / 100f;
            lblCoinsValue.color = Color.red;
            float tmpCahs = CurrentPrize + (CurrentPrize * percentuale);
            lblCoinsValue.text = "" + tmpCahs + " (+" + AdsData.objectList["Ads_Winner"].reward + "%)";
            int tmpTotalprice = (int)((float)CurrentPrize * percentuale);
            TotalPrice += tmpTotalprice;
            PlayerData.Instance.gloalChartPoint += tmpTotalprice;
            TournamentManager.Instance.saveTournamentStats(tmpTotalprice);

            vistoAds = true;

        }
        // The payout starts one second later whether the video was fully watched or not.
        Invoke("runAnimazioneConidopoIlcazzodiviedo", 1f);

    }
    public void runAnimazioneConidopoIlcazzodiviedo()
    {
        if (!animazioneGiafatta)
        {
            animazioneGiafatta = true;
            addPostaReward();
            StartCoroutine(riempimentoBarra());
            // The counter starts from TotalPrice because the label now holds suffix text that
            // int.Parse could not read back.
            StartCoroutine(counterBack(lblCoinsValue, TotalPrice, 0));

            AnimationCoin.creaAnimationCoin(anim_start, anim_player_end, animationPanel, true, profileHolder.gameObject);
        }
    }
    public void runAnimazioneConin()
    {
        if (!animazioneGiafatta)
        {
            animazioneGiafatta = true;
            addPostaReward();
            // The label holds the plain CurrentPrize here. This routine does not start the XP bar,
            // so its callers start riempimentoBarra themselves.
            StartCoroutine(counterBack(lblCoinsValue, int.Parse(lblCoinsValue.text), 0));
            AnimationCoin.creaAnimationCoin(anim_start, anim_player_end, animationPanel, true, profileHolder.gameObject);
        }
    }
    public void onNoAdsClick()
    {
        if (TutorialManager.state == tutorialState.tut2)
        {
            TutorialManager.isTutorial1 = false;
            TutorialManager.isTutorial2 = false;
            TutorialManager.isTutorial3 = true;
            TutorialManager.setState(tutorialState.tut3);
        }

        // With Continue hidden as well, addXpPrice later takes its last branch and leaves the
        // screen after 1 second.
        btnContinue.SetActive(false);
        btnNoAds.SetActive(false);
        btnYesAds.SetActive(false);
        runAnimazioneConin();
        StartCoroutine(riempimentoBarra());
    }
    void setAchivement()
    {

    }
    private void setFrequency(string _ID)
    {
        // Counts views per ad id in PlayerPrefs. When the count reaches the sequence, a cooldown
        // timer of frequency seconds starts: with sequence 3 the third view arms it.
        int times = PlayerPrefs.GetInt(_ID);
        times++;
        if (times >= AdsData.objectList[_ID].sequence)
        {
            TimerManager.instance.AddTimer(_ID, AdsData.objectList[_ID].frequency);
            AdsCoolDown = true;
        }
        PlayerPrefs.SetInt(_ID, times);
        Debug.Log("Sequnza " + times);
        // Stored so GameEnd or ShowAds can add frequency seconds to it later and work out when the
        // cooldown ends.
        PlayerPrefs.SetString(_ID + "_frequency", System.DateTime.Now.AddSeconds(TimerManager.instance.getDuration(_ID) - AdsData.objectList[_ID].frequency).ToString());
    }
    /// <summary>
    /// Fills the bar one XP every 10 ms from the start value. If the gain reaches the level
    /// threshold below the top level, it skips the animation and shows the level-up panel.
    /// </summary>
    IEnumerator riempimentoBarra()
    {
        AudioManager.playEffectLoop("xp");

        // The target XP for the bar, for example 40 old plus 15 gained gives 55, which takes 15
        // steps of 0.01 seconds.
        int TotCurrent = CurrentXp + CurrentXpGained;
        // At or past the threshold, and below level LevelMax-1, the level-up panel shows and
        // addXpPrice runs after 0.2 seconds without any counting.
        if (TotCurrent >= PlayerData.XpForLEvelUp() && PlayerData.Instance.level < PlayerLevelData.LevelMax-1) {
            levelUpPanel.SetActive(true);
            Invoke("addXpPrice",0.2f);
        }
        else
        {
        while (CurrentXp < TotCurrent)
            {
                CurrentXp++;
                // At the top level the gain can pass the threshold; the bar then stops at the last
                // value drawn and CurrentXp jumps to the target, which ends the loop.
                if (CurrentXp <= PlayerData.XpForLEvelUp())
                {
                    float tempFloat = ((float)CurrentXp / (float)PlayerData.XpForLEvelUp());
                    if(tempFloat==0f){tempFloat=0.01f;}
                    XpRewardContainer.fillAmount = tempFloat;
                    lblXp.text = CurrentXp + "/" + PlayerData.XpForLEvelUp();
                    yield return new WaitForSeconds(0.01f);
                }
                else
                {
                    CurrentXp = TotCurrent;
                }
            }

            // XP is credited only after the bar has finished counting, which is why
            // onContinueClick must credit it itself when it cancels this coroutine.
            addXpPrice();
        }
    }

    IEnumerator counterBack(UILabel _label, int da, int a)
    {
        float partenza = da;
        float arrivo = a;
        float quanto = partenza - arrivo;
        // Gaps above 100 take about 100 steps of one hundredth each, 0.01 seconds apart: 300 to 0
        // steps by 3. The label is then set to the exact target to remove float rounding.
        if (quanto > 100f)
        {
            quantoDiminuisce = quanto / 100f;
            while (partenza > arrivo)
            {

                partenza -= quantoDiminuisce;
                _label.text = "" + (int)partenza;
                yield return new WaitForSeconds(0.01f);

            }
            partenza = arrivo;
            _label.text = "" + (int)partenza;
        }
        else
        {

            // Gaps of 100 or less step once per frame, by 2 while more than 10 remains and by 1
            // after that. A gap of 50 therefore takes 20 steps to reach 10, then 10 single steps.
            while (da > a)
            {
                if (da - a > 1000)
                {
                    da -= 100;
                }
                else if (da - a > 100)
                {
                    da -= 10;
                }
                else
                    if (da - a > 10)
                {
                    da -= 2;
                }
                else
                {
                    da--;
                }

                _label.text = "" + da;
                yield return null;

            }

        }
        AudioManager. stopEffectLoop("Added_money_Loop_Anim");
        AudioManager. stopEffectLoop("Added_banknote_Anim");
        AudioManager. stopEffectLoop("Added_banknote");
        AudioManager. stopEffectLoop("Added_money_Loop");
        // When counting ends, the coin sounds stop and the first AnimationCoin found in the scene
        // is removed.
        if (FindObjectOfType<AnimationCoin>() != null)
        {
            FindObjectOfType<AnimationCoin>().elimina();
        }
    }
}
