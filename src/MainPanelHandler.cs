/*
 * Drives the main page's buttons and its free-coin countdown. OnEnable resets the click guard,
 * freezes scrolling during tutorial steps 1 and 2, and otherwise records the main position and
 * checks content. Update refreshes the free-coin button every frame from TimerManager. The click
 * handlers set GameManager's mode and category and pass on to MainMenuManager.instance, mostly
 * through gotoPage; several of them ignore clicks during tutorial steps 1 and 2.
 */
using UnityEngine;
public class MainPanelHandler : MonoBehaviour
{

    public UILabel lblFreeCoinTimeLbl;
    public UI2DSprite sprFree;
    public GameObject btnGrid;
    public GameObject acogBtn;
    public UIScrollView btnScrollView;
    public GameObject btnTestDAyly;

    /// <summary>
    /// Set once server time has been requested, so Update asks only once per component instance
    /// while no free-coin timer exists.
    /// </summary>
    private bool calledServerTime;
    GameObject btnFree;
    /// <summary>
    /// Stops CategoryIronClick from starting a tutorial twice; OnEnable sets it back to true.
    /// </summary>
    bool canclick = true;

    void Start()
    {

        // The daily test button appears only in development builds.
        if (DEBUGmanager.isDevelopmentBuild)
        {
            btnTestDAyly.SetActive(true);
        }
        else
        {
            btnTestDAyly.SetActive(false);
        }
    }

    void OnEnable()
    {

        // Found by name until found once, since Update may have hidden it and the lookup finds
        // only active objects. It stays null if no active object is named "btn_free", and Update
        // then throws.
        if (btnFree == null)
            btnFree = GameObject.Find("btn_free");
        canclick = true;

        // During tutorial steps 1 and 2 the scroll view is frozen. After them, centering on the
        // acog button is turned off and the "Arrow" child of the grid's first button is hidden. If
        // that child does not exist, FindChild returns null and SetActive throws.
        if (TutorialManager.state == tutorialState.tut1 || TutorialManager.state == tutorialState.tut2)
        {
            btnScrollView.enabled = false;
        }
        else
        {
            acogBtn.GetComponent<UICenterOnChild>().enabled = false;
            btnGrid.transform.GetChild(0).gameObject.transform.FindChild("Arrow").gameObject.SetActive(false);

            NavigationController.Instance.setPosition(navPosition.main);

            DataManager.Instance.checkContentVerison();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing runs until DataManager.Instance exists.
        if (DataManager.Instance)
        {
            if (TimerManager.existTimer("freeCoinTimer"))
            {

                btnFree.SetActive(true);
                if (!TimerManager.instance.isTimerExpired("freeCoinTimer"))
                {
                    string h = LocalizedString.GetText("lbl_tr_h");
                    string m = LocalizedString.GetText("lbl_tr_m");
                    string s = LocalizedString.GetText("lbl_tr_s");
                    // Hours, minutes and seconds come from getTime, with no zero padding.
                    // getDuration, compared with 3600 and 60, decides how many are shown: above
                    // 3600 all three, above 60 minutes and seconds, above 0 seconds only. For
                    // example, a duration of 125 with time 0:02:05 gives "2" plus the m label, a
                    // space, then "5" plus the s label. At 0 or below, the full text set above
                    // stays.
                    string hour = "" + TimerManager.instance.getTime("freeCoinTimer").Hour;
                    string min = "" + TimerManager.instance.getTime("freeCoinTimer").Minute;
                    string sec = "" + TimerManager.instance.getTime("freeCoinTimer").Second;
                    lblFreeCoinTimeLbl.text = hour + h + " " + min + m + " " + sec + s;

                    if (TimerManager.instance.getDuration("freeCoinTimer") > 3600)
                    {
                        lblFreeCoinTimeLbl.text = hour + h + " " + min + m + " " + sec + s;
                    }
                    else if (TimerManager.instance.getDuration("freeCoinTimer") > 60)
                    {
                        lblFreeCoinTimeLbl.text = min + m + " " + sec + s;
                    }
                    else if (TimerManager.instance.getDuration("freeCoinTimer") > 0)
                    {
                        lblFreeCoinTimeLbl.text = sec + s;
                    }

                    // The sprite is reloaded only when a different one is showing, so the
                    // countdown does not reload it each frame.
                    if (sprFree.sprite2D.name != "Free_btn")
                    {
                        sprFree.sprite2D = Resources.Load<Sprite>("Img/Free_btn");
                        sprFree.GetComponent<TweenAlpha>().enabled = false;
                    }
                }
                else
                {
                    // Once the timer expires, the label asks the player to collect, and the ready
                    // sprite with its alpha tween marks the button.
                    lblFreeCoinTimeLbl.text = LocalizedString.GetText("lblTimerCollect");
                    sprFree.sprite2D = Resources.Load<Sprite>("Img/Free_btn_Ready");
                    sprFree.GetComponent<TweenAlpha>().enabled = true;

                }


            }
            else
            {
                btnFree.SetActive(false);
                // With no timer, server time is requested once and the label is cleared.
                if (!calledServerTime)
                {
                    calledServerTime = true;
                    TimerManager.instance.checkserverTime();
                    lblFreeCoinTimeLbl.text = string.Empty;
                }

            }
        }
    }

    public void CategoryIronClick()
    {
        // canclick is cleared only when a tutorial starts, so another tap cannot start it again
        // until OnEnable runs.
        if (!canclick)
            return;
        if (TutorialManager.state == tutorialState.tut1)
        {
            //inizio tutorial 1
            canclick = false;
            AnaliticsManager.SendDesignEvent("TUTORIAL:Step1_MainMenu");
            MainMenuManager.instance.gotoTutorial1();
        }
        else
            if (TutorialManager.state == tutorialState.tut2)
            {
                //inizio tutorial 2
                canclick = false;
                MainMenuManager.instance.gotoTutorial2();
            }
            else
            {
                AnaliticsManager.SendDesignEvent("SH_SINGLE:View");
                GameManager.gameMode = GameMode.normal;
                GameManager.categoryMode = CategoryMode.iron;

                // Iron can be played only if the player owns at least one weapon in that category;
                // otherwise the alert pop-up appears instead of the scenario page.
                bool hasCategory = false;

                foreach (PlayerWeaponData _p in DataManager.Instance.PlayerWaponDataList.Values)
                {
                    if (_p.weaponData.category == CategoryMode.iron)
                    {
                        hasCategory = true;
                    }
                }

                if (hasCategory)
                {
                    MainMenuManager.instance.gotoPage(navPosition.ironScenario);
                }
                else
                {
                    AnaliticsManager.SendDesignEvent("INTERACTIVEPOPUP:NoWeaponCategory:View");
                    MainMenuManager.instance.popUpWarning();
                }
            }
    }

    public void CategoryAcogClick()
    {

        // Acog is locked during tutorial steps 1 and 2. Like iron, it needs an owned acog weapon
        // or it shows the alert pop-up.
        if (TutorialManager.state == tutorialState.tut1 || TutorialManager.state == tutorialState.tut2)
            return;
        AnaliticsManager.SendDesignEvent("SH_SINGLE:View");
        GameManager.gameMode = GameMode.normal;
        GameManager.categoryMode = CategoryMode.acog;

        bool hasCategory = false;

        foreach (PlayerWeaponData _p in DataManager.Instance.PlayerWaponDataList.Values)
        {
            if (_p.weaponData.category == CategoryMode.acog)
            {

                hasCategory = true;
            }
        }

        if (hasCategory)
        {
            MainMenuManager.instance.gotoPage(navPosition.acogScenario);
        }
        else
        {
            AnaliticsManager.SendDesignEvent("INTERACTIVEPOPUP:NoWeaponCategory:View");
            MainMenuManager.instance.popUpWarning();
        }
    }

    public void CategoryTeleClick()
    {
        // Tele follows the same tutorial lock and owned-weapon check as acog.
        if (TutorialManager.state == tutorialState.tut1 || TutorialManager.state == tutorialState.tut2)
            return;
        AnaliticsManager.SendDesignEvent("SH_SINGLE:View");
        GameManager.gameMode = GameMode.normal;
        GameManager.categoryMode = CategoryMode.tele;

        bool hasCategory = false;

        foreach (PlayerWeaponData _p in DataManager.Instance.PlayerWaponDataList.Values)
        {
            if (_p.weaponData.category == CategoryMode.tele)
            {

                hasCategory = true;
            }
        }

        if (hasCategory)
        {
            MainMenuManager.instance.gotoPage(navPosition.teleScenario);
        }
        else
        {
            AnaliticsManager.SendDesignEvent("INTERACTIVEPOPUP:NoWeaponCategory:View");
            MainMenuManager.instance.popUpWarning();
        }

    }

    public void OnTrainingClick()
    {
        if (TutorialManager.state == tutorialState.tut1 || TutorialManager.state == tutorialState.tut2)
            return;
        // The mode is set here because the trainingScenario case in gotoPage opens weapon choice
        // directly and never calls gotoTraining.
        GameManager.gameMode = GameMode.training;
        MainMenuManager.instance.gotoPage(navPosition.trainingScenario);
    }

    public void OnTournamentClick()
    {
        MainMenuManager.instance.gotoPage(navPosition.tournament);
    }

    public void OnProfileClick()
    {
        MainMenuManager.instance.gotoPage(navPosition.profile);
    }

    public void OnDailyClick()
    {
        // Opens the daily panel without a navigation entry. MainMenuManager.Update ignores Escape
        // while it is open.
        MainMenuManager.instance.OpenDayli(false);
    }

    public void OnCrateClick()
    {
        MainMenuManager.instance.gotoPage(navPosition.crate);
    }

    public void OnOptionsClick()
    {
        MainMenuManager.instance.gotoPage(navPosition.option);
    }

    public void OnFreeCoinClick()
    {
        // The click sound plays here because gotoFreeCoin, unlike gotoPage, plays none.
        AudioManager.playEffect("Click_generic");
        MainMenuManager.instance.gotoFreeCoin();
    }
}
