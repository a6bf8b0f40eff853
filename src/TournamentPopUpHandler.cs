/*
 * Fills the tournament result pop-up from a TournamentRewardZone and pays out its reward. setText
 * picks one of three layouts from the zone's score and award amounts: no score, a ranking without
 * reward, or a ranking with bucks and coins. It keeps the zone in currentPremio only in the reward
 * layout. ProceedBtn, pressed from the pop-up, credits the kept amounts to PlayerData and then
 * hides the panel.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

/// <summary>
/// Tournament pop up handler.
/// Gestisce la logica del pop up che mostra i risultati del torneo precedente a quello attuale
/// </summary>
public class TournamentPopUpHandler : MonoBehaviour
{

	/// <summary>
	/// The five text labels are switched per layout: 04 alone for no score, 01 and 05 for no
	/// reward, 01 to 03 for a reward.
	/// </summary>
	public  UILabel lbl_text_01;
	public  UILabel lbl_text_02;
	public	UILabel lbl_text_03;
	public  UILabel lbl_text_04;
	public  UILabel lbl_text_05;

	public UILabel lblButton;
    public UILabel bucksReward;
    public UILabel coinsReward;


    /// <summary>
    /// Set by setText only when there is something to grant; ProceedBtn reads it.
    /// </summary>
    protected  TournamentRewardZone currentPremio;



    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public  void setText(TournamentRewardZone premio)
    {
        
        // Score 0 is what loadTournamentResults sets for a player with no score or no leaderboard
        // entry, and for a matched zone whose StatValue was 0.
        if (premio.score == 0)// non ho premi puchè non ho svolto nessun test nell ultimo torneo negativo
        {

			AudioManager.playEffect("Jingle_neg");

            Debug.Log("non ho score nella leaderboard lo score e 0  ");

			string testo__01 = LocalizedString.GetText("lbl_pop_tr_noscore");
			// Every ". " becomes a full stop followed by a blank line, putting each sentence in
			// its own paragraph.
			testo__01 = testo__01.Replace(". ",".\n\n");
            lbl_text_04.text = testo__01;


			lblButton.text = LocalizedString.GetText("lbl_rate1_btn1");

            bucksReward.gameObject.SetActive(false);
            coinsReward.gameObject.SetActive(false);
            lbl_text_01.gameObject.SetActive(false);
            lbl_text_02.gameObject.SetActive(false);
            lbl_text_03.gameObject.SetActive(false);
            lbl_text_04.gameObject.SetActive(true);
            lbl_text_05.gameObject.SetActive(false);

            // Cleared so ProceedBtn grants nothing.
            currentPremio = null;
        }
        else if (premio.score==-1||(premio.awardedbucks == "0" && premio.awardedcoin == "0")) // ho fatto test ma non ho premio 
        {
			

			AudioManager.playEffect("Jingle_neg");

            Debug.LogError("non ho vinto nessun premio ");

            // Reached for score -1, a player who scored outside every zone, or for a zone whose
            // two amounts are both the string "0".
            string testo_01_ = LocalizedString.GetText("lbl_pop_tr_text01");
            // Position is 0-based, so 1 is added for display; position 0 is shown as 1.
            lbl_text_01.text = testo_01_+ " "+(premio.position+1);
            lbl_text_01.alignment = NGUIText.Alignment.Center;

			string testo__03 = LocalizedString.GetText("lbl_pop_tr_textNoReward");
			testo__03 = testo__03.Replace(". ",".\n\n");
			lbl_text_05.text = testo__03;

			lblButton.text = LocalizedString.GetText("lbl_rate1_btn1");
            bucksReward.gameObject.SetActive(false);
            coinsReward.gameObject.SetActive(false);
            
            lbl_text_01.gameObject.SetActive(true);
            lbl_text_02.gameObject.SetActive(false);
            lbl_text_03.gameObject.SetActive(false);
            lbl_text_04.gameObject.SetActive(false);
            lbl_text_05.gameObject.SetActive(true);
            currentPremio = null;
        }
        else // trovo un premio 
        {
			

			AudioManager.playEffect("Jingle_pos");

            // Reached whenever at least one amount is not "0"; int.Parse below throws if an amount
            // is not a whole number.
            lblButton.text = LocalizedString.GetText("btn_Riscatta");
            currentPremio = premio;

            string testo__01 = LocalizedString.GetText("lbl_pop_tr_text01");
            lbl_text_01.text = testo__01 + " " + (premio.position+1);
            lbl_text_01.alignment = NGUIText.Alignment.Left;

			string testo__02 = LocalizedString.GetText("lbl_pop_tr_text02");
			lbl_text_02.text = testo__02;

            // For example, awardedbucks "5" with awardedcoin "0" shows only the bucks label,
            // reading +5.
            bucksReward.gameObject.SetActive(int.Parse(premio.awardedbucks) != 0);
            coinsReward.gameObject.SetActive(int.Parse(premio.awardedcoin) != 0);
            lbl_text_02.gameObject.SetActive(true);

            // A label for an amount of 0 is hidden, as nothing is granted for it.
            if (int.Parse(premio.awardedbucks) != 0)
            {
                bucksReward.text = "+"+premio.awardedbucks;
            }


            if (int.Parse(premio.awardedcoin) != 0)
            {
                coinsReward.text = "+"+premio.awardedcoin;
            }

            lbl_text_03.text = LocalizedString.GetText("lbl_pop_tr_text03");
            lbl_text_01.gameObject.SetActive(true);

            lbl_text_02.gameObject.SetActive(true);
            lbl_text_03.gameObject.SetActive(true);
            lbl_text_04.gameObject.SetActive(false);
            lbl_text_05.gameObject.SetActive(false);


        }
    }
    /// <summary>
    /// Procede ad aggiungere i premi al player se sono disponibili
    /// </summary>
    public  void ProceedBtn()
    {

        // Both checks matter: the no-score and no-reward layouts leave currentPremio null, and a
        // score of 0 is excluded as well.
        if (currentPremio!=null&&currentPremio.score != 0) {


            if (int.Parse( currentPremio.awardedbucks) != 0) {

                // The particle animation plays only when a btn_Bucks object exists in the scene;
                // the currency is added either way.
                if (GameObject.Find("btn_Bucks") != null)
                {
                    AnimationCoin.createPartclebuks(GameObject.Find("btn_Bucks"), GameObject.Find("btn_Bucks").transform.position);
                }
                // Bucks go to CurrencyType.Curr2 and coins, below, to CurrencyType.Curr1, each
                // logged as a Tournament source event with the zone id.
                PlayerData.addMoney(int.Parse(currentPremio.awardedbucks), CurrencyType.Curr2, "none", string.Empty);

                AnaliticsManager.SendResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "bucks", float.Parse( currentPremio.awardedbucks), "Tournament", currentPremio.id);

                
            }




            if (int.Parse(currentPremio.awardedcoin) != 0)
            {
                

                if (GameObject.Find("btn_Coins") != null)
                {
                    AnimationCoin.createPartcleCoin(GameObject.Find("btn_Coins"), GameObject.Find("btn_Coins").transform.position);
                }
                PlayerData.addMoney(int.Parse(currentPremio.awardedcoin), CurrencyType.Curr1, "none", string.Empty);

                AnaliticsManager.SendResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "coins", float.Parse(currentPremio.awardedcoin), "Tournament", currentPremio.id);


            }
                
            
               


        }
        // The click sound and hiding the panel happen on every press, with or without a reward.
        AudioManager.playEffect("Click_generic");
        this.gameObject.SetActive(false);
    }




}
