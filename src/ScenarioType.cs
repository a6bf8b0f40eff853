/// <summary>
/// Result of a match, passed as 0, 1 or 2 when the XP is worked out.
/// </summary>
public enum ScenarioType
{
    win,
    lose,
    draw
}
