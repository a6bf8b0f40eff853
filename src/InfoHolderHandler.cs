using UnityEngine;

/// <summary>
/// One row of the tournament prize list: the zone, the ranks it covers and its prizes.
/// </summary>
public class InfoHolderHandler : MonoBehaviour
{
    public UILabel lblZone;
    public UILabel lblPositions;
    public UILabel lblCoins;
    public UILabel lblBucks;

    /// <summary>
    /// fromRank is the last rank of the zones above, toRank the last rank of this one.
    /// </summary>
    public void SetText(TournamentRewardZone zone, TournamentRewardZone zoneAbove, int zoneNumber, int fromRank, int toRank, bool lastZone)
    {
        lblZone.text = "" + zoneNumber;
        lblPositions.text = "#" + (fromRank + 1) + " - #" + toRank;
        lblCoins.text = zone.awardedcoin;
        lblBucks.text = zone.awardedbucks;
    }
}
