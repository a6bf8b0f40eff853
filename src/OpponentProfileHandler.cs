using UnityEngine;

/// <summary>
/// Profile panel of another player, opened from a tournament leaderboard row.
/// </summary>
public class OpponentProfileHandler : MonoBehaviour
{
    public UILabel lblName;
    public UILabel lblLevel;
    public UILabel lblPosition;
    public UILabel lblScore;

    public void SetData(OpponentData data)
    {
        lblName.text = data.name;
        lblLevel.text = "" + data.level;
        // chartPosition is zero based, as on the leaderboard rows.
        lblPosition.text = "#" + (data.chartPosition + 1);
        lblScore.text = "" + data.chartScore;
    }

    public void CloseClick()
    {
        AudioManager.playEffect("Click_generic");
        gameObject.SetActive(false);
    }
}
