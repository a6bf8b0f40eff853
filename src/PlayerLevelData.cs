/*
 * Plain data record for one player level with its XP requirement and rewards, kept in a static
 * dictionary keyed by int, plus a static LevelMax.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerLevelData
{
    public int Level;
    public int XP_Required;
    public int Reward_Bucks;
    public int Reward_Coins;

    public PlayerLevelData()
    {
        Level = 1;
        XP_Required = 0;
        Reward_Bucks = 0;
        Reward_Coins = 0;
    }

    public static Dictionary<int, PlayerLevelData> objectList;
    public static int LevelMax;

}
