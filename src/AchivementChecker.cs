/*
 * Keeps the player's achievement counters, turns reported game events into counter changes, and
 * unlocks any achievement whose target quantity the matching counter has reached. One object is
 * kept across scenes; in Start it waits for the data manager and then loads the
 * recent-achievements list from PlayerPrefs. Callers report progress through SetValue, which
 * changes one counter, saves all counters to PlayFab as one JSON record unless an end-of-match
 * screen is present, and then runs checkAchivementState. Newly unlocked achievements are queued in
 * listaAchivementSbloccati, and Update hands the head of that queue to the unlock animation,
 * analytics and Google Play. LoadAchivementStats restores the counters from the same JSON record.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Text;

public class AchivementChecker : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
        // Kept across scene loads so the counters and the unlock queue survive; the static
        // instance points at whichever object ran Start last.
        DontDestroyOnLoad(this.gameObject);
        instance = this;
        // The recent-achievements list is filled by a coroutine, so lastForAchivemnts stays empty
        // until the data manager reports its database loaded.
        StartCoroutine(SetInitialAchivemnets());
	}
	
	#region UPDATE
    void Update ()
    {
        // Shows at most one unlock at a time: the head of the queue plays only while no animation
        // is flagged, and the flag is set right after so the same entry is not started again next
        // frame. Nothing in this class clears AnimationOnGoing or removes queue entries, so a
        // further animation starts only after other code clears the flag, and the same entry
        // replays unless it is also removed.
        if (!AnimationOnGoing)
        {
            if (listaAchivementSbloccati.Count > 0)
            {
                PlayAnimazioneAchivement(listaAchivementSbloccati[0]);
                AnimationOnGoing = true;
            }
        }
    }
    #endregion

    #region SET VALUE
    //in base al tipo di achievement viene settato il suo valore
    public void SetValue(AchievementTipe _Quale, int _Quanto, String _ID ="")
    {
        // Win, weapon-unlock and repair counters add _Quanto. _ID is either a dictionary key or,
        // for streaks, the loss marker. A dictionary case called without an ID stores its count
        // under the default key.
        switch (_Quale)
        {
            case AchievementTipe.Vinto_X_Sfide:
                Vinto_X_Sfide += _Quanto; 
                break;

            case AchievementTipe.Vinto_X_Sfide_acog:
                Vinto_X_Sfide_acog += _Quanto;
                break;

            case AchievementTipe.Vinto_X_Sfide_tele:
                Vinto_X_Sfide_tele += _Quanto;
                break;

            case AchievementTipe.Vinto_X_Sfide_iron:
                Vinto_X_Sfide_iron += _Quanto;
                break;
           
            case AchievementTipe.Vinto_X_Sfide_Consecutive:
                // A loss, signalled by _ID "Perso", resets the streak to zero whatever _Quanto is.
                // Any other _ID extends it, e.g. a streak of 2 with _Quanto 1 becomes 3.
                if (_ID == "Perso")
                    Vinto_X_Sfide_Consecutive = 0;
                else
                    Vinto_X_Sfide_Consecutive += _Quanto; 
                break;

            case AchievementTipe.Vinto_X_Sfide_Consecutive_acog:
                if (_ID == "Perso")
                    Vinto_X_Sfide_Consecutive_acog = 0;
                else
                    Vinto_X_Sfide_Consecutive_acog += _Quanto;
                break;

            case AchievementTipe.Vinto_X_Sfide_Consecutive_tele:
                if (_ID == "Perso")
                    Vinto_X_Sfide_Consecutive_tele = 0;
                else
                    Vinto_X_Sfide_Consecutive_tele += _Quanto;
                break;
            
            case AchievementTipe.Vinto_X_Sfide_Consecutive_iron:
                if (_ID == "Perso")
                    Vinto_X_Sfide_Consecutive_iron = 0;
                else
                    Vinto_X_Sfide_Consecutive_iron += _Quanto;
                break;
            
            case AchievementTipe.Vinto_X_Sfide_con_Z_Scarto:
                // The first win under a new key creates the entry with _Quanto, because adding to
                // a missing key would throw KeyNotFoundException.
                if(Vinto_X_Sfide_con_Z_Scarto.ContainsKey(_ID))
                  Vinto_X_Sfide_con_Z_Scarto[_ID] += _Quanto;
                else
                  Vinto_X_Sfide_con_Z_Scarto.Add(_ID,_Quanto);
                
                break;

            case AchievementTipe.Vinto_X_Sfide_con_Z_Scarto_acog:
                if (Vinto_X_Sfide_con_Z_Scarto_acog.ContainsKey(_ID))
                    Vinto_X_Sfide_con_Z_Scarto_acog[_ID] += _Quanto;
                else
                    Vinto_X_Sfide_con_Z_Scarto_acog.Add(_ID, _Quanto);
                
                break;

            case AchievementTipe.Vinto_X_Sfide_con_Z_Scarto_tele:
                if (Vinto_X_Sfide_con_Z_Scarto_tele.ContainsKey(_ID))
                    Vinto_X_Sfide_con_Z_Scarto_tele[_ID] += _Quanto;
                else
                    Vinto_X_Sfide_con_Z_Scarto_tele.Add(_ID, _Quanto);
                
                break;

            case AchievementTipe.Vinto_X_Sfide_con_Z_Scarto_iron:
                if (Vinto_X_Sfide_con_Z_Scarto_iron.ContainsKey(_ID))
                    Vinto_X_Sfide_con_Z_Scarto_iron[_ID] += _Quanto;
                else
                    Vinto_X_Sfide_con_Z_Scarto_iron.Add(_ID, _Quanto);
                
                break;

            case AchievementTipe.Vinto_X_Sfide_Scenario_Y:
                if (Vinto_X_Sfide_Scenario_Y.ContainsKey(_ID))
                    Vinto_X_Sfide_Scenario_Y[_ID] += _Quanto;
                else
                    Vinto_X_Sfide_Scenario_Y.Add(_ID, _Quanto);
                break;

            case AchievementTipe.Vinto_X_Sfide_Scenario_Y_acog:
                if (Vinto_X_Sfide_Scenario_Y_acog.ContainsKey(_ID))
                    Vinto_X_Sfide_Scenario_Y_acog[_ID] += _Quanto;
                else
                    Vinto_X_Sfide_Scenario_Y_acog.Add(_ID, _Quanto);
                break;

            case AchievementTipe.Vinto_X_Sfide_Scenario_Y_tele:
                if (Vinto_X_Sfide_Scenario_Y_tele.ContainsKey(_ID))
                    Vinto_X_Sfide_Scenario_Y_tele[_ID] += _Quanto;
                else
                    Vinto_X_Sfide_Scenario_Y_tele.Add(_ID, _Quanto);
                break;
            
            case AchievementTipe.Vinto_X_Sfide_Scenario_Y_iron:
                if (Vinto_X_Sfide_Scenario_Y_iron.ContainsKey(_ID))
                    Vinto_X_Sfide_Scenario_Y_iron[_ID] += _Quanto;
                else
                    Vinto_X_Sfide_Scenario_Y_iron.Add(_ID, _Quanto);
                break;
            
            case AchievementTipe.Centri_X_acog:
                // Perfect-centre counts, the level and the tutorial flag are overwritten, not
                // added to, so callers pass the running total. A lower value can lower the stored
                // count. A category's count adds what the total gained since Centri_X was last
                // set, so it is set before Centri_X.
                Centri_X_acog += _Quanto - Centri_X;
                break;

            case AchievementTipe.Centri_X_tele:
                // With Centri_X at 5 and a new total of 8 passed here, Centri_X_tele rises by 3.
                // The later Centri_X call then stores 8, so the next category call adds only what
                // exceeds 8.
                Centri_X_tele += _Quanto - Centri_X;
                break;
            
            case AchievementTipe.Centri_X_iron:
                 Centri_X_iron += _Quanto - Centri_X;
                break;
            
            case AchievementTipe.Sblocca_X_Armi_acog:
                 Sblocca_X_Armi_acog += _Quanto;
                break;
            
            case AchievementTipe.Sblocca_X_Armi_tele:
                Sblocca_X_Armi_tele += _Quanto;
                break;
            
            case AchievementTipe.Sblocca_X_Armi_iron:
                 Sblocca_X_Armi_iron += _Quanto;
                break;

            case AchievementTipe.Esegui_X_Manutenzioni_acog:
                Esegui_X_Manutenzioni_acog += _Quanto;
                break;

            case AchievementTipe.Esegui_X_Manutenzioni_tele:
                Esegui_X_Manutenzioni_tele += _Quanto;
                break;

            case AchievementTipe.Esegui_X_Manutenzioni_iron:
                Esegui_X_Manutenzioni_iron += _Quanto;
                break;

            case AchievementTipe.Centri_X:
                Centri_X = _Quanto;
                break;

            case AchievementTipe.Sblocca_X_Armi:
                Sblocca_X_Armi += _Quanto;
                break;

            case AchievementTipe.Esegui_X_Manutenzioni:
                Esegui_X_Manutenzioni += _Quanto;
                break;

            case AchievementTipe.Raggiungi_Il_Livello_X:
                // Stores the level reached rather than adding to it, so a LevelUp achievement
                // unlocks once the reported level is at least its quantity.
                Raggiungi_Il_Livello_X = _Quanto;
                break;

                case AchievementTipe.CompletaTurorial:
                // SetValue only ever sets the flag to true; _Quanto is ignored for this case.
                CompletaTurorial = true;
                break;
        }

        //se nella scena non c'è l'oggetto EndScreenManager (schermata di fine partita),
			//salviamo i dati degli achievment ad ogni modifica
        if (GameObject.Find("EndScreenManager") == null)
            SaveAchivementStats();
        // Runs after every change whether or not it was saved, so unlocks happen as soon as a
        // counter reaches a target, even while the end-of-match screen is present.
        checkAchivementState();
    }

	//questo metodo stabilisce se ci sono dei nuovi achivement completati
    public void checkAchivementState()
    {
        //foreach ogni achivement viene controllato se si è sbloccato e se  risulta non sbloccato il suo valore viene comparato con il valore salvato
        //usando i metodi SetValue.
        foreach (AchievementData AD in AchievementData.objectList.Values)
        {
            // Only locked achievements are tested, so an achievement already completed is never
            // queued again by this loop.
            if (AD.state == AchievementState.LOCKED)
            {
                // The key joins category and weapon category with an underscore, e.g. category
                // WinChallenge with weapon category tele gives "WinChallenge_tele". An empty or
                // null weapon category gives keys like "LevelUp_", and any key not listed here is
                // ignored.
                switch (AD.category + "_" + AD.weaponcat)
                {
                    case "WinChallenge_all":
                        // A counter equal to the target is enough: with quantity 10 the
                        // achievement unlocks when Vinto_X_Sfide reaches 10.
                        if (AD.quantity <= Vinto_X_Sfide)
                        {
                            AD.complete();
                            // Each unlocked achievement is completed and queued for the animation
                            // in the same step.
                            listaAchivementSbloccati.Add(AD); ;
                        }
                        break;

                    case "WinChallenge_acog":
                        if (AD.quantity <= Vinto_X_Sfide_acog)
                        {
                            AD.complete();
                            listaAchivementSbloccati.Add(AD);
                        }
                        break;

                    case "WinChallenge_tele":
                        if (AD.quantity <= Vinto_X_Sfide_tele)
                        {
                            AD.complete();
                            listaAchivementSbloccati.Add(AD);
                        }
                        break;

                    case "WinChallenge_iron":
                        if (AD.quantity <= Vinto_X_Sfide_iron)
                        {
                            AD.complete();
                            listaAchivementSbloccati.Add(AD);
                        }
                        break;

                    case "WinInARow_all":
                        if (AD.quantity <= Vinto_X_Sfide_Consecutive)
                        {
                            AD.complete();
                            listaAchivementSbloccati.Add(AD);
                        }
                        break;

                    case "WinInARow_iron":
                        if (AD.quantity <= Vinto_X_Sfide_Consecutive_iron)
                        {
                            AD.complete();
                            listaAchivementSbloccati.Add(AD);
                        }
                        break;

                    case "WinInARow_tele":
                        if (AD.quantity <= Vinto_X_Sfide_Consecutive_tele)
                        {
                            AD.complete();
                            listaAchivementSbloccati.Add(AD);
                        }
                        break;

                    case "WinInARow_acog":
                        if (AD.quantity <= Vinto_X_Sfide_Consecutive_acog)
                        {
                            AD.complete();
                            listaAchivementSbloccati.Add(AD);
                        }
                        break;

                    case "WinOnPlayfield_all":
                        // Per-playfield targets compare against the count stored under the
                        // achievement's params1 key.
                        if (Vinto_X_Sfide_Scenario_Y.ContainsKey(AD.params1))
                        {
                            if (AD.quantity <= Vinto_X_Sfide_Scenario_Y[AD.params1])
                            {
                                AD.complete();
                                listaAchivementSbloccati.Add(AD);
                            }
                        }
                        else
                        {
                            // An unknown key is seeded with 0 and not compared on this pass, so
                            // even a zero-quantity achievement waits for the next check; the
                            // seeded key is written with the next save. Example: quantity 3 with a
                            // stored 2 stays locked until one more win is added under that key.
                            Vinto_X_Sfide_Scenario_Y.Add(AD.params1, 0);
                        }
                        break;


                    case "WinOnPlayfield_iron":
                        if (Vinto_X_Sfide_Scenario_Y_iron.ContainsKey(AD.params1))
                        {
                            if (AD.quantity <= Vinto_X_Sfide_Scenario_Y_iron[AD.params1])
                            {
                                AD.complete();
                                listaAchivementSbloccati.Add(AD);
                            }

                        }
                        else
                        {
                            Vinto_X_Sfide_Scenario_Y_iron.Add(AD.params1, 0);
                        }
                        break;

                    case "WinOnPlayfield_tele":
                        if (Vinto_X_Sfide_Scenario_Y_tele.ContainsKey(AD.params1))
                        {
                            if (AD.quantity <= Vinto_X_Sfide_Scenario_Y_tele[AD.params1])
                            {
                                AD.complete();
                                listaAchivementSbloccati.Add(AD);
                            }

                        }
                        else
                        {
                            Vinto_X_Sfide_Scenario_Y_tele.Add(AD.params1, 0);
                        }
                        break;

                    case "WinOnPlayfield_acog":
                        if (Vinto_X_Sfide_Scenario_Y_acog.ContainsKey(AD.params1))
                        {
                            if (AD.quantity <= Vinto_X_Sfide_Scenario_Y_acog[AD.params1])
                            {
                                AD.complete();
                                listaAchivementSbloccati.Add(AD);
                            }

                        }
                        else
                        {
                            Vinto_X_Sfide_Scenario_Y_acog.Add(AD.params1, 0);
                        }
                        break;

                    case "WinWithDifference_all":
                        // This uses the same lookup and seeding as the playfield cases, here
                        // against the win-margin counters. SetValue fills those counters under
                        // _ID, so an achievement's params1 must use the same strings that callers
                        // pass as _ID.
                        if (Vinto_X_Sfide_con_Z_Scarto.ContainsKey(AD.params1))
                        {
                            if (AD.quantity <= Vinto_X_Sfide_con_Z_Scarto[AD.params1])
                            {
                                AD.complete();
                                listaAchivementSbloccati.Add(AD);
                            }

                        }
                        else
                        {
                            Vinto_X_Sfide_con_Z_Scarto.Add(AD.params1, 0);
                        }
                        break;

                    case "WinWithDifference_tele":
                        if (Vinto_X_Sfide_con_Z_Scarto_tele.ContainsKey(AD.params1))
                        {
                            if (AD.quantity <= Vinto_X_Sfide_con_Z_Scarto_tele[AD.params1])
                            {
                                AD.complete();
                                listaAchivementSbloccati.Add(AD);
                            }

                        }
                        else
                        {
                            Vinto_X_Sfide_con_Z_Scarto_tele.Add(AD.params1, 0);
                        }
                        break;


                    case "WinWithDifference_iron":
                        if (Vinto_X_Sfide_con_Z_Scarto_iron.ContainsKey(AD.params1))
                        {
                            if (AD.quantity <= Vinto_X_Sfide_con_Z_Scarto_iron[AD.params1])
                            {
                                AD.complete();
                                listaAchivementSbloccati.Add(AD);
                            }

                        }
                        else
                        {
                            Vinto_X_Sfide_con_Z_Scarto_iron.Add(AD.params1, 0);
                        }
                        break;

                    case "WinWithDifference_acog":
                        if (Vinto_X_Sfide_con_Z_Scarto_acog.ContainsKey(AD.params1))
                        {
                            if (AD.quantity <= Vinto_X_Sfide_con_Z_Scarto_acog[AD.params1])
                            {
                                AD.complete();
                                listaAchivementSbloccati.Add(AD);
                            }

                        }
                        else
                        {
                            Vinto_X_Sfide_con_Z_Scarto_acog.Add(AD.params1, 0);
                        }
                        break;

                    case "PerfectCenter_all":
                        // This compares against the overwritten running total, while the category
                        // cases compare against their accumulated gains.
                        if (AD.quantity <= Centri_X)
                        {
                            AD.complete();
                            listaAchivementSbloccati.Add(AD);
                        }
                        break;

                    case "PerfectCenter_tele":
                        if (AD.quantity <= Centri_X_tele)
                        {
                            AD.complete();
                            listaAchivementSbloccati.Add(AD);
                        }
                        break;

                    case "PerfectCenter_iron":
                        if (AD.quantity <= Centri_X_iron)
                        {
                            AD.complete();
                            listaAchivementSbloccati.Add(AD);
                        }
                        break;

                    case "PerfectCenter_acog":
                        if (AD.quantity <= Centri_X_acog)
                        {
                            AD.complete();
                            listaAchivementSbloccati.Add(AD);
                        }
                        break;

                    case "UnlockWeapon_all":
                        if (AD.quantity <= Sblocca_X_Armi)
                        {
                            AD.complete();
                            listaAchivementSbloccati.Add(AD);
                        }
                        break;

                    case "UnlockWeapon_iron":
                        if (AD.quantity <= Sblocca_X_Armi_iron)
                        {
                            AD.complete();
                            listaAchivementSbloccati.Add(AD);
                        }
                        break;

                    case "UnlockWeapon_tele":
                        if (AD.quantity <= Sblocca_X_Armi_tele)
                        {
                            AD.complete();
                            listaAchivementSbloccati.Add(AD);
                        }
                        break;

                    case "UnlockWeapon_acog":
                        if (AD.quantity <= Sblocca_X_Armi_acog)
                        {
                            AD.complete();
                            listaAchivementSbloccati.Add(AD);
                        }
                        break;

                    case "RepairWeapon_all":
                        if (AD.quantity <= Esegui_X_Manutenzioni)
                        {
                            AD.complete();
                            listaAchivementSbloccati.Add(AD);
                        }
                        break;

                    case "RepairWeapon_acog":
                        if (AD.quantity <= Esegui_X_Manutenzioni_acog)
                        {
                            AD.complete();
                            listaAchivementSbloccati.Add(AD);
                        }
                        break;

                    case "RepairWeapon_tele":
                        if (AD.quantity <= Esegui_X_Manutenzioni_tele)
                        {
                            AD.complete();
                            listaAchivementSbloccati.Add(AD);
                        }
                        break;

                    case "RepairWeapon_iron":
                        if (AD.quantity <= Esegui_X_Manutenzioni_iron)
                        {
                            AD.complete();
                            listaAchivementSbloccati.Add(AD);
                        }
                        break;

                    // Achievements with no weapon category land here and compare against the
                    // overwritten level value.
                    case "LevelUp_":
                        if (AD.quantity <= Raggiungi_Il_Livello_X)
                        {
                            AD.complete();
                            listaAchivementSbloccati.Add(AD);
                        }
                        break;

                    
                    case "Tutorial_":
                        // Unlocks on the flag alone; the achievement's quantity is not read.
                        if(CompletaTurorial )
                        {
                            AD.complete();
                            listaAchivementSbloccati.Add(AD);
                        }
                        break;

                 }

                
            }
           
        }

				//gli achivement sbloccati vengono aggiunti agli ultimi achivement
        foreach (AchievementData AD in listaAchivementSbloccati) {
            // Every entry still in the unlock queue goes to the recent list on each call, not only
            // those added now. A repeated icon replaces its own slot, so repeats do not grow the
            // list, but PlayerPrefs is rewritten each time.
            addlastachivement(AD.icon);
        }
    }


    /// <summary>
    /// Replaces the slot whose entry, read up to its first underscore, equals the icon; this turns
    /// a placeholder like "gun_locked" into "gun". With several matches the last one wins. An
    /// unmatched icon is inserted at the front, so the list only grows and new icons appear first.
    /// </summary>
    public void addlastachivement(string icontext)
    {
        int indexOfContaiter = -1;
        for (int i = 0; i < lastForAchivemnts.Count; i++)
        {
            string normalIcon = lastForAchivemnts[i];
            normalIcon = normalIcon.Split('_')[0];
            if (icontext == (normalIcon))
            {
                indexOfContaiter = i;
            }

        }

        if (indexOfContaiter < 0)
            lastForAchivemnts.Insert(0, icontext);
        else
            lastForAchivemnts[indexOfContaiter] = icontext;


        // The whole list is rewritten after each change in the dash-terminated form that
        // SetInitialAchivemnets splits, e.g. entries gun and knife give "gun-knife-".
        String stringaLast = string.Empty;
        for (int i = 0; i < lastForAchivemnts.Count; i++)
        {
            stringaLast += lastForAchivemnts[i] + "-";
        }
        PlayerPrefs.SetString("UltimiAchivements", stringaLast);
    }
    #endregion

    #region SAVE & LOAD ACHIVEMENT STATS
    //con PlayFab si salvano le statistiche degli achivemnt
    public void SaveAchivementStats()
    {
        Debug.Log("SaveAchivementStats");
        // Serialises every counter and sends the result to PlayFab under AchievementStats, the
        // same key LoadAchivementStats reads. It runs on each SetValue made outside the end
        // screen, and when no record exists yet.
        String dataToSave = getAchievementStatsString();
        PlayfabManager.Instance.savePlayerData("AchievementStats", dataToSave);
    }

    //è uno dei metodi usati da SaveAchivementStats
    public String getAchievementStatsString()
    {
        // Every value is stored as a string, and each dictionary is first serialised to its own
        // JSON text. The record is therefore a flat JSON object whose dictionary entries are
        // nested JSON strings, and ParseAchivementStats undoes both layers. The tutorial flag is
        // written as "1" or "0". The keys here must match the ones the parser reads, or loading
        // throws.
        String dataToSave = PlayFab.SimpleJson.SerializeObject(new Dictionary<string, object>()
                {
                    { "Vinto_X_Sfide", string.Empty + Vinto_X_Sfide },
                    { "Vinto_X_Sfide_Consecutive", string.Empty + Vinto_X_Sfide_Consecutive },
                    { "Vinto_X_Sfide_Scenario_Y", string.Empty + PlayFab.SimpleJson.SerializeObject(Vinto_X_Sfide_Scenario_Y) },
                    { "Vinto_X_Sfide_con_Z_Scarto", string.Empty +   PlayFab.SimpleJson.SerializeObject(Vinto_X_Sfide_con_Z_Scarto)},
                    { "Centri_X", string.Empty+ Centri_X},
                    { "Sblocca_X_Armi", string.Empty + Sblocca_X_Armi},
                    { "Esegui_X_Manutenzioni", string.Empty + Esegui_X_Manutenzioni},
                    { "Esegui_X_Manutenzioni_acog", string.Empty + Esegui_X_Manutenzioni_acog},
                    { "Esegui_X_Manutenzioni_iron", string.Empty + Esegui_X_Manutenzioni_iron},
                    { "Esegui_X_Manutenzioni_tele", string.Empty + Esegui_X_Manutenzioni_tele},
                    { "Raggiungi_Il_Livello_X", string.Empty + Raggiungi_Il_Livello_X},
                    { "CompletaTurorial", string.Empty + (CompletaTurorial == true ? 1 : 0) },
                    { "Vinto_X_Sfide_iron", string.Empty + Vinto_X_Sfide_iron},
                    { "Vinto_X_Sfide_tele", string.Empty + Vinto_X_Sfide_tele},
                    { "Vinto_X_Sfide_acog", string.Empty + Vinto_X_Sfide_acog},
                    { "Vinto_X_Sfide_Consecutive_acog", string.Empty + Vinto_X_Sfide_Consecutive_acog},
                    { "Vinto_X_Sfide_Consecutive_tele", string.Empty + Vinto_X_Sfide_Consecutive_tele},
                    { "Vinto_X_Sfide_Consecutive_iron", string.Empty + Vinto_X_Sfide_Consecutive_iron},
                    { "Vinto_X_Sfide_Scenario_Y_acog",  string.Empty+PlayFab.SimpleJson.SerializeObject(Vinto_X_Sfide_Scenario_Y_acog) },
                    { "Vinto_X_Sfide_Scenario_Y_tele",  string.Empty+PlayFab.SimpleJson.SerializeObject(Vinto_X_Sfide_Scenario_Y_tele)},
                    { "Vinto_X_Sfide_Scenario_Y_iron",  string.Empty+PlayFab.SimpleJson.SerializeObject(Vinto_X_Sfide_Scenario_Y_iron) },
                    { "Vinto_X_Sfide_con_Z_Scarto_acog", string.Empty +  PlayFab.SimpleJson.SerializeObject(Vinto_X_Sfide_con_Z_Scarto_acog)},
                    { "Vinto_X_Sfide_con_Z_Scarto_tele", string.Empty +  PlayFab.SimpleJson.SerializeObject(Vinto_X_Sfide_con_Z_Scarto_tele)},
                    { "Vinto_X_Sfide_con_Z_Scarto_iron", string.Empty +  PlayFab.SimpleJson.SerializeObject(Vinto_X_Sfide_con_Z_Scarto_iron)},
                    { "Centri_X_acog", string.Empty+ Centri_X_acog},
                    { "Centri_X_tele", string.Empty+ Centri_X_tele},
                    { "Centri_X_iron", string.Empty+ Centri_X_iron},
                    { "Sblocca_X_Armi_acog", string.Empty + Sblocca_X_Armi_acog},
                    { "Sblocca_X_Armi_tele", string.Empty + Sblocca_X_Armi_tele},
                    { "Sblocca_X_Armi_iron", string.Empty + Sblocca_X_Armi_iron},
                  });
        return dataToSave;
    }

		//carica le statistiche tramite PlayfabManager e le passa a ParseAchivementStats
    public void LoadAchivementStats()
    {
        // Loading finishes through the callback, so the counters keep their current values until
        // ParseAchivementStats runs.
        PlayfabManager.Instance.LoadPlayerData("AchievementStats", ParseAchivementStats);
    }

    public void ParseAchivementStats(string results)
    {
        // An empty result means no saved record: the current counters, all zero on a fresh
        // instance, are saved so that a record exists next time.
        if (results != string.Empty)
        {

            Dictionary<string, object> Status = new Dictionary<string, object>();
            // Every key written by getAchievementStatsString is read back. A missing key throws
            // KeyNotFoundException and a non-numeric value makes int.Parse throw FormatException;
            // either way the counters assigned before that point keep their new values and the
            // rest stay as they were.
            Status = PlayFab.SimpleJson.DeserializeObject<Dictionary<string, object>>(results);
            Vinto_X_Sfide = int.Parse(Status["Vinto_X_Sfide"].ToString());
            Vinto_X_Sfide_Consecutive = int.Parse(Status["Vinto_X_Sfide_Consecutive"].ToString());
            
            Centri_X = int.Parse(Status["Centri_X"].ToString());
            Sblocca_X_Armi = int.Parse(Status["Sblocca_X_Armi"].ToString());
            Esegui_X_Manutenzioni = int.Parse(Status["Esegui_X_Manutenzioni"].ToString());
            Raggiungi_Il_Livello_X = int.Parse(Status["Raggiungi_Il_Livello_X"].ToString());
            // Only the exact text "1" restores the tutorial flag; any other value clears it.
            CompletaTurorial = (Status["CompletaTurorial"].ToString()=="1") ? true :false;

            // The dictionary entries hold JSON text, so they are parsed a second time into
            // string-to-int maps. These replace the existing dictionaries, including any keys
            // seeded by checkAchivementState.
            Vinto_X_Sfide_Scenario_Y = PlayFab.SimpleJson.DeserializeObject<Dictionary<string,int>>(Status["Vinto_X_Sfide_Scenario_Y"].ToString());
            Vinto_X_Sfide_con_Z_Scarto = PlayFab.SimpleJson.DeserializeObject<Dictionary<string, int>>(Status["Vinto_X_Sfide_con_Z_Scarto"].ToString());

            Vinto_X_Sfide_iron = int.Parse(Status["Vinto_X_Sfide_iron"].ToString());
            Vinto_X_Sfide_tele = int.Parse(Status["Vinto_X_Sfide_tele"].ToString());
            Vinto_X_Sfide_acog = int.Parse(Status["Vinto_X_Sfide_acog"].ToString());
            Vinto_X_Sfide_Consecutive_acog = int.Parse(Status["Vinto_X_Sfide_Consecutive_acog"].ToString());
            Vinto_X_Sfide_Consecutive_tele = int.Parse(Status["Vinto_X_Sfide_Consecutive_tele"].ToString());
            Vinto_X_Sfide_Consecutive_iron = int.Parse(Status["Vinto_X_Sfide_Consecutive_iron"].ToString());
           
            Vinto_X_Sfide_Scenario_Y_acog = PlayFab.SimpleJson.DeserializeObject<Dictionary<string, int>>(Status["Vinto_X_Sfide_Scenario_Y_acog"].ToString());
            Vinto_X_Sfide_Scenario_Y_tele = PlayFab.SimpleJson.DeserializeObject<Dictionary<string, int>>(Status["Vinto_X_Sfide_Scenario_Y_tele"].ToString());
            Vinto_X_Sfide_Scenario_Y_iron = PlayFab.SimpleJson.DeserializeObject<Dictionary<string, int>>(Status["Vinto_X_Sfide_Scenario_Y_iron"].ToString());
            Vinto_X_Sfide_con_Z_Scarto_acog = PlayFab.SimpleJson.DeserializeObject<Dictionary<string, int>>(Status["Vinto_X_Sfide_con_Z_Scarto_acog"].ToString());
            Vinto_X_Sfide_con_Z_Scarto_tele = PlayFab.SimpleJson.DeserializeObject<Dictionary<string, int>>(Status["Vinto_X_Sfide_con_Z_Scarto_tele"].ToString());
            Vinto_X_Sfide_con_Z_Scarto_iron = PlayFab.SimpleJson.DeserializeObject<Dictionary<string, int>>(Status["Vinto_X_Sfide_con_Z_Scarto_iron"].ToString());
            Centri_X_acog = int.Parse(Status["Centri_X_acog"].ToString());
            Centri_X_tele = int.Parse(Status["Centri_X_tele"].ToString());
            Centri_X_iron = int.Parse(Status["Centri_X_iron"].ToString());
            Sblocca_X_Armi_acog = int.Parse(Status["Sblocca_X_Armi_acog"].ToString());
            Sblocca_X_Armi_tele = int.Parse(Status["Sblocca_X_Armi_tele"].ToString());
            Sblocca_X_Armi_iron = int.Parse(Status["Sblocca_X_Armi_iron"].ToString());
            Esegui_X_Manutenzioni_acog = int.Parse(Status["Esegui_X_Manutenzioni_acog"].ToString());
            Esegui_X_Manutenzioni_tele = int.Parse(Status["Esegui_X_Manutenzioni_tele"].ToString());
            Esegui_X_Manutenzioni_iron = int.Parse(Status["Esegui_X_Manutenzioni_iron"].ToString());
            
           

            Debug.Log("Achivement STATS");
        }
        else
        {
            Debug.Log("NO ACHIVEMENT STATS");
            SaveAchivementStats();
        }
    }
    #endregion

    #region ANIMAZIONE ACHIVEMENT
    //mostra l'animazione dell sbloccato
    private void PlayAnimazioneAchivement(AchievementData _data)
    {
        // Each displayed unlock sends one design event, starts one effect and sends one Google
        // Play unlock using the achievement's playstore id. FindObjectOfType returns null when no
        // AchivementEffectHandler is in the scene; the SetAnimation call then throws before Google
        // Play is told.
        AnaliticsManager.SendDesignEvent("ACHIEVEMENTS:" + _data.id);
        FindObjectOfType<AchivementEffectHandler>().SetAnimation(_data.descunlocked,_data.icon);
        Debug.Log("[GP] PlayAnimazioneAchivement " + _data.playstore);
        GlobalGooglePlayManager.instance.unlockAchivement(_data.playstore);
    }
    #endregion

    IEnumerator SetInitialAchivemnets()
    {
        // Waits one frame at a time, first for DataManager to exist and then for its database
        // flag, before AchievementData.objectList is read below.
        while (DataManager.Instance == null)
        {
            yield return null;
        }
        while (!DataManager.Instance.isDatabaseLoaded)
        {                    
            yield return null;
        }

				//con PlayerPrefs salviamo gli achivemnt recenti
        String stringaUltimiAchivement = PlayerPrefs.GetString("UltimiAchivements");
        // With no saved string, a default is built from the first four achievements in objectList
        // order, each given a "_locked" suffix, e.g. icons a and b give "a_locked-b_locked-". It
        // is saved so later runs skip this step. Fewer than four achievements simply give fewer
        // entries.
        if (stringaUltimiAchivement == string.Empty)
        {
            int index =0;
            foreach (AchievementData AD in AchievementData.objectList.Values) {
                if(index<4 )
                       stringaUltimiAchivement += AD.icon + "_locked-";
                else
                    break;
                index++;
            }
            Debug.Log("Stringa achievemnt che viene salvato per il giocatore: " + stringaUltimiAchivement);  
            PlayerPrefs.SetString("UltimiAchivements", stringaUltimiAchivement);
                 
            
        }
        // The trailing '-' leaves an empty last element, which is dropped.
        String[] listaString = stringaUltimiAchivement.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < listaString.Length; i++)
        {
            // Entries are appended in stored order, so the front of the saved string is the front
            // of lastForAchivemnts.
            lastForAchivemnts.Add(listaString[i]);
        }
    }
    
    #region VARIABILI
   
    /// <summary>
    /// Set by Update when it starts an animation and not cleared anywhere in this class; while it
    /// is true, no queued unlock is shown.
    /// </summary>
    public bool AnimationOnGoing = false;
    /// <summary>
    /// These counters live in memory and persist only through getAchievementStatsString. Streak
    /// counters return to zero on a loss, and the perfect-centre total and the level are
    /// overwritten; the rest only grow when given positive amounts.
    /// </summary>
    private int Vinto_X_Sfide=0;
    private int Vinto_X_Sfide_Consecutive=0;
    private int Centri_X=0;
    private int Sblocca_X_Armi=0;
    private int Esegui_X_Manutenzioni=0;
    private int Esegui_X_Manutenzioni_acog=0;
    private int Esegui_X_Manutenzioni_tele=0;
    private int Esegui_X_Manutenzioni_iron=0;
    private int Raggiungi_Il_Livello_X=0;
    private bool CompletaTurorial =false;
    private int Vinto_X_Sfide_iron=0, Vinto_X_Sfide_tele=0, Vinto_X_Sfide_acog=0; 
    private int Vinto_X_Sfide_Consecutive_acog = 0;
    private int Vinto_X_Sfide_Consecutive_tele = 0;
    private int Vinto_X_Sfide_Consecutive_iron = 0;
    private int Centri_X_acog = 0;
    private int Centri_X_tele = 0;
    private int Centri_X_iron = 0;
    private int Sblocca_X_Armi_acog = 0;
    private int Sblocca_X_Armi_tele = 0;
    private int Sblocca_X_Armi_iron = 0;
    


    /// <summary>
    /// Unlocked achievements waiting to be shown; Update reads only the first entry and never
    /// removes it.
    /// </summary>
    public List<AchievementData> listaAchivementSbloccati = new List<AchievementData>();
    /// <summary>
    /// Recent-achievement icons with new insertions first, each either a bare icon or an icon with
    /// a _locked suffix; mirrored to PlayerPrefs under UltimiAchivements.
    /// </summary>
    public List<string> lastForAchivemnts = new List<string>();
    /// <summary>
    /// Per-key win counts, keyed by the _ID passed to SetValue and by achievements' params1; a key
    /// can also appear with 0 after a check.
    /// </summary>
    private Dictionary<string, int> Vinto_X_Sfide_Scenario_Y = new Dictionary<string, int>();
    private Dictionary<string, int> Vinto_X_Sfide_con_Z_Scarto = new Dictionary<string, int>();
    private Dictionary<string, int> Vinto_X_Sfide_Scenario_Y_acog = new Dictionary<string, int>();
    private Dictionary<string, int> Vinto_X_Sfide_Scenario_Y_tele = new Dictionary<string, int>();
    private Dictionary<string, int> Vinto_X_Sfide_Scenario_Y_iron = new Dictionary<string, int>();
    private Dictionary<string, int> Vinto_X_Sfide_con_Z_Scarto_acog = new Dictionary<string, int>();
    private Dictionary<string, int> Vinto_X_Sfide_con_Z_Scarto_tele = new Dictionary<string, int>();
    private Dictionary<string, int> Vinto_X_Sfide_con_Z_Scarto_iron = new Dictionary<string, int>();

    /// <summary>
    /// Assigned in Start, so it is null until the first instance has started.
    /// </summary>
    public static AchivementChecker instance;
    #endregion
}
