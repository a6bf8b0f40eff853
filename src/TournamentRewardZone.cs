/*
 * Data record for one reward zone, with every zone held in a static list that starts empty rather
 * than null.
 */
using UnityEngine;
using System.Collections.Generic;

public class TournamentRewardZone {

    public static List<TournamentRewardZone> objectList = new List<TournamentRewardZone>();

    public int position;
    public string id = string.Empty;
    public float players = 1.0f;
    public int score;

    public string awardedcoin = "100";
    public string awardedbucks = "100";
}
