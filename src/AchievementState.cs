/// <summary>
/// Progress on one achievement, saved on the server as its int value; a new achievement is LOCKED.
/// </summary>
public enum AchievementState
{
    LOCKED,
    unlocked,
    collected,
    inizializing
}
