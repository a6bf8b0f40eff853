/*
 * Loads the player's tournament state through PlayfabManager cloud-code calls and copies it into
 * the static TournamentData fields. From that state it builds a countdown timer, a scheduled
 * Android end-of-tournament notification and, when a tournament has rolled over, the reward zone
 * the player earned. loadTournamentStats starts the chain. Its callback loadTournamentResults
 * parses the reply, may reset the player's stats for the new tournament, then calls
 * initializeTournamentManager and raises OnLoadedTournemant with the zone or null. The static
 * refreshingTournament flag and the two static events are shared with UI scripts that trigger
 * reloads and show the result.
 */
using System.Collections.Generic;
using UnityEngine;
using PlayFab.Json;
using System;

/// <summary>
/// TournamentManager 
/// Gestisce la logica del torneo.
/// </summary>
public class TournamentManager : MonoBehaviour 
{
    /// <summary>
    /// Signature of OnLoadedDaily handlers, which receive the raw cloud-code reply of
    /// checkDailyLogin without any parsing.
    /// </summary>
    public delegate void LoadDailyAction(string results);

    /// <summary>
    /// Signature of OnLoadedTournemant handlers; the argument is null whenever there is no reward
    /// result to show.
    /// </summary>
    public delegate void LoadTournemtntStatsAction(TournamentRewardZone premio);

	/// <summary>
	///  static reference to singleton instance
	/// </summary>
	public static TournamentManager Instance = null;

    public bool debugTournament;

    /// <summary>
    /// Static, so subscribers stay attached across scene loads until they remove themselves, as
    /// Tournamet_Button_Handler does after one call.
    /// </summary>
    public static event LoadTournemtntStatsAction OnLoadedTournemant;

    public static event LoadDailyAction OnLoadedDaily;

	/// <summary>
	/// Set true only at the end of initializeTournamentManager, after the timer has been added.
	/// </summary>
	public bool	isInstantiated		= false;

	/// <summary>
	/// Raised by Tournamet_Button_Handler when the countdown reaches zero and cleared in its load
	/// callback, so a reload is requested once rather than every frame.
	/// </summary>
	public static bool refreshingTournament = false;
	
	/// <summary>
	///  called automatically when script instance gets loaded
	/// </summary>
	void Start()
	{
		// Keeps this object, and so Instance, alive across scene loads.
		DontDestroyOnLoad(gameObject);
		// Assigned in Start, so scripts that read Instance before this Start has run see null.
		Instance	= this;	
	}
	
	/// <summary>
	///  called every frame
	/// </summary>
	void Update() 
	{
	}

	/// <summary>
	/// inizializza il gestore del torneo ( per il momento solo il timer )
	/// </summary>

	public void initializeTournamentManager()
	{
		// serverDate comes from the servertime field parsed by loadTournamentResults, so this
		// method needs that parse first, as happens at the end of that callback.
		DateTime serverTime = TournamentData.serverDate;
		DateTime startOfTournament;
		// startingdate is read the same on every device (month first, as the default). If it fails
		// to parse, startOfTournament stays DateTime.MinValue and every end time below is computed
		// from year 1.
		DateTime.TryParse(TournamentData.startingdate, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out startOfTournament);

		// fineEffettiva is the end of a full cycle of maxusedstats tournaments of durata seconds
		// each.
		DateTime fineEffettiva = startOfTournament.AddSeconds(TournamentData.maxusedstats * TournamentData.durata);

		// endTournament is the end of tournament currentTurnamentId, counted in durata-second
		// steps from the start date.
		DateTime endTournament = startOfTournament.AddSeconds(((TournamentData.currentTurnamentId + 1) * TournamentData.durata));
		int localNotificationEndTime = 0;
		// Past the first cycle, endTournament is moved forward by the whole cycles elapsed. For
		// example, with durata 86400, maxusedstats 7, currentTurnamentId 4 and the server 10.5
		// days after the start: the cycle ends at day 7, 10.5 / 7 = 1.5 truncates to 1,
		// endTournament moves from day 5 to day 12, and 1.5 days, 129600 seconds, remain.
		if ( serverTime > fineEffettiva)
		{
			double percentualeturnamenti = TournamentData.maxusedstats * TournamentData.durata;
			TimeSpan tempopassato = serverTime-startOfTournament;
			double percentuale = tempopassato.TotalSeconds / percentualeturnamenti;
			// The cast truncates, so only whole cycles are added.
			endTournament = endTournament.AddSeconds(((int)percentuale) * (TournamentData.maxusedstats * TournamentData.durata));
			TimeSpan fineAttualeditorneo = endTournament - serverTime;
			localNotificationEndTime =(int) fineAttualeditorneo.TotalSeconds;

			// A negative remainder, from an end already in the past, is replaced by one full
			// tournament length.
			if (localNotificationEndTime < 0)
				localNotificationEndTime = TournamentData.durata;


			// The timer runs two seconds past the computed end.
			TimerManager.instance.AddTimer("tournamentTimer", localNotificationEndTime + 2);
		}
		else
		{
			Debug.Log("OK ");
			TimeSpan difference = endTournament - serverTime;
			localNotificationEndTime =(int) difference.TotalSeconds;

			if (localNotificationEndTime < 0)
				localNotificationEndTime = TournamentData.durata;

			Debug.Log("aggiungo timer tournament " + localNotificationEndTime);
			TimerManager.instance.AddTimer("tournamentTimer", localNotificationEndTime + 2);
		}

		// A remainder of exactly 0 still gets the timer but schedules no notification.
		if (localNotificationEndTime > 0)
		{
			Debug.Log("ADD TOURNAMENT LOCAL NOTIFICATION IN DATE " + DateTime.Now.AddSeconds(localNotificationEndTime));
			// The id saved by the previous call is cancelled first, so an earlier end reminder
			// does not fire as well; GetInt returns 0 when nothing was saved, which skips the
			// cancel.
			if ( PlayerPrefs.GetInt("notification_tournamentend_id") != 0)
				SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.CancelLocalNotification(PlayerPrefs.GetInt("notification_tournamentend_id"), true);

			int notificationId = SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification(LocalizedString.GetText("title_notification_tournamentend"),
				LocalizedString.GetText("message_notification_tournamentend"), localNotificationEndTime);
			// Stored so the next call can cancel this notification.
			PlayerPrefs.SetInt("notification_tournamentend_id", notificationId);
		}
		
		isInstantiated	= true;
	}

    /// <summary>
    /// Removes itself from ISN_LocalNotificationsController's schedule-result event, so after one
    /// result it receives no more until subscribed again.
    /// </summary>
    private void OnNotificationScheduleResult(SA.Common.Models.Result res)
    {

        ISN_LocalNotificationsController.OnNotificationScheduleResult -= OnNotificationScheduleResult;
    }

    /// <summary>
    /// Carica i dati Da playFab
    /// </summary>
    public void LoadTournamentPlayerData()
    {

        // Reads the "TournamentStats" key that SaveTournamentPlayerData writes.
        PlayfabManager.Instance.LoadPlayerData("TournamentStats", ParseTournamentPlayerData);
    }
	/// <summary>
	/// Fa il Parsing dei dati di Tournament dal Player
	/// </summary>
	/// <param name="results">Results.</param>
	public void ParseTournamentPlayerData(string results)
    {


        // Both fields must be present: a missing key makes the parsing throw.
        JsonObject books = PlayFab.SimpleJson.DeserializeObject<JsonObject>(results);


        // int.Parse throws on a value that is not a whole number.
        TournamentData.StatCurrentPlayer = int.Parse(books["statCurrent"].ToString());
        TournamentData.LastPlayerDau = int.Parse(books["LastPlayerDau"].ToString());
    }
	/// <summary>
	/// Salva i dati di Tournament dal Player
	/// </summary>
    public void SaveTournamentPlayerData()
    {
        // Writes the two values that ParseTournamentPlayerData and loadTournamentResults read back
        // from the TournamentStats key.
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("statCurrent", TournamentData.StatCurrentPlayer);
        // LastPlayerDau is filled from TournamentCurrentDAU, so the next load reads the current
        // tournament's player count as the last one.
        data.Add("LastPlayerDau", TournamentData.TournamentCurrentDAU);
        string dataJsonListFormat = PlayFab.SimpleJson.SerializeObject(data);
        PlayfabManager.Instance.savePlayerData("TournamentStats", dataJsonListFormat);
    }

    public void SaveButton()
    {
        // Sends a fixed score of 10.
        saveTournamentStats(10);
    }

    public void checkbutton()
    {
        loadTournamentStats();
    }

    public void dailiButton()
    {
        checkDailyLogin();
    }

    public void leaderboardButton()
    {
        // Requests the leaderboard; UpdateLeaderbord only logs its size.
        getLeaderboard(UpdateLeaderbord,20);
    }

    public void updateDau()
    {
    }

    /// <summary>
    /// Salva i dati del punteggio del player per il corrente torneo
    /// </summary>
    /// <param name="point">Point of the player</param>
    public void saveTournamentStats(int point = 0)
    {
        // StatCurrentPlayer holds the id of the tournament the player's stats belong to, set on
        // rollover in loadTournamentResults; when it differs from TournamentId, updateTurnamentDAU
        // is requested before the score is sent.
        if(TournamentData.StatCurrentPlayer != TournamentData.TournamentId)
        {
            PlayfabManager.Instance.updateTurnamentDAU();
        }

        // The reply is only logged by saveTournamentStatsResults.
        PlayfabManager.Instance.runCloudCode("saveTournamentStats", new { playerId = PlayerData.Instance.playerId, point = point }, saveTournamentStatsResults);
    }

    public void saveTournamentStatsResults(string results)
    {
        Debug.Log(results);
    }

    /// <summary>
    /// Controlla la login giornaliera 
    /// </summary>
    public void checkDailyLogin()
    {
        PlayfabManager.Instance.runCloudCode("checkDailyLogin", new { playerId = PlayerData.Instance.playerId }, daylyLoginResults);
    }

    public void daylyLoginResults(string results)
    {
        // With no subscriber the reply is dropped.
        if (OnLoadedDaily != null)
        {
            OnLoadedDaily(results);
        }


    }
    /// <summary>
    /// Carica i dati del torneo attuale text json
    /// </summary>
    public void loadTournamentStats()
    {
        // Results arrive in loadTournamentResults, which ends by re-arming the timer and raising
        // OnLoadedTournemant.
        PlayfabManager.Instance.runCloudCode("loadTournamentStats", new { playerId = PlayerData.Instance.playerId }, loadTournamentResults);

    }

    public void loadTournamentResults(string results)
    {


        // The reply chooses one of three paths. No currentTurnamentId key means a first visit, and
        // an empty playerposition means no place in the previous leaderboard. Anything else may
        // hold a finished tournament to reward. Only that last path can set premio; the others
        // leave it null.
        JsonObject books = PlayFab.SimpleJson.DeserializeObject<JsonObject>(results);

        TournamentRewardZone premio = null;

        if (!books.ContainsKey("currentTurnamentId"))
        {

            if (books.ContainsKey("TournamentId"))
            {
                TournamentData.TournamentId = int.Parse(books["TournamentId"].ToString());
            }

            if (books.ContainsKey("TournamentCurrentDAU"))
            {
                TournamentData.TournamentCurrentDAU = int.Parse(books["TournamentCurrentDAU"].ToString());
            }

            if (books.ContainsKey("TournamentDAU"))
                TournamentData.TournamentDAU = int.Parse(books["TournamentDAU"].ToString());


            // playerDataStast holds the player's saved stats as a JSON string inside the reply, so
            // it is deserialized a second time; statCurrent must be present, while LastPlayerDau
            // falls back to TournamentDAU.
            JsonObject infoTorneo = PlayFab.SimpleJson.DeserializeObject<JsonObject>(books["playerDataStast"] as string);

            TournamentData.StatCurrentPlayer = int.Parse(infoTorneo["statCurrent"].ToString());

            if (infoTorneo.ContainsKey("LastPlayerDau"))
            {
                TournamentData.LastPlayerDau = int.Parse(infoTorneo["LastPlayerDau"].ToString());
            }
            else
            {
                TournamentData.LastPlayerDau = TournamentData.TournamentDAU;
            }

            if (books.ContainsKey("servertime"))
            {
                // servertime is read as milliseconds since the Unix epoch: multiplying by 10000
                // gives ticks, and the constant is the tick count of 1970-01-01, giving the
                // year-1-based ticks the DateTime constructor takes.
                long lServerTime = (long.Parse(books["servertime"].ToString())*10000)+ 621355968000000000; //Convert To Utc;


                TournamentData.serverDate = new DateTime(lServerTime);




            }

            if (books.ContainsKey("TournamentId"))
            {
                // A first visit is in the current tournament, whose end the countdown needs.
                TournamentData.currentTurnamentId = TournamentData.TournamentId = int.Parse(books["TournamentId"].ToString());
            }
            if (books.ContainsKey("TournamentCurrentDAU"))
            {
                TournamentData.TournamentCurrentDAU = int.Parse(books["TournamentCurrentDAU"].ToString());
            }
            if (books.ContainsKey("TournamentDAU"))
            {
                TournamentData.TournamentDAU = int.Parse(books["TournamentDAU"].ToString());
            }
            // Analytics start event, sent on each first-visit reply.
            AnaliticsManager.SendDesignEvent("SH_TOURNAMENT:Start");
            Debug.Log("PRIMA VOLTA");
        }
        else //se non ha una  playerposition significa che non ha partecipato a un torneo precedente oppure che è la sua prima volta
        {
            // An empty string here means no leaderboard place; otherwise the same key is read as a
            // JsonArray further down.
            if (books["playerposition"].ToString() == string.Empty)
            {
                if (books.ContainsKey("TournamentId"))
                {
                    TournamentData.TournamentId = int.Parse(books["TournamentId"].ToString());
                }

                if (books.ContainsKey("TournamentCurrentDAU"))
                {
                    TournamentData.TournamentCurrentDAU = int.Parse(books["TournamentCurrentDAU"].ToString());
                }

                if (books.ContainsKey("TournamentDAU"))
                    TournamentData.TournamentDAU = int.Parse(books["TournamentDAU"].ToString());

                JsonObject infoTorneo = PlayFab.SimpleJson.DeserializeObject<JsonObject>(books["playerDataStast"] as string);

                TournamentData.StatCurrentPlayer = int.Parse(infoTorneo["statCurrent"].ToString());

                if (infoTorneo.ContainsKey("LastPlayerDau"))
                {
                    TournamentData.LastPlayerDau = int.Parse(infoTorneo["LastPlayerDau"].ToString());
                }
                else
                {
                    TournamentData.LastPlayerDau = TournamentData.TournamentDAU;
                }

                if (books.ContainsKey("currentTurnamentId"))
                {
                    TournamentData.currentTurnamentId = int.Parse(books["currentTurnamentId"].ToString());
                }

                if (books.ContainsKey("servertime"))
                {
                    long lServerTime = (long.Parse(books["servertime"].ToString()) * 10000) + 621355968000000000; //Convert To Utc;

                   TournamentData.serverDate = new DateTime(lServerTime);
                }

                Debug.Log("NON HO CLASSIFICA");
            }
            else
            {

							if (books.ContainsKey("TournamentId"))
             		   {
								TournamentData.TournamentId = int.Parse(books["TournamentId"].ToString());
							}

							if (books.ContainsKey("TournamentCurrentDAU"))
							{
								TournamentData.TournamentCurrentDAU = int.Parse(books["TournamentCurrentDAU"].ToString());
							}

							if (books.ContainsKey("TournamentDAU"))
							    TournamentData.TournamentDAU = int.Parse(books["TournamentDAU"].ToString());
							



                JsonObject infoTorneo = PlayFab.SimpleJson.DeserializeObject<JsonObject>(books["playerDataStast"] as string);

                TournamentData.StatCurrentPlayer = int.Parse(infoTorneo["statCurrent"].ToString());

							if (infoTorneo.ContainsKey("LastPlayerDau"))
							{
								TournamentData.LastPlayerDau = int.Parse(infoTorneo["LastPlayerDau"].ToString());
							}
							else
							{
								TournamentData.LastPlayerDau = TournamentData.TournamentDAU;
							}

							if (books.ContainsKey("currentTurnamentId"))
							{
								TournamentData.currentTurnamentId = int.Parse(books["currentTurnamentId"].ToString());
							}

                if (books.ContainsKey("servertime"))
                {
                    long lServerTime = (long.Parse(books["servertime"].ToString()) * 10000) + 621355968000000000; //Convert To Utc;

                    TournamentData.serverDate = new DateTime(lServerTime);
                }

                // The ids differ when the tournament the player's stats were saved for has ended,
                // so the previous result is evaluated once; after the steps below they are equal
                // and later loads skip this block.
                if (TournamentData.currentTurnamentId != TournamentData.StatCurrentPlayer)
                {



                    // Only the first entry of playerposition is used; Position is 0-based, as the
                    // pop-up displays position + 1.
                    if ((books["playerposition"] as JsonArray).Count > 0)                                                                          //Carico la prima posizione del torneo
                    {
                        JsonObject primoNeiPremi = PlayFab.SimpleJson.DeserializeObject<JsonObject>((books["playerposition"] as JsonArray)[0].ToString());
                        int PlayerPosizione = int.Parse(primoNeiPremi["Position"].ToString());
                        int PlayerPunteggio = int.Parse(primoNeiPremi["StatValue"].ToString());
                        float CheckHalfPlayers = 0;

                        Debug.Log("controla leaderbord e premio TournamentData.TournamentDAU "+TournamentData.TournamentDAU+"  TournamentData.LastPlayerDau "+ TournamentData.LastPlayerDau+"  TournamentData.playerPosition "+PlayerPosizione);
                        foreach (var zona in TournamentRewardZone.objectList)
                        {
                            // Each zone covers players percent of the previous tournament's player
                            // count, rounded up. For example, 10% of 95 players with a multiplier
                            // of 1 gives 10 ranks, so the first zone covers the 0-based positions 0 to 9.
                            CheckHalfPlayers += Mathf.CeilToInt(zona.players * (TournamentData.LastPlayerDau * TournamentData.daumultiplier) / 100f);

                            // Zones accumulate: a second zone of 20% of the same 95 players adds
                            // 19, covering positions 10 to 28. The first zone whose running total
                            // exceeds the position wins; if none does, premio ends the loop null.
                            if (PlayerPosizione < CheckHalfPlayers)
                            {
                                Debug.Log("trovato  premio "+ zona.players);
                                premio = zona;
                                break;
                            }
                            else
                            {
                                premio = null;
                                Debug.Log("posizione "+PlayerPosizione+ " non e nei % " + zona.players+" di TournamentData.TournamentDAU "+TournamentData.TournamentDAU+"  TournamentData.LastPlayerDau "+TournamentData.LastPlayerDau);

                            }
                        }

                        // A matched zone with a StatValue of 0 gets score 0, which the pop-up
                        // shows as having no score.
                        if (premio != null)
                        {
                            Debug.Log("il premio e  "+premio.awardedbucks+" "+premio.awardedcoin);
                            premio.position = PlayerPosizione;
                            premio.score = PlayerPunteggio;
                        }
                        else
                        {
                            // With no matching zone the last zone in objectList is returned
                            // anyway, with score -1 for a player who scored and 0 for one who did
                            // not; the pop-up maps these to its no-reward and no-score texts.
                            if (PlayerPunteggio > 0)
                            {
                                // Zones are objects held in objectList, so position and score are
                                // written onto that list entry itself.
                                premio = TournamentRewardZone.objectList[TournamentRewardZone.objectList.Count - 1];
                                premio.position = PlayerPosizione;
                                premio.score = -1;
                                Debug.Log("NON HO UNO SCORE che mi dia premio");
                            }
                            else
                            {
                                premio = TournamentRewardZone.objectList[TournamentRewardZone.objectList.Count - 1];
                                premio.position = 0;
                                premio.score = 0;
                                Debug.Log("NON HO UN RISULTATO IN CLASSIFICA Ma ce gente");
                            }
                        }
                    }
                    else                                                                                                                         // non è nei primi, perche non partecipato al torneo precedente la Data
                    {
                        premio = TournamentRewardZone.objectList[TournamentRewardZone.objectList.Count - 1];    // non ho vinto premi, perche non ho partecipato al torneo precedente che dava punti
                        premio.position = 0;
                        premio.score = 0;
                        Debug.Log("NON HO UN RISULTATO IN CLASSIFICA");
                    }
                    // Order matters: TournamentId takes the new id first, StatCurrentPlayer copies
                    // it and the save persists it, so the next load finds the ids equal. resetDAU
                    // is sent without a result callback.
                    TournamentData.TournamentId = TournamentData.currentTurnamentId;                                                                                                              //setto il tornement Id dalle info nel cloud
                    PlayfabManager.Instance.runCloudCode("resetDAU", new { tournamentId = TournamentData.currentTurnamentId }, null);                                                                                     // resetto la lista dei player per il nuovo torneo
                    TournamentData.StatCurrentPlayer = TournamentData.TournamentId;                                                                                                                 // assegno all'utente il valore dello Stat relativo al nuovo torneo
                    SaveTournamentPlayerData();                                                                                                                     // Salvo le nuove Stats del player relative al torneo

                }
            }
        }

        // Runs on every path, using the servertime and currentTurnamentId just parsed, to schedule
        // the new countdown and notification.
        initializeTournamentManager();





        // With no subscriber the result, reward included, is dropped.
        if (OnLoadedTournemant != null)
        {

            OnLoadedTournemant(premio);
        }


    }
    /// <summary>
    /// chiama PlayfabManager per ottenere la leaderboard relativa al torneo corrente ( statName )
    /// </summary>
    /// <param name="callBack">Call back.</param>
    public void getLeaderboard(System.Action<LeaderboardData> callBack = null, int resoultCount = 20)
    {
		// The statistic name is TurnemtStatName followed by TournamentId padded to three digits,
		// so id 7 gives the suffix 007.
		string statName = TournamentData.TurnemtStatName + TournamentData.TournamentId.ToString("D3");
        Debug.Log("CARICO LEADERBOARD" + statName);


        // Asks for 10 entries starting at offset 0.
        PlayfabManager.Instance.getTournamentLeaderboard(callBack, statName,10, 0);


    }

    public void getLeaderboardfirst(System.Action<LeaderboardData> callBack = null, int resoultCount = 20)
    {
		string statName = TournamentData.TurnemtStatName + TournamentData.TournamentId.ToString("D3");

		

		Debug.Log("CARICO LEADERBOARD Prime Pos" + statName);


        // Same statistic name, fetched through getGlobalLeaderboard instead of
        // getTournamentLeaderboard.
        PlayfabManager.Instance.getGlobalLeaderboard(callBack, statName,10, 0);


    }


    public void UpdateLeaderbord(LeaderboardData leaderboard)
    {
        Debug.Log("Dimensione Leaderbord "+ leaderboard.leaderboardList.Count);
    }
}
