/*
 * Static tournament settings and state shared across the program, with no instances or methods.
 */
using UnityEngine;
using System;

public class TournamentData {

    public static float daumultiplier = 1.0f;
    /// <summary>
    /// 60 * 60 evaluates to 3600.
    /// </summary>
    public static int durata = 60 * 60;
    public static string startingdate = "05/09/2016 02:00:00 AM";
    public static int maxusedstats = 5;

    public static string TurnemtStatName = "Tpoint_";
    public static bool LoadingTournament = false;

    public static int currentTurnamentId;
    public static int StatCurrentPlayer;    

    public static int LastPlayerDau;

    public static int TournamentId;
    public static int TournamentDAU;
    public static int TournamentCurrentDAU;

    /// <summary>
    /// Holds DateTime.MinValue until assigned.
    /// </summary>
    public static DateTime serverDate;
}
