/*
 * Drives the free-coin panel: a timed free-coin button and a rewarded-video button. Update shows
 * the countdown for "freeCoinTimer" every frame and enables the button only once it expires.
 * FreeCoinBtn then starts a server time check. For the video, OnEnable restores the cooldown from
 * PlayerPrefs and CheckAdsCollDown shows AdsBtn once it ends. VideoAdsBtn shows the ad and counts
 * it through setFrequency, and CloseVideo shows the reward popup only after a completed view.
 */
using UnityEngine;
using Heyzap;


public class FreeCoinHandler : MonoBehaviour
{
    public GameObject PopUp;
	public UILabel lblFreeCoinTimeLbl;
	public UIButton btnFreeCoin;

    public GameObject AdsBtn;
    float TimePast;
    /// <summary>
    /// While this is true, Update calls CheckAdsCollDown every frame until the button can be shown.
    /// </summary>
    bool AdsCoolDown;
    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        string timedelay = PlayerPrefs.GetString("Ads_FreeCoins_frequency");

        // Uses the same restore rule as the training ad: the stored time plus frequency, if still
        // in the future, becomes a timer for the remaining seconds.
        if (timedelay != string.Empty)
        {
            System.DateTime beforTime = System.DateTime.Parse(timedelay);
            if (beforTime.AddSeconds(AdsData.objectList["Ads_FreeCoins"].frequency) > System.DateTime.Now)
            {
                TimerManager.instance.AddTimer("Ads_FreeCoins", (int)(beforTime.AddSeconds(AdsData.objectList["Ads_FreeCoins"].frequency) - System.DateTime.Now).TotalSeconds);
                AdsCoolDown = true;
            }
        }

        CheckAdsCollDown();
    }

    // Update is called once per frame
    void Update()
    {
        // There are three cases: with no timer the label is blank and the button disabled; while
        // the timer runs it shows a countdown; once it expires the collect text shows and the
        // button is enabled.
        if (TimerManager.existTimer("freeCoinTimer"))
        {
            if (!TimerManager.instance.isTimerExpired("freeCoinTimer"))
            {
                string hour = LocalizedString.GetText("lbl_tr_h");
                string min = LocalizedString.GetText("lbl_tr_m");
                string sec = LocalizedString.GetText("lbl_tr_s");

                string ore = string.Empty + TimerManager.instance.getTime("freeCoinTimer").Hour;
                string minuti = string.Empty + TimerManager.instance.getTime("freeCoinTimer").Minute;
                string secondi = string.Empty + TimerManager.instance.getTime("freeCoinTimer").Second;

                lblFreeCoinTimeLbl.text = ore + hour + " " + minuti + min + " " + secondi + sec;

                // The full form set above is replaced by a shorter one by duration. For example,
                // 90 s shows minutes and seconds, 30 s shows only seconds, and a duration of 0 or
                // less keeps the full form.
                if (TimerManager.instance.getDuration("freeCoinTimer") > 3600)
                {
                    lblFreeCoinTimeLbl.text = ore + hour + " " + minuti + min + " " + secondi + sec;
                }
                else if (TimerManager.instance.getDuration("freeCoinTimer") > 60)
                {
                    lblFreeCoinTimeLbl.text = minuti + min + " " + secondi + sec;
                }
                else if (TimerManager.instance.getDuration("freeCoinTimer") > 0)
                {
                    lblFreeCoinTimeLbl.text = secondi + sec;
                }
				btnFreeCoin.isEnabled = false;
            }
            else
            {
                lblFreeCoinTimeLbl.text = LocalizedString.GetText("lblTimerCollect");
				btnFreeCoin.isEnabled =true;
            }
        }
        else
        {
            lblFreeCoinTimeLbl.text = string.Empty;
			btnFreeCoin.isEnabled =false;
        }
            

        //AdS

        if (AdsCoolDown)
        {
            CheckAdsCollDown();
        }

    }

    void CheckAdsCollDown()
    {
        // Showing the button after a full sequence, once its cooldown is over, resets the
        // watched-ad count, starting a new sequence.
        if (TimerManager.instance.isTimerExpired("Ads_FreeCoins") && HZIncentivizedAd.IsAvailable() && AdsData.objectList["Ads_FreeCoins"].sequence != 0)
        {
            AdsBtn.SetActive(true);
    
            AdsCoolDown = false;
            if (PlayerPrefs.GetInt("Ads_FreeCoins") >= AdsData.objectList["Ads_FreeCoins"].sequence)
                PlayerPrefs.SetInt("Ads_FreeCoins", 0);
           
        }
        else
        {
            AdsBtn.SetActive(false);
        }
    }


    /// <summary>
    /// This acts only when the timer exists and has expired. It grants nothing itself; it starts
    /// the server time check and shows loading.
    /// </summary>
    public void FreeCoinBtn()
    {
        if (TimerManager.existTimer("freeCoinTimer"))
        {
            if (TimerManager.instance.isTimerExpired("freeCoinTimer"))
            {
                AudioManager.playEffect("Click_generic");

                TimerManager.instance.checkserverTimeBtton();
                MainMenuManager.addLoading();
            }
        }
    }

    /// <summary>
    /// Logs the timed free-coin grant, opens the reward popup with FreeCoins.freeCoin.quantity
    /// coins and 0 bucks, and sets PushPopUpManager.wasFreecoin.
    /// </summary>
    public void FreeCoinReward()
    {

        AnaliticsManager.SendDesignEvent("MONEY:FreeCoins:TimerCoins:" + FreeCoins.freeCoin.quantity);
        AnaliticsManager.SendResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "coins", FreeCoins.freeCoin.quantity, "FreeCoins", "FreeCoinsTimer");

        PopUp.SetActive(true);
        PopUp.GetComponent<PopUpCURHandler>().setCUR(FreeCoins.freeCoin.quantity, 0);

        PushPopUpManager.wasFreecoin = true;
    }

    public void VideoAdsBtn()
    {
        if (HZIncentivizedAd.IsAvailable())
        {
            AudioManager.playEffect("Click_generic");
            // HERE: Call the ad method.
            HZIncentivizedAd.ShowWithOptions(new Heyzap.HZIncentivizedShowOptions{
                Tag ="free_coins",
			});

			Debug.LogError("ShowAds ok");

			MainMenuManager.instance.pnl_blockAds.SetActive(true);

            AudioManager.instance.pausaAudio();

            // Only incentivized_result_complete leads to a reward; incomplete results call
            // CloseVideo(false), which does nothing.
            HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag){
                
                Debug.LogError("[ADSTATE] " + adState);

                if( adState.Equals( "show" ) )
                {
                    MainMenuManager.instance.pnl_blockAds.SetActive(true);
                }
                if( adState.Equals( "hide" ) || adState.Equals( "failed" ) ) //clicked the close button
                {
                    MainMenuManager.instance.pnl_blockAds.SetActive(false);
                    AudioManager.instance.unPausaAudio();
                }
                if( adState.Equals( "incentivized_result_complete" ) ) // the user has watched the ad and you should grant your reward.
                {
                    MainMenuManager.instance.pnl_blockAds.SetActive(false);
                    AudioManager.instance.unPausaAudio();
                    CloseVideo(true);
                }
                if( adState.Equals( "incentivized_result_incomplete" ) ) // the user has not watched the ad in its entirety or has cancelled the ad, and should not be given the reward.
                {
                    MainMenuManager.instance.pnl_blockAds.SetActive(false);
                    AudioManager.instance.unPausaAudio();
                    CloseVideo(false);
                }
                
            };
            
            HZIncentivizedAd.SetDisplayListener( listener );
            // The view is counted as soon as the ad is requested, whether or not it is then
            // completed.
            setFrequency("Ads_FreeCoins");
        }
    }

    public void TapjoyBtn()
    {
    }
    public void CloseBtn()
    {
        AudioManager.playEffect("Click_generic");
        gameObject.SetActive(false);
    }
    /// <summary>
    /// A completed view logs and shows the reward from AdsData, then fetches the next "free_coins"
    /// ad.
    /// </summary>
    public void CloseVideo(bool visto)
    {
        Debug.LogError("CLOSE VIDEO");
        if (visto)
        {

            AnaliticsManager.SendDesignEvent("MONEY:FreeCoins:Video:" + AdsData.objectList["Ads_FreeCoins"].reward);
            AnaliticsManager.SendResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "coins", AdsData.objectList["Ads_FreeCoins"].reward, "FreeCoins", "FreeCoinsVideo");
            
            PopUp.SetActive(true);
            PopUp.GetComponent<PopUpCURHandler>().setCUR(AdsData.objectList["Ads_FreeCoins"].reward, 0);
            HZIncentivizedAd.Fetch("free_coins");
        }

    }
    /// <summary>
    /// Works the same as the training-ad counter but also sets AdsCoolDown. For example, with
    /// sequence 2 a count of 1 becomes 2, which starts the timer, and CheckAdsCollDown resets the
    /// count to 0 once the cooldown ends.
    /// </summary>
    void setFrequency(string _ID)
    {
        int tmpSequ =  PlayerPrefs.GetInt(_ID);
        tmpSequ++;
        if (tmpSequ >= AdsData.objectList[_ID].sequence)
        {
            TimerManager.instance.AddTimer(_ID, AdsData.objectList[_ID].frequency);
            AdsCoolDown = true;
        }
        PlayerPrefs.SetInt(_ID,tmpSequ);	
        Debug.Log("Sequnza " + tmpSequ);
        PlayerPrefs.SetString(_ID + "_frequency",System.DateTime.Now.AddSeconds(TimerManager.instance.getDuration(_ID) - AdsData.objectList[_ID].frequency).ToString());	
    }
}
