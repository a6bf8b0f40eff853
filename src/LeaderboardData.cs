/*
 * Groups a top player, a ranked list, and the player's own score and position.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeaderboardData
{
    public OpponentData topPlayer;
    public List<OpponentData> leaderboardList;
    public int playerScore;
    public int playerPosition;

    public LeaderboardData()
    {
        leaderboardList = new List<OpponentData>();
    }
}
