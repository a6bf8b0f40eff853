/// <summary>
/// Phase of the match, kept in GameManager.gamestate.
/// </summary>
public enum GameState
{
    play,
    animation,
    stop,
    ended,
    shoting,
    pause
}
