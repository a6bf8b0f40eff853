/*
 * Drives one crate entry in the crate shop. setCrate fills the entry's labels and icons from
 * CrateData by _ID. BuyClick charges coins or bucks, switches the CratesMenuHandler panel to its
 * opening animation and asks PlayfabManager for a result, which arrives in setReward. setReward
 * then forwards the reward to MainMenuManager, or refunds the price, retries or reloads, depending
 * on the result code. Two statics on CratesMenuHandler are shared with the menu: selectedCrateID,
 * which this class writes, and isFreeCrate, which it reads.
 */
using UnityEngine;

public class CrateHandler : MonoBehaviour
{

    public Sprite COINS;
    public Sprite BUCKS;

    /// <summary>
    /// Key into CrateData.objectList; it must be assigned before setCrate or any buy method runs,
    /// since each of them reads CrateData.objectList[_ID].
    /// </summary>
    public string _ID = string.Empty;

    public UILabel infoLabel;
    public UI2DSprite Icon;
    public UILabel priceLabel;
    public UI2DSprite curIcon;

    public UI2DSprite Fascia;
    public UILabel lblFascia;

    private bool _GIRO;

    /// <summary>
    /// Counts the retries made after null results in setReward; every purchase entry point resets
    /// it to 0.
    /// </summary>
    private int provaARifarechiamata = 0;

    private float chancefullrecharge;
    private float chancerecharge;
    private float chanceupgrade;

    private int changeWeaponCommon;
    private int numberOfweaponLoop;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }




    public void setCrate()
    {

        string ratiString = string.Empty;

        // Builds one coloured line per rarity chance. For example, chances [10, 90] give
        // "[c2]Name2 90% [-]" above "[c1]Name1 10% [-]", where [-] closes the colour tag.
        for (int i = 0; i < CrateData.objectList[_ID].rarityChangeListPublic.Count; i++)
        {
            int index = i + 1;

            // Rarity keys are 1-based and built by plain concatenation, so i = 0 reads "Rar01" and
            // i = 9 reads "Rar010".
            string name = RarityData.objectList["Rar0" + index].name;

            name = LocalizedString.GetText(name);

			string riaTxt = "[" + RarityData.objectList["Rar0" + index].color.ToString() + "]" + name + " " + CrateData.objectList[_ID].rarityChangeListPublic[i].ToString() + "% [-]";
            

            if (i > 0)
            {
                // Each new line is prepended, so the last rarity in the list ends up at the top of
                // the label.
                ratiString = riaTxt + "\n" + ratiString;
            }
            else
            {
                ratiString = riaTxt;
            }

        }


        infoLabel.text = ratiString;
        StartCoroutine(LoadAssetBundles.insance.setSprite("icone", CrateData.objectList[_ID].icon, Icon));


        // Any nonzero bucks price is shown in bucks; otherwise the coin price is shown.
        if (CrateData.objectList[_ID].bucks != 0)
        {
            curIcon.sprite2D = BUCKS;
            priceLabel.text = CrateData.objectList [_ID].bucks.ToString ();
        }
        else
        {
            curIcon.sprite2D = COINS;
            priceLabel.text = CrateData.objectList [_ID].coins.ToString ();
        }
    }


    public void BuyClick()
    {
        provaARifarechiamata = 0;

        // The coin block and the bucks block are checked independently of each other.
        if (CrateData.objectList[_ID].coins > 0)
        {
            // When useMoney returns false, no request is made and only the missing-currency popup
            // opens.
            if (PlayerData.useMoney(CrateData.objectList[_ID].coins, CurrencyType.Curr1))
            {

                AudioManager.playEffect("Click_generic");

                // This must be set before setCrateanimation, because that method loads its icon
                // through selectedCrateID.
                CratesMenuHandler.selectedCrateID = _ID;

                FindObjectOfType<CratesMenuHandler>().setCrateanimation();

				// The request is asynchronous, and its result is delivered to setReward.
				PlayfabManager.Instance.getCrateOnline(setReward, PlayerData.Instance.playerId, CrateData.objectList[_ID].id);

                // A running purchase total is kept in PlayerPrefs and sent as a push tag after
                // each charge.
                int crateCount = PlayerPrefs.GetInt("numberofcrate");
                crateCount++;
                PlayerPrefs.SetInt("numberofcrate", crateCount);

                OneSignalPushManager.sendTag("PlayerCrates", "" + crateCount);

            }
            else
            {
                MainMenuManager.instance.popUpNoCur(CurrencyType.Curr1);
            }
        }

        if (CrateData.objectList[_ID].bucks > 0)
        {
            if (PlayerData.useMoney(CrateData.objectList[_ID].bucks, CurrencyType.Curr2))
            {

                AudioManager.playEffect("Click_generic");

                CratesMenuHandler.selectedCrateID = _ID;

                FindObjectOfType<CratesMenuHandler>().setCrateanimation();

				PlayfabManager.Instance.getCrateOnline(setReward, PlayerData.Instance.playerId, CrateData.objectList[_ID].id);

                int crateCount = PlayerPrefs.GetInt("numberofcrate");
                crateCount++;
                PlayerPrefs.SetInt("numberofcrate", crateCount);

                OneSignalPushManager.sendTag("PlayerCrates", "" + crateCount);

            }
            else
            {
                MainMenuManager.instance.popUpNoCur(CurrencyType.Curr2);
            }
        }




    }


    /// <summary>
    /// Nothing is charged and no animation starts here; popolateFree starts the animation itself
    /// just before calling this.
    /// </summary>
    public void BuyFreeCrate()
    {
        CratesMenuHandler.selectedCrateID = _ID;
        provaARifarechiamata = 0;
		PlayfabManager.Instance.getCrateOnline(setReward, PlayerData.Instance.playerId, CrateData.objectList[_ID].id);
    }


    /// <summary>
    /// Copies the crate's three chance values into fields.
    /// </summary>
    private void buyCrate()
    {


        chancefullrecharge = CrateData.objectList[_ID].chancefullrecharge;
        chancerecharge = CrateData.objectList[_ID].chancerecharge;
        chanceupgrade = CrateData.objectList[_ID].chanceupgrade;


    }
	/// <summary>
	/// isFreeCrate selects the branch: paid crates get analytics, refunds and retries, while free
	/// crates only show the reward or a popup.
	/// </summary>
	void setReward(CrateOnlineResults res){


        AudioManager.stopEffectLoop("Crate_Loop");


        if (!CratesMenuHandler.isFreeCrate)
        {



			int coinForRefund = 0;

			int bucksForRefund = 0;
		
        // A null result is treated as a connection failure.
        if (res != null)
        {
			
            switch (res.code)
            {
                //all ok
                case "200":
				// Spending is reported to analytics only on a "200" result, after the server has
				// confirmed the crate.
				if (CrateData.objectList[_ID].coins > 0) { AnaliticsManager.SendResourceEvent (GameAnalyticsSDK.GAResourceFlowType.Sink, "coins", CrateData.objectList[_ID].coins, "Crate", CrateData.objectList[_ID].id ); }
				if (CrateData.objectList[_ID].bucks > 0) { AnaliticsManager.SendResourceEvent (GameAnalyticsSDK.GAResourceFlowType.Sink, "bucks", CrateData.objectList[_ID].bucks, "Crate", CrateData.objectList[_ID].id ); }

                    // An unrecognised action gives no reward, but the animation is still reset
                    // below.
                    switch (res.action)
                    {
                        case "weapon":

                            GiveNewWeapon(res.weaponId);
                            break;
                        case "upgrade":

                            GiveUpgradeWeapon(res.weaponId, res.upgradeId);

                            break;
                        case "recharge":

                            GiveRepayrWeapon(res.weaponId);

                            break;
                    }
                    break;
                //generic error
                case "400":
				AnaliticsManager.SendDesignEvent("ERROR:CrateError400:" + _ID);
				MainMenuManager.instance.openGenericPopUp("lbl_ho_tutto", "lbl_ho_tutto_400");

					// Codes 400 to 403 each refund both the coin and the bucks price of the crate.
					coinForRefund = CrateData.objectList[_ID].coins;
					bucksForRefund = CrateData.objectList[_ID].bucks;
					PlayerData.addMoney(coinForRefund, CurrencyType.Curr1);
					PlayerData.addMoney(bucksForRefund, CurrencyType.Curr2);

                    break;
                //if none in list
                case "401":
				AnaliticsManager.SendDesignEvent("ERROR:CrateError401:" + _ID);
				MainMenuManager.instance.openGenericPopUp("lbl_errore_ogetti_vuoti", "lbl_errore_ogetti_vuoti_401");

					coinForRefund = CrateData.objectList[_ID].coins;
					bucksForRefund = CrateData.objectList[_ID].bucks;
					PlayerData.addMoney(coinForRefund, CurrencyType.Curr1);
					PlayerData.addMoney(bucksForRefund, CurrencyType.Curr2);

                    break;
                //database error
                case "402":
				AnaliticsManager.SendDesignEvent("ERROR:CrateError402:" + _ID);
                    MainMenuManager.instance.openGenericPopUp("lbl_errore_scrittura", "lbl_errore_scrittura_402");

					coinForRefund = CrateData.objectList[_ID].coins;
					bucksForRefund = CrateData.objectList[_ID].bucks;
					PlayerData.addMoney(coinForRefund, CurrencyType.Curr1);
					PlayerData.addMoney(bucksForRefund, CurrencyType.Curr2);

                    break;
                //weapon doesn't exist
                case "403":
				AnaliticsManager.SendDesignEvent("ERROR:CrateError403:" + _ID);
                MainMenuManager.instance.openGenericPopUp("lbl_errore_scrittura_403", "lbl_errore_scrittura_403");

					coinForRefund = CrateData.objectList[_ID].coins;
					bucksForRefund = CrateData.objectList[_ID].bucks;
					PlayerData.addMoney(coinForRefund, CurrencyType.Curr1);
					PlayerData.addMoney(bucksForRefund, CurrencyType.Curr2);

                    break;
                case "404":
                    
				AnaliticsManager.SendDesignEvent("ERROR:CrateError404:" + _ID);
                
                    // Code 404 destroys the "Managers" object and reloads the first scene;
                    // resetAnimation still runs after this switch.
                    DestroyImmediate(GameObject.Find("Managers"));
                    UnityEngine.SceneManagement.SceneManager.LoadScene(0);


                    break;
                default:
                    break;
            }


            // This runs after every non-null code, including the default case.
            FindObjectOfType<CratesMenuHandler>().resetAnimation();
        }
        else
        {

            //connection error

			AnaliticsManager.SendDesignEvent("ERROR:CrateError504:" + _ID);

            // The first null result leaves the counter at 0, so it retries and the counter becomes
            // 1. Retries continue while the counter is 0 to 3, so the fifth consecutive null
            // result refunds and shows the popup.
            if(provaARifarechiamata > 3 )
            {

                FindObjectOfType<CratesMenuHandler>().resetAnimation();
                MainMenuManager.instance.openGenericPopUp("lbl_no_crate", "lbl_no_crate_in_this_moment");
				
					coinForRefund = CrateData.objectList[_ID].coins;
					bucksForRefund = CrateData.objectList[_ID].bucks;
					PlayerData.addMoney(coinForRefund, CurrencyType.Curr1);
					PlayerData.addMoney(bucksForRefund, CurrencyType.Curr2);
            }
            else
            {

                // The retry uses setReward as its callback again, so its result comes back through
                // this same branch.
                PlayfabManager.Instance.getCrateOnline(setReward, PlayerData.Instance.playerId, CrateData.objectList[_ID].id);
                provaARifarechiamata = provaARifarechiamata + 1;

            }


        }
        }
        /////////////////////////////////////////REWARD FREE CRATE
        else
        {


            // A null result for a free crate shows no popup; it only resets the animation.
            if (res != null)
            {
                if (res.code == "200")
                {
                    switch (res.action)
                    {
                        case "weapon":

                            GiveNewWeapon(res.weaponId);
                            break;
                        case "upgrade":

                            GiveUpgradeWeapon(res.weaponId, res.upgradeId);

                            break;
                        case "recharge":

                            GiveRepayrWeapon(res.weaponId);

                            break;
                    }

                }
                else
                {

                    MainMenuManager.instance.openGenericPopUp("lbl_no_free_crate", "lbl_no_free_crate_in_this_moment");

                }
            }


            // Reached through pnl_CratesMenu; with FREECARTE set, resetAnimation hides the panel
            // and shows the main menu.
            MainMenuManager.instance.pnl_CratesMenu.GetComponent<CratesMenuHandler>().resetAnimation();
        }






	}


	/// <summary>
	/// Each Give method forwards the weapon id, together with this crate's _ID, to a
	/// MainMenuManager screen.
	/// </summary>
	private void GiveRepayrWeapon ( string _IDWeaponToReapir ) {
		Debug.Log ("Riparo arma" );
		Debug.Log ("ID: " + _IDWeaponToReapir );
		MainMenuManager.instance.gotoRepairWeapon( _IDWeaponToReapir , false, true,_ID, 0, CurrencyType.Curr1 );
	}

	private void GiveNewWeapon ( string _IDWeapon ) {
		Debug.Log ("Nuova Arma" );
		Debug.Log ("ID: " + _IDWeapon );
		MainMenuManager.instance.gotoNewWeapon( _IDWeapon,_ID );
	}

	private void GiveUpgradeWeapon ( string _IDWeapon, string _IDUpgrade ) {
		Debug.Log ("Upgrade Arma" );
		Debug.Log ("ID: " + _IDWeapon );
		MainMenuManager.instance.gotoUpGradeweapon( _IDWeapon, _IDUpgrade,_ID );
	}
}
