/// <summary>
/// Kind of match, kept in GameManager.gameMode. The menus set only normal, training and tutorial1;
/// the match code names the one-against-one match normal, traditional, multiplayer, VS, online or
/// sigleMatch, so those are one value.
/// </summary>
public enum GameMode
{
    normal,
    training,
    tournament,
    tutorial1,
    traditional = normal,
    multiplayer = normal,
    VS = normal,
    online = normal,
    sigleMatch = normal
}
