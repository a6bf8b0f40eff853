/*
 * Runs the main menu scene: it shows one page panel at a time, layers pop-ups and overlays over
 * it, and handles Escape presses. Start picks the first page from the tutorial state and from the
 * static JumpTo, whose value survives scene loads. Page changes go through gotoPage, which records
 * the position in NavigationController and then calls a goto method; each goto method calls
 * hideAllPanel and activates one panel. Back reads the position from NavigationController and
 * rebuilds that page without recording it. Other scripts reach the menu through the static
 * instance, which is set in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MainMenuManager : MonoBehaviour
{
    public static bool provatoConnessioneGOoglePlay;
    #region GameObject
    [Header("Panel")]
    public GameObject pnl_MainMenu;
    public GameObject pnl_Achivement;
    public GameObject pnl_Profile;
    public GameObject pnl_Option;
    public GameObject pnl_Store_Coins;
    public GameObject pnl_Store_Bucks;
    public GameObject pnl_Store_Weapon;
    public GameObject pnl_Free_Coin;
    public GameObject pnl_one_one;
    public GameObject pnl_ShowOpponent;
    public GameObject pnl_Loading;
    public GameObject pnl_popUpNoCUR;
    public GameObject pnl_CratesMenu;
    public GameObject pnl_NewWeapon;
    public GameObject pnl_UpGradeWeapon;
    public GameObject pnl_RepairWeapon;
    public GameObject pnl_Choose_Weapon;
    public GameObject pnl_GenericPopUp;
    public GameObject pnl_Dayli;
    public GameObject pnl_PopUp_Allert;
    public GameObject pnl_PopUp_Cur;
    public GameObject pnl_Tournament;
    public GameObject pnl_PopUp_Tournament;

    [Header("tutorial")]
    public GameObject pnl_tut1;
    public GameObject pnl_tut2;
    #endregion

    [Header("Panel")]
    public GameObject pnl_blockAds;
    /// <summary>
    /// Chooses the starting page in Start when no tutorial step is running: 0 is main, 1 is the
    /// scenario list for the current category, 2 is weapon choice, and 3 is the scenario list with
    /// the daily panel on top. Any other value falls back to main. It is static, so it keeps its
    /// value across scene loads, and Start reads it without resetting it.
    /// </summary>
    public static int JumpTo=0;
    // singleton
    public static MainMenuManager instance = null;
    void Start()
    {
        // instance is assigned first, so the static loading helpers and other scripts can reach
        // this menu as soon as Start has begun, even if DataManager is missing.
        instance = this;
        if (DataManager.Instance == null)
        {
            // LoadScene only takes effect later, so the rest of Start, which needs DataManager,
            // is skipped.
            SceneManager.LoadScene("StartMenu");
            return;
        }

        NavigationController.Instance.setPosition(navPosition.main);
        // Tutorial steps 1 and 2 share this branch. Once step 1 has ended (endtut1), the menu goes
        // straight to step 2's opponent screen; otherwise the first tutorial panel is shown.
        // Neither path calls goToMain.
        if (TutorialManager.state == tutorialState.tut1 || TutorialManager.state == tutorialState.tut2 )
        {
            if (TutorialManager.endtut1)
            {
                 instance.gotoTutorial2();
            }
            else
            {
                pnl_tut1.SetActive(true);
                pnl_tut2.SetActive(false);
            }
         }
        else if (TutorialManager.state == tutorialState.tut3)
        {
            // Step 3 shows the second tutorial panel and loads tournament stats. onLoadTournament
            // removes its own subscription when the result arrives.
            pnl_tut1.SetActive(false);
            pnl_tut2.SetActive(true);
            TournamentManager.OnLoadedTournemant += onLoadTournament;
            TournamentManager.Instance.loadTournamentStats();
        }
        else //not tutorial
        {
            switch (JumpTo)
            {
					case 0: goToMain();break;
					case 1:
								// Invoke finds removeLoading2 by name after 0.2 seconds, so
								// renaming that method leaves the overlay on screen. If
								// categoryMode matches none of the three cases, no page is
								// activated.
								pnl_Loading.SetActive(true);
								Invoke("removeLoading2", 0.2f);
								switch (GameManager.categoryMode)
								{
									case CategoryMode.iron:
										gotoPage(navPosition.ironScenario);
										break;
									case CategoryMode.acog:
										gotoPage(navPosition.acogScenario);
										break;
									case CategoryMode.tele:
										gotoPage(navPosition.teleScenario);
										break;
								}
								break; 
					case 2:
								// Counts the scenarios that come before the current one in the
								// enumeration order of ScenarioDataList.Values; the count is only
								// logged. If the current id is not found, index ends equal to the
								// number of scenarios.
								int index = 0;
								foreach (ScenarioData parm in DataManager.Instance.ScenarioDataList.Values)
								{
									if (parm.id != DataManager.Instance.CurrentScenarioData.id)
										index++;
									else
										break;

								}
								Debug.Log("Vado a scenario" + index);
								gotoPage(navPosition.chooseWeapon);
								break;
		    		case 3:
								pnl_Loading.SetActive(true);
								Invoke("removeLoading2", 0.2f);
								switch (GameManager.categoryMode)
								{
									case CategoryMode.iron:
										gotoPage(navPosition.ironScenario);
										break;
									case CategoryMode.acog:
										gotoPage(navPosition.acogScenario);
										break;
									case CategoryMode.tele:
										gotoPage(navPosition.teleScenario);
										break;
								}
								// Same as case 1, then the daily panel is opened over the scenario
								// page.
								OpenDayli(true);
								break; 
					default: goToMain();break;
            }
            //daily
            TournamentManager.OnLoadedDaily += onLoadDaily;
            // checkDailyLogin answers through OnLoadedDaily, subscribed just above and removed in
            // OnDestroy. GlobalStoreManager then checks for unconsumed purchases.
            TournamentManager.Instance.checkDailyLogin();
            GlobalStoreManager.chekUnconsumedProduct();
        }
    }

    void Update()
    {
        // Escape is ignored while the daily panel is open. It is also ignored while a new-weapon,
        // upgrade or repair panel is open.
        if (!pnl_Dayli.activeInHierarchy)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (pnl_NewWeapon.activeInHierarchy || pnl_UpGradeWeapon.activeInHierarchy || pnl_RepairWeapon.activeInHierarchy)
                {
                }
                else
                {
                    // Otherwise the first open overlay in this order is closed: generic pop-up,
                    // alert, no-currency, currency, then tournament reward. The crates and
                    // tournament pages go Back instead. pnl_ShowOpponent counts as open here but
                    // has no branch, so Escape does nothing while it is the only one shown.
                    if (pnl_UpGradeWeapon.activeInHierarchy || pnl_RepairWeapon.activeInHierarchy || pnl_popUpNoCUR.activeInHierarchy || pnl_PopUp_Allert.activeInHierarchy || pnl_PopUp_Tournament.activeInHierarchy || pnl_GenericPopUp.activeInHierarchy || pnl_ShowOpponent.activeInHierarchy || pnl_CratesMenu.activeInHierarchy || pnl_Tournament.activeInHierarchy || pnl_PopUp_Cur.activeInHierarchy)
                    {
                        if (pnl_GenericPopUp.activeInHierarchy)
                        {
                            pnl_GenericPopUp.SetActive(false);
                        }
                        else if (pnl_PopUp_Allert.activeInHierarchy)
                        {
                            pnl_PopUp_Allert.SetActive(false);
                        }
                        else if (pnl_popUpNoCUR.activeInHierarchy)
                        {
                            pnl_popUpNoCUR.SetActive(false);
                        }
                        else if (pnl_PopUp_Cur.activeInHierarchy)
                        {
                            pnl_PopUp_Cur.SetActive(false);
                        }
                        else if (pnl_PopUp_Tournament.activeInHierarchy)
                        {
                            pnl_PopUp_Tournament.SetActive(false);
                        }
                        else if (pnl_CratesMenu.activeInHierarchy)
                        {
                            // Escape does nothing while the crate-opening view is active.
                            if (!pnl_CratesMenu.GetComponent<CratesMenuHandler>().CrateOpen.activeInHierarchy)
                                Back();
                        }
                        else if (pnl_Tournament.activeInHierarchy)
                        {
                            // Nested info panels close one per press before Back leaves the
                            // tournament page.
                            if (pnl_Tournament.GetComponent<TournamentLeaderbordHandler>().InfoTournamentPanel.activeInHierarchy)
                            {
                                pnl_Tournament.GetComponent<TournamentLeaderbordHandler>().CloseInfoTorunament();
                            }
                            else if (pnl_Tournament.GetComponent<TournamentLeaderbordHandler>().Info.activeInHierarchy)
                            {
                                pnl_Tournament.GetComponent<TournamentLeaderbordHandler>().CloseInfo();
                            }
                            else
                            {
                                Back();
                            }
                        }
                    }
                    else
                    {
                        // With no overlay open, Escape on the main page offers to quit, and
                        // anywhere else it goes Back. The last entry of ListaDiNavigazione is
                        // taken as the current page, so an empty list throws here.
                        if (NavigationController.Instance.ListaDiNavigazione[NavigationController.Instance.ListaDiNavigazione.Count - 1] == navPosition.main)
                        {
                            if (pnl_GenericPopUp.activeInHierarchy)
                            {
                                pnl_GenericPopUp.SetActive(false);
                            }
                            else
                            {
                                // The pop-up receives this component and the method name
                                // "ChiudiGioco" as a string, so that string must match the
                                // method's name.
                                openGenericPopUp(LocalizedString.GetText("lbl_quit_popup_title"), LocalizedString.GetText("lbl_quit_popup_text"), LocalizedString.GetText("lbl_quit_popup_button"), this, "ChiudiGioco");
                            }
                        }
                        else
                        {
                            Back();
                        }
                    }
                }
            }
        }
    }

    void OnEnable()
    {
    }

    void OnDestroy()
    {
        // Removes the daily handler so the static event no longer points at this menu after the
        // scene is unloaded.
        TournamentManager.OnLoadedDaily -= onLoadDaily;
    }

    public void onLoadDaily(string result)
    {
        // Only "true" opens the daily panel; "false", "firstTime" and any other string change
        // nothing.
        if (result == "false")
        {
        }
        else if (result == "true")
        {
            OpenDayli();
        }
        else if (result == "firstTime")
        {
        }
    }

    /// <summary>
    /// Subscriptions are added again on every goToMain, so removing the handler here first keeps
    /// a later load from showing the reward pop-up again.
    /// </summary>
    public void onLoadTournament(TournamentRewardZone premio)
    {
        TournamentManager.OnLoadedTournemant -= onLoadTournament;
        // A null reward means nothing to redeem. Otherwise the reward pop-up is filled and shown,
        // and the reward id is sent as an analytics event.
        if (premio != null)
        {
            pnl_PopUp_Tournament.SetActive(true);
            pnl_PopUp_Tournament.GetComponent<TournamentPopUpHandler>().setText(premio);
            AnaliticsManager.SendDesignEvent("SH_TOURNAMENT:Redeem:" + premio.id);
        }
    }

    public void hideAllPanel()
    {
        // Hides the page panels plus the generic pop-up and daily panels. Loading, the new-weapon,
        // upgrade and repair panels, the other pop-ups, the ads blocker and the tutorial panels
        // are left as they are, so they stay over whichever page opens next.
        pnl_MainMenu.SetActive(false);
        pnl_Achivement.SetActive(false);
        pnl_Profile.SetActive(false);
        pnl_Option.SetActive(false);
        pnl_Store_Coins.SetActive(false);
        pnl_Store_Bucks.SetActive(false);
        pnl_Store_Weapon.SetActive(false);
        pnl_Free_Coin.SetActive(false);
        pnl_one_one.SetActive(false);
        pnl_ShowOpponent.SetActive(false);
        pnl_CratesMenu.SetActive(false);
        pnl_Choose_Weapon.SetActive(false);
        pnl_GenericPopUp.SetActive(false);
        pnl_Dayli.SetActive(false);
        pnl_Tournament.SetActive(false);
    }

    public void goToMain()
    {
        hideAllPanel();
        if (TutorialManager.state == tutorialState.tut1 || TutorialManager.state == tutorialState.tut2 )
        {

        }
        else
        {
            // Tournament stats load on each return to the main menu, except during tutorial steps
            // 1 and 2; one subscription at a time.
            TournamentManager.OnLoadedTournemant -= onLoadTournament;
            TournamentManager.OnLoadedTournemant += onLoadTournament;
            TournamentManager.Instance.loadTournamentStats();
        }
        pnl_MainMenu.SetActive(true);
    }

    public void gotoFreeCoin()
    {
        // Opens the free-coin panel over the current page. Unlike the store methods, it neither
        // hides other panels nor records a navigation position.
        AnaliticsManager.SendDesignEvent("MONEY:FreeCoins:View");
        pnl_Free_Coin.SetActive(true);
    }

    public void gotoCoinStore()
    {
        AnaliticsManager.SendDesignEvent("MONEY:TotalView");
        AnaliticsManager.SendDesignEvent("MONEY:BuyCoins:View");
        
        hideAllPanel();
        pnl_Store_Coins.SetActive(true);
    }

    public void gotoBucksStore()
    {
        AnaliticsManager.SendDesignEvent("MONEY:TotalView");
        AnaliticsManager.SendDesignEvent("MONEY:BuyBucks:View");
        hideAllPanel();
        pnl_Store_Bucks.SetActive(true);
    }

    public void gotoTournament()
    {
        hideAllPanel();
        pnl_Tournament.SetActive(true);
    }

    public void gotoOneVsOne()
    {
        // gotoOneVsOne and gotoTraining show the same panel and differ only in the GameMode they
        // set. The scenario cases in gotoPage and Back use gotoOneVsOne, so they set normal mode.
        hideAllPanel();
        GameManager.gameMode = GameMode.normal;
        pnl_one_one.SetActive(true);
    }

    public void gotoTraining()
    {
        hideAllPanel();
        GameManager.gameMode = GameMode.training;
        pnl_one_one.SetActive(true);
    }

    public void gotoOption()
    {
        hideAllPanel();
        pnl_Option.SetActive(true);
    }

    public void gotoWeaponShop()
    {
        hideAllPanel();
        pnl_Store_Weapon.SetActive(true);
    }

    public void gotoProfile()
    {
        hideAllPanel();
        pnl_Profile.SetActive(true);
    }

    public void openCratesMenu(bool freeCrateOnly = false)
    {
        // hideAllPanel has just deactivated the panel, so FREECARTE is already set when activation
        // runs the panel's OnEnable.
        hideAllPanel();
        pnl_CratesMenu.GetComponent<CratesMenuHandler>().FREECARTE = freeCrateOnly;
        pnl_CratesMenu.SetActive(true);
    }

    public void popUpNoCur(CurrencyType _Curr)
    {
        // The currency type is passed after activation, so the panel's OnEnable runs before
        // setNoCur.
        pnl_popUpNoCUR.SetActive(true);
        pnl_popUpNoCUR.GetComponent<NoCurrencyPopUp>().setNoCur(_Curr);
    }

    public void popUpWarning()
    {
        pnl_PopUp_Allert.SetActive(true);
    }

	public static void addLoading()
	{
        // The static helpers go through instance, which stays null until a MainMenuManager has run
        // Start; calling them earlier throws.
        instance.pnl_Loading.SetActive(true);
    }

	public static void removeLoading()
	{
        instance.pnl_Loading.SetActive(false);
    }

    public void removeLoading2()
	{
        // Instance version of removeLoading, used by Invoke in Start, which can only call methods
        // on this component by name.
        pnl_Loading.SetActive(false);
    }

    public void gotoNewWeapon(string _ID, string _IDCrate = "Crate01")
    {
        // CrateGRaficID is set before activation and the weapon after it. The repair and upgrade
        // panels use the same order.
        pnl_NewWeapon.GetComponent<NewWeaponHandler>().CrateGRaficID = _IDCrate;
        pnl_NewWeapon.SetActive(true);
        pnl_NewWeapon.GetComponent<NewWeaponHandler>().setNewWeapon(_ID);
    }

    public void gotoRepairWeapon(string _ID,bool isFullRecharge, bool isCrate = true, string _IDCrate = "Crate01",int costo=0,CurrencyType curType =CurrencyType.Curr1)
    {
        pnl_RepairWeapon.GetComponent<RechargeWeaponHandler>().CrateGRaficID = _IDCrate;
        pnl_RepairWeapon.SetActive(true);
        pnl_RepairWeapon.GetComponent<RechargeWeaponHandler>().setReapirWeapon(_ID, isFullRecharge);
        // When isCrate is false the repair is a paid one: the crate effects are hidden, PagaEffect
        // receives costo and curType, and a weapons event is logged. Otherwise the crate sound
        // plays and two crate events are logged, and costo and curType go unused.
        if (!isCrate)
        {
            pnl_RepairWeapon.GetComponent<RechargeWeaponHandler>().Effects.SetActive(false);
            pnl_RepairWeapon.GetComponent<RechargeWeaponHandler>().PagaEffect(costo, curType);
            AnaliticsManager.SendDesignEvent("WEAPONS:FullRepair:" + _ID);
        }
        else
        {
            AudioManager.playEffect("OpenCrate");
            AnaliticsManager.SendDesignEvent("CRATES:TotalFullRepair");
            AnaliticsManager.SendDesignEvent("CRATES:" + _IDCrate + ":FullRepair:" + _ID);
        }

    }

    public void gotoUpGradeweapon(string _ID, string upgrade, string _IDCrate = "Crate01")
    {
        pnl_UpGradeWeapon.GetComponent<UpgradeWeaponHandler>().CrateGRaficID = _IDCrate;
        pnl_UpGradeWeapon.SetActive(true);
        pnl_UpGradeWeapon.GetComponent<UpgradeWeaponHandler>().setWeaponUpdate(_ID, upgrade);
    }

    public void closeCrateMenu()
    {
        // Closes the crates page through the handler's own back-button logic rather than switching
        // panels here.
        pnl_CratesMenu.GetComponent<CratesMenuHandler>().btnBackClick();
    }

    public void gotoChooseweapon()
    {
        hideAllPanel();
        pnl_Choose_Weapon.SetActive(true);
    }

    public void gotoAchivement()
    {
        hideAllPanel();
        pnl_Achivement.SetActive(true);
    }

    public void openGenericPopUp(string _Title, string _Text)
    {
        pnl_GenericPopUp.SetActive(true);
        pnl_GenericPopUp.GetComponent<PopUpHandler>().setTitle(_Title, _Text);
    }

    public void openGenericPopUp(string _Title, string _Text, string buttonTxt, MonoBehaviour targetCallback, string methodName)
    {
        pnl_GenericPopUp.SetActive(true);
        pnl_GenericPopUp.GetComponent<PopUpHandler>().setPopup(_Title, _Text, buttonTxt, targetCallback, methodName);
    }

    public void Back()
    {
        // Rebuilds the page that NavigationController reports as current, and unlike gotoPage
        // never calls setPosition. For weaponShop and chooseWeapon it also shows the loading
        // overlay, which stays until removeLoading or removeLoading2 runs. The crate case sends no
        // CRATES:View event.
        AudioManager.playEffect("Click_generic");
        navPosition _Position = NavigationController.Instance.getPosition();
        switch (_Position)
        {
            case navPosition.main:
                goToMain();
                break;
            case navPosition.weaponShop:
                addLoading();
                gotoWeaponShop();
                break;
            case navPosition.crate:
                openCratesMenu();
                break;
            case navPosition.bucksShop:
                gotoBucksStore();
                break;
            case navPosition.coinShop:
                gotoCoinStore();
                break;
            case navPosition.Achivements:
                gotoAchivement();
                break;
            case navPosition.profile:
                gotoProfile();
                break;
            case navPosition.ironScenario:
                GameManager.categoryMode = CategoryMode.iron;
                gotoOneVsOne();
                break;
            case navPosition.teleScenario:
                GameManager.categoryMode = CategoryMode.tele;
                gotoOneVsOne();
                break;
            case navPosition.acogScenario:
                GameManager.categoryMode = CategoryMode.acog;
                gotoOneVsOne();
                break;
            case navPosition.trainingScenario:
                gotoChooseweapon();
                break;
            case navPosition.tournament:
                gotoTournament();
                break;
            case navPosition.chooseWeapon:
                addLoading();
                gotoChooseweapon();
                break;
            case navPosition.option:
                gotoOption();
                break;
            default:
                goToMain();
                break;
        }
    }

    public void gotoPage(navPosition _Position)
    {
        AudioManager.playEffect("Click_generic");
        // The position is recorded before the page is shown, so later Back calls see the new page.
        // Unknown positions fall back to main. Scenario positions set categoryMode before opening
        // the 1v1 panel, and trainingScenario opens weapon choice.
        NavigationController.Instance.setPosition(_Position);
        switch (_Position)
        {
            case navPosition.main:
                goToMain();
                break;
            case navPosition.weaponShop:
                gotoWeaponShop();
                break;
            case navPosition.crate:
                AnaliticsManager.SendDesignEvent("CRATES:View");
                openCratesMenu();
                break;
            case navPosition.bucksShop:
                gotoBucksStore();
                break;
            case navPosition.coinShop:
                gotoCoinStore();
                break;
            case navPosition.Achivements:
                gotoAchivement();
                break;
            case navPosition.profile:
                gotoProfile();
                break;
            case navPosition.ironScenario:
                GameManager.categoryMode = CategoryMode.iron;
                gotoOneVsOne();
                break;
            case navPosition.teleScenario:
                GameManager.categoryMode = CategoryMode.tele;
                gotoOneVsOne();
                break;
            case navPosition.acogScenario:
                GameManager.categoryMode = CategoryMode.acog;
                gotoOneVsOne();
                break;
            case navPosition.trainingScenario:
                gotoChooseweapon();
                break;
            case navPosition.tournament:
                gotoTournament();
                break;
            case navPosition.chooseWeapon:
                gotoChooseweapon();
                break;
            case navPosition.option:
                gotoOption();
                break;
            default:
                goToMain();
                break;
        }
    }

    public void ChiudiGioco()
    {
        Application.Quit();
    }

    public void showOpponent()
    {
        // Clears every page and shows the opponent screen alone. gotoTutorial2 calls it.
        pnl_Choose_Weapon.SetActive(false);
        pnl_one_one.SetActive(false);
        hideAllPanel();
        pnl_ShowOpponent.SetActive(true);
    }

    public void OpenDayli(bool isLevelUp = false)
    {
        // isLevelUp does not change the result: both branches activate the daily panel.
        if (!isLevelUp)
            pnl_Dayli.SetActive(true);
        else
            pnl_Dayli.SetActive(true);
    }

    public void toggleAdsBlock()
    {
        // Checks activeInHierarchy, not activeSelf, so a blocker under an inactive parent reads as
        // hidden and is switched on.
        if (pnl_blockAds.activeInHierarchy)
            pnl_blockAds.SetActive(false);
        else
            pnl_blockAds.SetActive(true);
    }

    public void gotoTutorial1()
    {
        // Tutorial 1 runs in its own scene. The menu loop stops, the mode and iron category are
        // fixed, and the scene named by the tutorial scenario's scena field is loaded.
        AudioManager.stopEffectLoop("Menu_Loop");
        AudioManager.playEffect("Click_generic");
        GameManager.gameMode = GameMode.tutorial1;
        GameManager.categoryMode = CategoryMode.iron;
        DataManager.Instance.CurrentScenarioData = DataManager.Instance.ScenarioDataList["ScenarioTutorial"];
        SceneManager.LoadScene(DataManager.Instance.CurrentScenarioData.scena);
    }
    public void gotoTutorial2()
    {
        // Tutorial 2 stays in this scene. It reuses the tutorial scenario in normal mode and goes
        // straight to the opponent screen with the loading overlay still on, since hideAllPanel
        // leaves loading alone. createVsPage then builds the versus view.
        AudioManager.stopEffectLoop("Menu_Loop");
        AudioManager.playEffect("Click_generic");
        pnl_tut1.SetActive(false);
        GameManager.gameMode = GameMode.normal;
        GameManager.categoryMode = CategoryMode.iron;
        DataManager.Instance.CurrentScenarioData = DataManager.Instance.ScenarioDataList["ScenarioTutorial"];
        addLoading();
        instance.showOpponent();
        instance.pnl_ShowOpponent.GetComponent<ShowOpponentHandler>().createVsPage();
    }

}
