using UnityEngine;
using System.Collections.Generic;
using Heyzap;
using System;

// Questo script viene utilizzato per la gestione del pannello scenari...
public class OneVsOneHandler : MonoBehaviour
{
	// lista degli scenari creati... 
	private List<GameObject> ScenarioList = new List<GameObject>();
	// il pannello dove compare il contenuto dello scenario (soldati vs giocatore) viene attivato a false dopo la comparsa del pannello ShowOpponenet
	public GameObject showOpponentPanel;
	// oggetto prefab dove e presente la struttura di uno scenario...imposto da unity3e
	public GameObject scenarioContainerPrefab;
	// lo scenario aprima che il posiszionamento degli scenari e gestito da UIGrid...
    public GameObject scenarioGrid;
    //oggetto (pannello) dove viene spostata la vista degli scenari
	public GameObject scenarioScrollview;
	/// <summary>
	/// Not assigned anywhere in this class; the scenario that counts is the one UICenterOnChild
	/// reports as centred.
	/// </summary>
	private GameObject CurrentScenario;
	// gestione del livello el giocatore (player) 
	private int indexLastLevel;  //indice dell'ultimo scenario completato
	
	public GameObject PopUpNoCur;  //popup per ricaricare le coins
	
	public GameObject btnRecudeFee;   //bottone per il video*
	public GameObject weaponBtn;      //verifica se all'atto di selezione la variabile è sipila la varibile che contiene l'id e non l'oggetto
    public UILabel ReductionPerc;  //test reduction fee scenari 
    private float TimePast;
    /// <summary>
    /// While true, Update re-checks every frame whether the reduce-fee video button can be shown
    /// again.
    /// </summary>
    private bool AdsCoolDown = false;
    public GameObject startAnimation, endAnimation, PanelAnimation;  //coin animation
    /// <summary>
    /// Set by Centra after the delayed centring, so Update does not rescale the cards before the
    /// grid has settled.
    /// </summary>
    private bool eCEntrato;

	/// <summary>
	/// Cached grid index of the centred scenario for each weapon category, mirrored to the IronPos,
	/// AcogPos and TelePos PlayerPrefs keys.
	/// </summary>
	private int PositionIron = 0, PositionAcog = 0, PositionTele = 0;

    /// <summary>
    /// Rebuilds the whole scenario list each time the panel opens, because unlock state, units and
    /// sponsored fees may have changed meanwhile.
    /// </summary>
    private void OnEnable()
    {


        AudioManager.stopEffectLoop("Added_money_Loop");
        AudioManager.stopEffectLoop("Added_banknote");

        eCEntrato = false;

        // Holds the time the scenario ad timer was saved by setFrequency; it is empty until the
        // video has been shown once.
        string freakenc = PlayerPrefs.GetString("Ads_Scenario_frequency");
        if (freakenc != string.Empty)
        {
            DateTime lasttime = DateTime.Parse(freakenc);
            // Restores the cooldown across sessions. For example, with a frequency of 600 s and a
            // last show 200 s ago, the timer restarts at 400.
            if (lasttime.AddSeconds(AdsData.objectList["Ads_Scenario"].frequency) > DateTime.Now)
            {
                TimerManager.instance.AddTimer("Ads_Scenario", (int)(lasttime.AddSeconds(AdsData.objectList["Ads_Scenario"].frequency) - DateTime.Now).TotalSeconds);
                AdsCoolDown = true;
            }
        }


        CheckAdsCollDown();
        // se abbiamo gia creato la lista decretiamo la distruzione della lista in quanto in OnEnable ogni volte che ritorniamo in questa parte viene ricreato la listsa...
        // importante la distruzione degli oggetti altrimenti l'aumento dei pannelli scenari e' elevato...
        if (ScenarioList.Count != 0)
        {
            // Destroys from the end so that RemoveAt never shifts the remaining elements.
            while (ScenarioList.Count > 0)
            {
                Destroy(ScenarioList[ScenarioList.Count - 1]);
                ScenarioList.RemoveAt(ScenarioList.Count - 1);
            }
            // Reset together with the list because the loop below counts it up again from zero.
            indexLastLevel = 0;
        }
           
        // inizializzazzione del contatore di scenari attivo
        int i = 0;

        // ciclo i tutti gli scenari presenti...
        foreach (ScenarioData dScenarioData in DataManager.Instance.ScenarioDataList.Values)
        {


            // bisogna verificare di visualizzare solo gli scenari abilitati per alcune ottengiamo dal weaponCat la categoria cosi da visualizzare solo gli scenari impostati con iron, acog o tele
            if (GameManager.categoryMode == dScenarioData.weaponCat && dScenarioData.training != 1) 
            {
                // The tutorial scenario is listed only in development builds.
                if (dScenarioData.id == "ScenarioTutorial" && !DEBUGmanager.isDevelopmentBuild)
                {
                    continue;
                }
                {                  
                    GameObject scenarioContainer = Instantiate(scenarioContainerPrefab);
                    // facciamo il reparent dello scenario
                    ExtensionMethods.reparent(scenarioContainer.transform, scenarioGrid.transform);
                    // otteniamo il gameObject per alimentarlo di dati...
                    ScenarioHandler container_handler = scenarioContainer.GetComponent<ScenarioHandler>();
                    // Inizio ad alimentare con tutti i dai i vari labels delle varie panelli
                    container_handler._ID = dScenarioData.id;
                    container_handler.ScenData = dScenarioData;
                    // The grid position is saved on play and on centring, then read back by Centra
                    // to index ScenarioList.
                    container_handler.Posizione = i;
                    container_handler.handler = this;
                    // panello titolo dello scenario...recuaperiamo l'id di scenaroi cosi da poter aggiungre come mostrato l'id_+ScenarioID
                    string title = LocalizedString.GetText("lbl_" + dScenarioData.id);
                    container_handler.lbl_Title.text = title;
                    // lbl_Price shows the prize, while the entry fee comes from bet.
                    container_handler.lbl_Price.text = "" + dScenarioData.prize;
                    container_handler.entryFee = dScenarioData.bet ;
                    // panello prezzo con la descrizione scenari..
                    title = LocalizedString.GetText("lbl_Scenary_text03");

                    container_handler.lbl_EntryFee.text = title + " " + dScenarioData.bet;
                    // imposto l'interfaccia del panello distanza con l'informazione presente su scenari data relativo al target distance...
                    // verifico se il flag Metri nella PlayerPrefab e 0 cioe' non presente l'interfaccia seguente...
                    if (PlayerPrefs.GetInt("Metri") == 0)
                    {
                        //in relazione alla lingua selezioniamo la parola metri, meter, metro...ect..
                        string sMetri = LocalizedString.GetText("lbl_wea_txt_03");
                        // inseriamo a fianco del num + la parola metri...ect..
                        container_handler.lbl_Distance.text = dScenarioData.targetsdistance + " " + sMetri;
                    }
                    else 
                    {
                        //seprazione da array
                        // ottengo un array temporaneo spezzato dal trattino di carattere ([0..1])
                        string [] temp = dScenarioData.targetsdistance.Split('-');
                        // carico la varibile con il primo numero degli splitt
                        float sa = int.Parse(temp[0]);
                        // With a single value such as "50" the label still reads "<sa>-0".
                        float sb = 0;
                        string sMetri = LocalizedString.GetText("lbl_wea_txt_03_y");
                      
                        // Floors after conversion. For example, if yardConversione is 1.0936, 50 m
                        // gives 54.
                        sa = Mathf.Floor(sa * DataManager.Instance.yardConversione);
                        //verifico se ci sono altre parti e carico il dato nella varibili temporanea...
                        if (temp.Length > 1)
                        {
                            // int.Parse throws on a non-integer part, which aborts OnEnable and
                            // leaves the grid partly built.
                            sb = int.Parse(temp[1]);
                            sb = Mathf.Floor(sb * DataManager.Instance.yardConversione);
                        }
                        
                        // Unlike the metre branch, no space is placed before the unit word.
                        container_handler.lbl_Distance.text =  sa + "-" + sb + sMetri;
                    }

                    // chiamo la funzione di controllo imposto l'icona dello scenario in base all'icona impostata in scenariosData nel file game_data.txt
                    container_handler.setScenarioBack(dScenarioData.icon);
                    switch (GameManager.categoryMode)
                    {
                        case CategoryMode.iron:
                            // Icon loading is asynchronous, so the sprite can appear after the
                            // card is already shown.
                            StartCoroutine(LoadAssetBundles.insance.setSprite("icone", "iron", container_handler.spr_Category));
                            break;

                        case CategoryMode.acog:
                            StartCoroutine(LoadAssetBundles.insance.setSprite("icone", "acog", container_handler.spr_Category));
                            break;

                        case CategoryMode.tele:
                            StartCoroutine(LoadAssetBundles.insance.setSprite("icone", "tele", container_handler.spr_Category));
                            break;
                    }
                    
                    // in base al livello del giocatore si imposta il pannello di partenza di standby disable in base se il player ha raggiunto il livello richiesto..
                    if (DataManager.Instance.playerData.level >= dScenarioData.level)
                    {
                        // lo scenario e abilitato...
                        container_handler.spr_Disabilita.SetActive(false);
                        container_handler.lbl_Level.gameObject.SetActive(false);

                        // Only unlocked cards get the fee badge and can become clickable in
                        // knowWhatIsCentered.
                        container_handler.btnActive = true;
                        // incremento l'indice di livello si aumenta l'elemento sulla lista iniziale...
                        indexLastLevel++;

						// A discount already active keeps applying when the panel is rebuilt,
						// since entryFee starts again from bet.
						if (DataManager.Instance.sponsoredEntryFee)
						{
                            float sponsoredValue = AdsData.objectList["Ads_Scenario"].reward / 100f;
							// The cast truncates. For example, bet 150 with a reward of 25 gives
							// 150 - 37.5 = 112.5, shown as 112.
							container_handler.GetComponent<ScenarioHandler>().entryFee = (int)(container_handler.GetComponent<ScenarioHandler>().entryFee - (container_handler.GetComponent<ScenarioHandler>().entryFee * sponsoredValue));

							string sText = LocalizedString.GetText("lbl_Scenary_text03");
							string sFee = container_handler.GetComponent<ScenarioHandler>().entryFee.ToString();
							container_handler.GetComponent<ScenarioHandler>().lbl_EntryFee.text = sText + " " + sFee;

							if (container_handler.GetComponent<ScenarioHandler>().btnActive)
							{
								container_handler.GetComponent<ScenarioHandler>().spr_FeeIcon.SetActive(true);
								container_handler.GetComponent<ScenarioHandler>().lbl_FeeIcon.text =" -"+AdsData.objectList["Ads_Scenario"].reward+"% " ;
							}
						}

                    }
                        // lo scenario e in diseable...
                    else
                    {
                        // The locked card loses its button here. knowWhatIsCentered also
                        // re-enables buttons only when the level requirement is met.
                        container_handler.GetComponent<UIButton>().enabled = false;	
                        
						
                       	container_handler.spr_Disabilita.SetActive(true);
						container_handler.lbl_EntryFee.gameObject.SetActive(false);
						container_handler.lbl_Distance.gameObject.SetActive(false);
						container_handler.spr_Category.gameObject.SetActive(false);
						container_handler.spr_Targhet.gameObject.SetActive(false);
						container_handler.CoinsIcon.gameObject.SetActive(false);
						container_handler.btn_Info.SetActive(false);

						
						
						container_handler.lbl_Level.text = LocalizedString.GetText("lbl_level_required");
						// "[990000]...[-]" is NGUI colour markup around the required level.
						container_handler.lbl_Level.text += "\n [990000]" + dScenarioData.level + "[-]";
                        container_handler.btnActive = false;
                    }

                    // incremento l'indice ciclo per il poscizionarmento dello scenario in grid
                    i++;
                    // lo aggiungo l'oggetto scenario in item
                    ScenarioList.Add(scenarioContainer);

                }
            }
        }
        // eseguio il reposition dopo che il ciclo della lista degli scenari e terminato...
        scenarioGrid.GetComponent<UIGrid>().Reposition();
        // recupero il gameObject alla posizione indexLastLevel e il penultimo e se il primo sistemato nella grid si verifica con un il ciclo a -1
        GameObject getIndexScenario = ScenarioList[indexLastLevel -1];
      
        // questa funzione posizioni il pannello al centro del pannello poste e corrente nel pannello scrollview pannello gerarchia imdta per raggrupare...
        scenarioGrid.GetComponent<UICenterOnChild>().CenterOn(getIndexScenario.transform);
        scenarioGrid.GetComponent<UICenterOnChild>().Recenter();
        // Shown on the video button before the video is watched, as a preview of the discount.
        ReductionPerc.text = "-"+AdsData.objectList["Ads_Scenario"].reward +"%";
        // Deferred by 0.2 s so the grid reposition is done before centring on the saved
        // per-category position.
        Invoke("Centra", 0.2f);
        // Equips a weapon of the current category when the equipped one does not match it.
        CheckWeapon();
    }

	
    /// <summary>
    /// The button shows only when the cooldown has expired, a video is ready, the ad is enabled
    /// (sequence not 0) and no discount is active yet.
    /// </summary>
    private void CheckAdsCollDown()
    {
		if (TimerManager.instance.isTimerExpired("Ads_Scenario") && HZIncentivizedAd.IsAvailable() && AdsData.objectList["Ads_Scenario"].sequence != 0 && !DataManager.Instance.sponsoredEntryFee)
        {
            btnRecudeFee.SetActive(true);
            AdsCoolDown = false;
			// Resets the show count that setFrequency compares against sequence.
			PlayerPrefs.SetInt("Ads_Scenario", 0);
        }
        else
        {
            btnRecudeFee.SetActive(false);
        }
    }

    // questa funzione effettua la CenterOn sulla lista degli scenari recuperano la posisione salvata per l'arma in uso ecquipagiata
    private void Centra()
    {
        // Each category reads its saved index, which must be smaller than ScenarioList.Count, or
        // the indexer throws.
        GameObject Scenario;

        switch (GameManager.categoryMode)
        {
            case CategoryMode.iron:
                PositionIron = PlayerPrefs.GetInt("IronPos");
                Scenario = ScenarioList[PositionIron];
                scenarioGrid.GetComponent<UICenterOnChild>().CenterOn(Scenario.transform);
                
                break;

            case CategoryMode.acog:
                PositionAcog = PlayerPrefs.GetInt("AcogPos");
                Scenario = ScenarioList[PositionAcog];
                scenarioGrid.GetComponent<UICenterOnChild>().CenterOn(Scenario.transform);
                
                break;

            case CategoryMode.tele:
                PositionTele = PlayerPrefs.GetInt("TelePos");
                Scenario = ScenarioList[PositionTele];
                scenarioGrid.GetComponent<UICenterOnChild>().CenterOn(Scenario.transform);
                
                break;

            // Any other category falls back to the last unlocked scenario.
            default:
                Scenario = ScenarioList[indexLastLevel - 1];
                scenarioGrid.GetComponent<UICenterOnChild>().CenterOn(Scenario.transform);
                break;
            
        }

        

        eCEntrato = true;

    }

    /// <summary>
    /// Picks the first weapon in dictionary enumeration order that matches the category. If none
    /// matches, the equipped weapon is left as it is.
    /// </summary>
    private void CheckWeapon()
    {
        
        if (PlayerData.ecquippedWeaponData.weaponData.category != GameManager.categoryMode)
        {
			foreach (PlayerWeaponData dWeaponData in DataManager.Instance.PlayerWaponDataList.Values)
            {
                // si seleziona la prima arma della categoria corrente
                if (dWeaponData.weaponData.category == GameManager.categoryMode)
                {

                    PlayerWeaponData.selectWeapon(dWeaponData);
                    weaponBtn.GetComponent<WeaponButtonHandler>().EFFECT.ResetToBeginning();
                    weaponBtn.GetComponent<WeaponButtonHandler>().EFFECT.PlayForward();
                    
                    break;
                }
            }
            Debug.Log("asdasdas");
           
        }
    }

    /// <summary>
    /// Runs every frame after centring, to keep the card scale and alpha and the saved position in
    /// step with the centred child.
    /// </summary>
    void Update()
    {

        if (eCEntrato)
        {
            knowWhatIsCentered();
        }

        if (AdsCoolDown)
        {
            CheckAdsCollDown();
            
        }
    }

    /// <summary>
    /// posizione defaults to 0, so the onBtnProceedWeaponHandler path saves index 0 as the
    /// category's position.
    /// </summary>
    public void onScenarioPlayCick(string id, int posizione = 0)
    {

        Debug.Log("PLAY SCENARIO id: " + id);

        // A weapon with maintenance 0 is treated as broken and blocks play before any fee check.
        if (PlayerData.ecquippedWeaponData.maintenance == 0)
        {
            string sText = LocalizedString.GetText("lbl_allert_title");
            string sToShow = LocalizedString.GetText("lbl_allert_weapon_broken_text");

            AnaliticsManager.SendDesignEvent ("INTERACTIVEPOPUP:BrokenWeapon:View");
			MainMenuManager.instance.openGenericPopUp(sText, sToShow);
			
			return;
        }

        //verifico se la categoria dell'arma e correlata pe in caso negativo blocco il creider
        if (GameManager.categoryMode == PlayerData.ecquippedWeaponData.weaponData.category)
        {

            DataManager.Instance.CurrentScenarioData = DataManager.Instance.ScenarioDataList[id];
            int fee;
            if (DataManager.Instance.sponsoredEntryFee)
            {
                float sponsoredValue = AdsData.objectList["Ads_Scenario"].reward / 100f;
                // Same truncated discount as the card labels, but computed from posta and not from
                // bet.
                fee = (int)(DataManager.Instance.CurrentScenarioData.posta - (DataManager.Instance.CurrentScenarioData.posta * sponsoredValue));
            }
            else
            {
                fee = DataManager.Instance.CurrentScenarioData.posta;
            }
            // posta
            if (PlayerData.Instance.curr1 >= fee)
            {
            	switch(GameManager.categoryMode)
            	{
            		case CategoryMode.iron:
            			PlayerPrefs.SetInt("IronPos", posizione);
            			break;
            			
            		case CategoryMode.acog:
            			PlayerPrefs.SetInt("AcogPos", posizione);
            			break;
            		
            		case CategoryMode.tele:
            			PlayerPrefs.SetInt("TelePos", posizione);
            			break;
            	}
            	
                MainMenuManager.addLoading();
                MainMenuManager.instance.showOpponent();
                MainMenuManager.instance.pnl_ShowOpponent.GetComponent<ShowOpponentHandler>().createVsPage();

            }
            else
            {
                MainMenuManager.instance.popUpNoCur(CurrencyType.Curr1);
            }
        }
        else
        {
            string sText = LocalizedString.GetText("lbl_allert_title");
            string sToShow = LocalizedString.GetText("lbl_allert_weapon_text");
           
			MainMenuManager.instance.openGenericPopUp(sText, sToShow);
			
            
        }



    }
    public void BackClick()
    {
		// Leaving the panel ends the sponsored discount.
		DataManager.Instance.sponsoredEntryFee = false;
		
        MainMenuManager.instance.Back();
    }
    public void OnProfileClick()
    {
        MainMenuManager.instance.gotoPage(navPosition.profile);
    }
    public void OnShopClick()
    {	
        MainMenuManager.instance.gotoPage(navPosition.weaponShop);
    }
    public void OnCoinsStoreClick()
    {
        MainMenuManager.instance.gotoPage(navPosition.coinShop);
    }

    public void OnBuckStoreClick()

    {
        MainMenuManager.instance.gotoPage(navPosition.bucksShop);
    }

    /// <summary>
    /// Grows the centred card by 0.1 per frame up to about 1 and fades it in, while every other
    /// card is set to 0.8 with its button disabled.
    /// </summary>
    public void knowWhatIsCentered()
    {



        for (int i = 0; i < ScenarioList.Count; i++)
        {
            if (scenarioGrid.GetComponent<UICenterOnChild>().centeredObject == ScenarioList[i])
            {
                if (DataManager.Instance.playerData.level >= ScenarioList[i].GetComponent<ScenarioHandler>().ScenData.level)
                {
                    ScenarioList[i].GetComponent<UIButton>().enabled = true;
                }


                if (ScenarioList[i].transform.localScale.x < 1)
                {
                    ScenarioList[i].transform.localScale = new Vector3(ScenarioList[i].transform.localScale.x + 0.1f, ScenarioList[i].transform.localScale.y + 0.1f, ScenarioList[i].transform.localScale.z + 0.1f);
                }

                // PlayReverse on the alpha tween brings the centred card back to full opacity.
                if (ScenarioList[i].GetComponent<TweenAlpha>().value < 1.0f)
                {
                    ScenarioList[i].GetComponent<TweenAlpha>().PlayReverse();

                }

                switch (GameManager.categoryMode)
                {
                    case CategoryMode.iron:
                        // Writes PlayerPrefs only when the centred index changes, not on every
                        // frame.
                        if (PositionIron != ScenarioList[i].GetComponent<ScenarioHandler>().Posizione)
                        {
                            PositionIron = ScenarioList[i].GetComponent<ScenarioHandler>().Posizione;
                            PlayerPrefs.SetInt("IronPos", PositionIron);

                        }
                        
                        break;

                    case CategoryMode.acog:
                        if (PositionAcog != ScenarioList[i].GetComponent<ScenarioHandler>().Posizione)
                        {
                            PositionAcog = ScenarioList[i].GetComponent<ScenarioHandler>().Posizione;
                            PlayerPrefs.SetInt("AcogPos", PositionAcog);
                        }
                        
                        break;

                    case CategoryMode.tele:
                        if (PositionTele != ScenarioList[i].GetComponent<ScenarioHandler>().Posizione)
                        {
                            PositionTele = ScenarioList[i].GetComponent<ScenarioHandler>().Posizione;
                            PlayerPrefs.SetInt("TelePos", PositionTele);
                        }
                        
                        break;
                }

            }
            else
            {
                ScenarioList[i].GetComponent<UIButton>().enabled = false;
                // Restarts the fade only once per card, when it is still fully opaque.
                if (ScenarioList[i].GetComponent<TweenAlpha>().value >= 1.0f)
                {
                    ScenarioList[i].GetComponent<TweenAlpha>().ResetToBeginning();
                    ScenarioList[i].GetComponent<TweenAlpha>().PlayForward();
                }
                ScenarioList[i].transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
        }


    }

    /// <summary>
    /// Registers the display listener on every show, so its callbacks handle this click's video.
    /// </summary>
    public void onFeeReductionClisk()
    {
        if (HZIncentivizedAd.IsAvailable())
        {
            
            btnRecudeFee.SetActive(false);
			HZIncentivizedAd.ShowWithOptions(new HZIncentivizedShowOptions
			{
				Tag = "price_reduction"
			});

			// The input blocker and audio pause stay on until the listener gets a hide, failed or
			// result event.
			Debug.LogError ("ShowAds ok");
            MainMenuManager.instance.pnl_blockAds.SetActive(true);
			AudioManager.instance.pausaAudio();

			HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) {
				Debug.LogError ("adState" + adState);
				if (adState.Equals("show"))
				{
					Debug.Log ("block ads true");
					MainMenuManager.instance.pnl_blockAds.SetActive(true);
				}
				if (adState.Equals("hide") || adState.Equals("failed"))
				{
					Debug.Log ("ShowAds Closed or filed");
					MainMenuManager.instance.pnl_blockAds.SetActive(false);
					AudioManager.instance.unPausaAudio();
				}
				if (adState.Equals("incentivized_result_complete"))
				{
					MainMenuManager.instance.pnl_blockAds.SetActive(false);
					AudioManager.instance.unPausaAudio();
					CloseVideo(true);
				}
				if (adState.Equals("incentivized_result_incomplete"))
				{
					MainMenuManager.instance.pnl_blockAds.SetActive(false);
					AudioManager.instance.unPausaAudio();
					CloseVideo(false);
				}
			};
			HZIncentivizedAd.SetDisplayListener(listener);
            // Counts the show right after it is requested, whatever the result of the video.
            setFrequency("Ads_Scenario");
            

        }
    }

    /// <summary>
    /// On a completed view, discounts every card at once, then asks for the next video for the same
    /// tag.
    /// </summary>
    private void CloseVideo(bool visto)
    {

        Debug.LogError ("CLOSE VIDEO");
        if (visto)
        {
            AnaliticsManager.SendDesignEvent("SH_SINGLE:VideoEntryDiscount:Activate");
            AnimationCoin.creaAnimationCoin(startAnimation, endAnimation, PanelAnimation, true, btnRecudeFee);
            btnRecudeFee.SetActive(false);
            DataManager.Instance.sponsoredEntryFee = true;
            float sponsoredValue = AdsData.objectList["Ads_Scenario"].reward/100f;
            foreach(GameObject gaScenario in ScenarioList)
            {
                // Discounts the current entryFee, so a second completed view would discount again
                // on top of it.
                gaScenario.GetComponent<ScenarioHandler>().entryFee = (int)(gaScenario.GetComponent<ScenarioHandler>().entryFee - (gaScenario.GetComponent<ScenarioHandler>().entryFee * sponsoredValue));
                
                string sText = LocalizedString.GetText("lbl_Scenary_text03");
                string sFee = gaScenario.GetComponent<ScenarioHandler>().entryFee.ToString();
                gaScenario.GetComponent<ScenarioHandler>().lbl_EntryFee.text = sText +" "+ sFee;
                
                if (gaScenario.GetComponent<ScenarioHandler>().btnActive)
                {
                    gaScenario.GetComponent<ScenarioHandler>().spr_FeeIcon.SetActive(true);
					gaScenario.GetComponent<ScenarioHandler>().lbl_FeeIcon.text =" -"+AdsData.objectList["Ads_Scenario"].reward+"% " ;
                }
                                                                                                                                                                                              
            }

            Heyzap.HZIncentivizedAd.Fetch("price_reduction");

        }

    }
	
	public void OnCrateClick()
    {
        MainMenuManager.instance.gotoPage(navPosition.crate);
    }
    
	/// <summary>
	/// Counts ad shows for _ID. Once the count reaches sequence, the cooldown timer of frequency
	/// seconds starts, and its time is persisted for OnEnable.
	/// </summary>
	private void setFrequency(string _ID)
    {
        int sequenza = PlayerPrefs.GetInt(_ID);
        sequenza += 1;
        // se le sequnze sono maggiori attiviamo il timer relativo...
        if (sequenza >= AdsData.objectList[_ID].sequence)
        {
            TimerManager.instance.AddTimer(_ID, AdsData.objectList[_ID].frequency);
            AdsCoolDown = true;
        }
        //salviamo temporaneamente i dati...resettando quando viene visualizzato l'ads
        PlayerPrefs.SetInt(_ID, sequenza);
        Debug.Log("Sequnza "+sequenza);
        // Saves when the cooldown started, as a string that DateTime.Parse in OnEnable reads back.
        PlayerPrefs.SetString(_ID + "_frequency", System.DateTime.Now.AddSeconds(TimerManager.instance.getDuration(_ID) - AdsData.objectList[_ID].frequency).ToString());
    }
    	

}
