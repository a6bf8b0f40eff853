/*
 * Drives the main-menu tournament button from the tournamentTimer countdown and starts the reload
 * when it runs out. Update disables the button and shows the loader until the timer exists, then
 * rewrites the remaining time every frame. At zero it raises
 * TournamentManager.refreshingTournament, subscribes onLoadTournament and calls
 * loadTournamentStats. onLoadTournament clears the flags, unsubscribes and opens the result pop-up
 * when a zone is returned.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using PlayFab;

/// <summary>
/// Tournamet button handler.
/// Gestisce la logica del bottone di checkTournamentstats in MainMenuScreen
/// </summary>
public class Tournamet_Button_Handler : MonoBehaviour
{
    public UILabel lblTimer;

    public GameObject loader;

	// Use this for initialization
	void Start ()
    {

	}

    // Update is called once per frame
    void Update()
    {
        // tournamentTimer is added by TournamentManager.initializeTournamentManager; until then
        // the button stays disabled behind the loader.
        if (TimerManager.existTimer("tournamentTimer"))
        {

            GetComponent<UIButton>().isEnabled =  true;
            loader.SetActive(false);

			string testoTime__01 = LocalizedString.GetText("lbl_tr_d");
			string testoTime__02 = LocalizedString.GetText("lbl_tr_h");
			string testoTime__03 = LocalizedString.GetText("lbl_tr_m");
			string testoTime__04 = LocalizedString.GetText("lbl_tr_s");

			int	days =	TimerManager.instance.getTime("tournamentTimer").Day - 1;


			string hourTournament = "" + TimerManager.instance.getTime("tournamentTimer").Hour;
			string minuteTournament = "" + TimerManager.instance.getTime("tournamentTimer").Minute;
			string secondTournament = "" + TimerManager.instance.getTime("tournamentTimer").Second;


			// The widest unit comes from the remaining seconds: over 86400 shows days, over 3600
			// hours, over 60 minutes, otherwise seconds only; a duration of 90061 shows all four.
			// Numbers are not zero-padded.
			if(TimerManager.instance.getDuration("tournamentTimer")>86400)
				lblTimer.text = days+testoTime__01+" "+hourTournament + testoTime__02+" "+minuteTournament + testoTime__03+" "+secondTournament + testoTime__04;
			else if(TimerManager.instance.getDuration("tournamentTimer")>3600)
				lblTimer.text = hourTournament + testoTime__02+" "+minuteTournament + testoTime__03+" "+secondTournament + testoTime__04;
			else if (TimerManager.instance.getDuration("tournamentTimer") >60)
				lblTimer.text = minuteTournament + testoTime__03+" "+secondTournament + testoTime__04;
			else if (TimerManager.instance.getDuration("tournamentTimer") > 0)
				lblTimer.text = secondTournament + testoTime__04;
			else if (TimerManager.instance.getDuration("tournamentTimer") <= 0 && !TournamentManager.refreshingTournament)
			{

				// The flag keeps this branch from requesting a reload every frame while the
				// duration stays at zero; onLoadTournament clears it.
				TournamentManager.refreshingTournament = true;

				lblTimer.text = LocalizedString.GetText("lbl_tournament_ended");

                // LoadingTournament skips the request when a load is already running; the handler
                // subscribes before calling, so it is registered when the reply arrives.
                if (!TournamentData.LoadingTournament)
                {
                    TournamentData.LoadingTournament = true;
                    TournamentManager.OnLoadedTournemant += onLoadTournament;
                    TournamentManager.Instance.loadTournamentStats();
                }
            }

        }
        else
        {
            GetComponent<UIButton>().isEnabled =  false;
            loader.SetActive(true);
            lblTimer.text = string.Empty;
        }

    }

    public void onLoadTournament(TournamentRewardZone premio)
    {
		TournamentManager.refreshingTournament = false;
		// Unsubscribes so the next countdown end can subscribe again without a duplicate handler.
		TournamentManager.OnLoadedTournemant -= onLoadTournament;
        TournamentData.LoadingTournament = false;
        // After a rollover loadTournamentResults always returns a zone, possibly the last one with
        // score 0 or -1, so the pop-up also opens to show its no-score or no-reward text.
        if (premio!=null)
        {
            Debug.Log("PREMIO ");
            MainMenuManager.instance.pnl_PopUp_Tournament.SetActive(true);
            MainMenuManager.instance.pnl_PopUp_Tournament.GetComponent<TournamentPopUpHandler>().setText(premio);
            AnaliticsManager.SendDesignEvent("SH_TOURNAMENT:Redeem:"+ premio.id);
        }
        else
        {
            Debug.Log("NO PREMIO ");
        }
    }

    

}
