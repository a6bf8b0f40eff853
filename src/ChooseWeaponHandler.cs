/*
 * Builds the pregame weapon grid and handles the next button. OnEnable resets flags and rebuilds
 * the grid; createWeaponGrid makes one cell per WeaponData, notes the equipped weapon's index and
 * centers on it 0.2 s later. In training mode, nextBtn gates an interstitial ad using a
 * PlayerPrefs view count and a TimerManager cooldown. After any ad closes or fails, GotoTraining
 * picks a training scenario by weapon category and loads it. The traingAllReadyactive flag lets
 * that load run only once per enable.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Heyzap;

public class ChooseWeaponHandler : MonoBehaviour
{
	public OneVsOneHandler handler;
		public GameObject weaponShopTableCellPrefab;
		public UIGrid gridWeapon;
		public UIScrollView scrollViewWeapon;
		public UILabel lblFreeCoinTimeLbl;

	public GameObject spr_Adv;
	public GameObject spr_NO_Adv;
		
	public UILabel sponsorByText;
	public List <GameObject> weaponLIst = new List<GameObject>();
	/// <summary>
	/// This is the index in weaponLIst to center on. It keeps its previous value unless the
	/// equipped weapon is among the owned weapons.
	/// </summary>
	private int weaponTocenter = 1;

    /// <summary>
    /// This is cleared in OnEnable and set by the first GotoTraining call, which makes later calls
    /// do nothing.
    /// </summary>
    bool traingAllReadyactive;
	
	void OnEnable()
	{
        sponsorByText.gameObject.SetActive(true);

        traingAllReadyactive = false;

        spr_NO_Adv.SetActive(false);
        spr_Adv.SetActive(false);

        UpDateGrid();
	}

    public void createWeaponGrid()
		{
            bool isTryable = false;

			// Cells follow the enumeration order of WeaponDataList.
			foreach(WeaponData weaponData in DataManager.Instance.WeaponDataList.Values)
			{
					GameObject go = Instantiate(weaponShopTableCellPrefab);
					go.transform.reparent(gridWeapon.transform);
					go.SetActive(true);

					Weapon_shop_Table gc = go.GetComponent<Weapon_shop_Table>();
					gc.weaponData = weaponData;
					gc.pwData = null;

					if(DataManager.Instance.PlayerWaponDataList.ContainsKey(weaponData.id))
					{
						gc.pwData = DataManager.Instance.PlayerWaponDataList[weaponData.id];
					

						if(DataManager.Instance.playerData.ecquippedWeaponId == weaponData.id)
						{
							// The count is read before the Add below, so it equals this cell's
							// index.
							weaponTocenter = weaponLIst.Count;
						}
					}

                    //tryable
                    UnityEngine.Debug.Log("tryable " + weaponData.tryable);

                    if (weaponData.tryable == 1)
                    {
                        isTryable = true;
                    }
                    else
                    {
                        isTryable = false;
                    }

                    gc.setState(weaponData, gc.pwData, isTryable);
					
					weaponLIst.Add(go);
					gc.chooseHandler = this;
			}

            gridWeapon.Reposition();
            scrollViewWeapon.ResetPosition ();
            
            MainMenuManager.removeLoading();
            
            // Invoke calls centra by its string name, so renaming that method stops the centering
            // without a compile error.
            Invoke("centra", 0.2f);

		}

	/// <summary>
	/// Moves the center target off the first and last cells; with 5 cells, index 0 becomes 1 and
	/// index 4 becomes 3. UICenterOnChild is enabled only for the CenterOn call.
	/// </summary>
	public void centra()
	{
		if (weaponTocenter == 0)
		{
			weaponTocenter++;
		}

		if(weaponTocenter == weaponLIst.Count -1)
		{
			weaponTocenter--;
		}

		gridWeapon.GetComponent<UICenterOnChild>().enabled =true;
		gridWeapon.GetComponent<UICenterOnChild>().CenterOn(weaponLIst[weaponTocenter].transform);
		gridWeapon.GetComponent<UICenterOnChild>().enabled =false;
	}

	/// <summary>
	/// Unity's Destroy takes effect at the end of the frame, so the cells are reparented first to
	/// take them out of the grid before Reposition.
	/// </summary>
	public void UpDateGrid()
	{
		foreach (GameObject child in weaponLIst)
		{
			child.transform.parent = transform;
			Destroy(child);
		}
		
		weaponLIst = new List<GameObject>();
		
		gridWeapon.Reposition();

		createWeaponGrid();
	}

	public void nextBtn() 
	{
		// A weapon in lvlupCurrent state is set back to current and saved before continuing.
		if (PlayerData.ecquippedWeaponData != null && PlayerData.ecquippedWeaponData.state == Weapon_shop_Table.State.lvlupCurrent) 
		{
			DataManager.Instance.PlayerWaponDataList [PlayerData.ecquippedWeaponData.weaponId].state = Weapon_shop_Table.State.current;
			DataManager.Instance.savePlayerWeaponData ();
		}
		
		// With no equipped weapon data, the base weapon id is equipped, and the maintenance check
		// below reads ecquippedWeaponData again.
		if (PlayerData.ecquippedWeaponData == null)
		{
			PlayerData.Instance.ecquippedWeaponId = PlayerWeaponData.BaseWeaponId;
		}
		//from pregame screen you can only click next if the weapon is in condition
        if (PlayerData.ecquippedWeaponData.maintenance == 0)
        {
            string title = LocalizedString.GetText("lbl_allert_title");
            string message = LocalizedString.GetText("lbl_allert_weapon_broken_text");
            MainMenuManager.instance.openGenericPopUp(title, message);
        }
		else
		{
			// Only training mode continues past the maintenance check here.
			if (GameManager.gameMode == GameMode.training)
			{
                scrollViewWeapon.gameObject.SetActive(false);

                //Ads
                string timedelay = PlayerPrefs.GetString("Ads_Training_Enter_frequency");

                // Rebuilds the cooldown from the stored time, which setFrequency writes. If the
                // stored time plus frequency is still in the future, a timer is added for the
                // remaining seconds; for example, frequency 300 with a time 100 s ago gives 200 s.
                if (timedelay != string.Empty)
                {
                    DateTime beforTime = DateTime.Parse(timedelay);
                    if (beforTime.AddSeconds(AdsData.objectList["Ads_Training_Enter"].frequency) > DateTime.Now)
                    {
                        TimerManager.instance.AddTimer("Ads_Training_Enter", (int)(beforTime.AddSeconds(AdsData.objectList["Ads_Training_Enter"].frequency) - DateTime.Now).TotalSeconds);
                    }
                }

                // While the view count is within the sequence, an ad is shown only if one is
                // tagged "training_in", the timer has expired and the sequence is nonzero. Past
                // the sequence, the count resets to 0, a full cooldown starts and the ad is
                // skipped.
                if (PlayerPrefs.GetInt("Ads_Training_Enter") <= AdsData.objectList["Ads_Training_Enter"].sequence)
                {
                    if (HZInterstitialAd.IsAvailable("training_in") && TimerManager.instance.isTimerExpired("Ads_Training_Enter") && AdsData.objectList["Ads_Training_Enter"].sequence != 0)
                    {
                        spr_Adv.SetActive(true);

                        // spr_Adv stays on screen for the 2 s before the ad is shown.
                        Invoke("ShowTraingADS", 2.0f);
                    }
                    else
                    {
                        spr_NO_Adv.SetActive(true);
                        GotoTraining();
                    }

                }
                else
                {
                    spr_NO_Adv.SetActive(true);
                    PlayerPrefs.SetInt("Ads_Training_Enter", 0);
                    TimerManager.instance.AddTimer("Ads_Training_Enter", AdsData.objectList["Ads_Training_Enter"].frequency);
                    GotoTraining();
                }
			}
            
		}
	}

    void ShowTraingADS()
    {
        //Ads
        HZInterstitialAd.ShowWithOptions(new HZShowOptions {
            Tag ="training_in",
        });

        //Sequnza
        setFrequency("Ads_Training_Enter");

        Debug.LogError("ShowAds ok");


        // Input is blocked and audio is paused until the listener reports a closing state.
        MainMenuManager.instance.pnl_blockAds.SetActive(true);
        AudioManager.instance.pausaAudio();

        // The states hide, failed, fetch_failed and audio_finished restore audio and go to
        // training after 0.1 s; show and click only update the panel and sprites.
        HZInterstitialAd.AdDisplayListener listener = delegate(string adState, string adTag){
            Debug.LogError("[ADSTATE] " + adState);
            
            
            if( adState.Equals("show") )
            {
                MainMenuManager.instance.pnl_blockAds.SetActive(true);

                spr_NO_Adv.SetActive(true);
                spr_Adv.SetActive(false);
            }
            if (adState.Equals("hide") || adState.Equals("failed")) //clicked the close button
            {
                MainMenuManager.instance.pnl_blockAds.SetActive(false);

                spr_NO_Adv.SetActive(true);
                spr_Adv.SetActive(false);

                AudioManager.instance.unPausaAudio();
                // GotoTraining may be invoked for more than one state, and its flag keeps the load
                // to a single run.
                Invoke("GotoTraining", 0.1f);
            }
            if( adState.Equals("click") )
            {
                MainMenuManager.instance.pnl_blockAds.SetActive(false);

                spr_NO_Adv.SetActive(true);
                spr_Adv.SetActive(false);
            }
            if( adState.Equals("fetch_failed") )
            { 
                MainMenuManager.instance.pnl_blockAds.SetActive(false);

                spr_NO_Adv.SetActive(true);
                spr_Adv.SetActive(false);

                AudioManager.instance.unPausaAudio();
                Invoke("GotoTraining", 0.1f);
            }
            if( adState.Equals("audio_finished") )
            {
                MainMenuManager.instance.pnl_blockAds.SetActive(false);

                spr_NO_Adv.SetActive(true);
                spr_Adv.SetActive(false);

                AudioManager.instance.unPausaAudio();
                Invoke("GotoTraining", 0.1f);
            }
            
            
        };
        
        HZInterstitialAd.SetDisplayListener (listener);
    }

    /// <summary>
    /// Adds one view to the count stored under _ID. When the count reaches the sequence, a cooldown
    /// timer of frequency seconds starts; for example, with sequence 3, a count of 2 becomes 3 and
    /// starts the timer. It then stores the time read back by the restore step in nextBtn.
    /// </summary>
    void setFrequency(string _ID)
    {
        int tmpSequ =  PlayerPrefs.GetInt(_ID);
        tmpSequ++;
        if (tmpSequ >= AdsData.objectList[_ID].sequence)
        {
            TimerManager.instance.AddTimer(_ID, AdsData.objectList[_ID].frequency);
        }
        PlayerPrefs.SetInt(_ID,tmpSequ);	
        Debug.Log("Sequnza " + tmpSequ);
        PlayerPrefs.SetString(_ID + "_frequency",System.DateTime.Now.AddSeconds(TimerManager.instance.getDuration(_ID) - AdsData.objectList[_ID].frequency).ToString());	
    }

    void GotoTraining()
    {
        AudioManager.stopEffectLoop("Menu_Loop");

        if (!traingAllReadyactive)
        {
            traingAllReadyactive = true;

            CategoryMode tmpCAte;
            // A non-empty tryWeaponId takes priority over the equipped weapon, both for the
            // category and for the analytics event.
            if (PlayerData.Instance.tryWeaponId != string.Empty)
            {
                tmpCAte = DataManager.Instance.WeaponDataList[PlayerData.Instance.tryWeaponId].category;
                AnaliticsManager.SendDesignEvent("SH_TRAINING:" + PlayerData.Instance.tryWeaponId);
            }
            else
            {
                tmpCAte = PlayerData.ecquippedWeaponData.weaponData.category;
                AnaliticsManager.SendDesignEvent("SH_TRAINING:" + PlayerData.ecquippedWeaponData.weaponData.id);
            }

            // Any other category leaves CurrentScenarioData as it was.
            switch (tmpCAte)
            {
                case CategoryMode.iron:
                    DataManager.Instance.CurrentScenarioData = DataManager.Instance.ScenarioDataList["ScenarioTrainIron"];
                    break;
                case CategoryMode.acog:
                    DataManager.Instance.CurrentScenarioData = DataManager.Instance.ScenarioDataList["ScenarioTrainAcog"];
                    break;
                case CategoryMode.tele:
                    DataManager.Instance.CurrentScenarioData = DataManager.Instance.ScenarioDataList["ScenarioTrainTele"];
                    break;
            }


            // The training opponent has the name "TRAINING" and playfabId "0", and is marked as
            // selected.
            OpponentData tmpOppoData = new OpponentData();
            tmpOppoData.name = "TRAINING";
            tmpOppoData.playfabId = "0";

            DataManager.Instance.CurrentOpponentData = tmpOppoData;
            DataManager.Instance.isOpponentSelected = true;

            // "Scenario01" loads directly as a scene; any other scenario loads through the asset
            // bundle named by Bundle_ID.
            if (DataManager.Instance.CurrentScenarioData.scena == "Scenario01")
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene(DataManager.Instance.CurrentScenarioData.scena);
            }
            else
            {
                StartCoroutine(LoadAssetBundles.insance.LoadSceneAsync(DataManager.Instance.CurrentScenarioData.Bundle_ID, DataManager.Instance.CurrentScenarioData.Bundle_ID, DataManager.Instance.CurrentScenarioData.scena,null));
            }
        }
    }
	
	public void BucksClick()
	{
		MainMenuManager.instance.gotoPage (navPosition.bucksShop);
	}
	public void CoinsClick()
	{
		MainMenuManager.instance.gotoPage (navPosition.coinShop);
	}
	public void BuyClick()
	{
		MainMenuManager.instance.gotoPage (navPosition.crate);
	}

	public void backPreGameClick()
	{
		MainMenuManager.instance.Back();
	}
    public void OnFreeCoinClick()
    {
        MainMenuManager.instance.gotoFreeCoin();
    }
	
	/// <summary>
	/// Returns WeaponDataList's values in enumeration order, without reordering them.
	/// </summary>
	private List<WeaponData> SortWeapons()
	{
		List<WeaponData> sortList = new List<WeaponData>();
		
		foreach (WeaponData wd in DataManager.Instance.WeaponDataList.Values)
		{
			sortList.Add(wd);
		}
		return sortList;
	}
}
