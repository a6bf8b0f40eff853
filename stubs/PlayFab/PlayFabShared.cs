// Stand-in for the PlayFab SDK's settings, errors and CloudScript revision option (game server SDK, plain stand-in).
using System.Collections.Generic;
using System.Text;

namespace PlayFab
{
    public static class PlayFabSettings
    {
        public static string TitleId;
    }

    public enum CloudScriptRevisionOption
    {
        Latest
    }

    public enum PlayFabErrorCode
    {
        Unknown = 1,
        AccountNotFound = 1001,
        AccountBanned = 1002,
        InvalidParams,
        NotAuthenticated,
        ServiceUnavailable,
        LinkedAccountAlreadyClaimed,
        AccountNotLinked,
        InvalidReceipt
    }

    public class PlayFabError
    {
        public int HttpCode;
        public PlayFabErrorCode Error;
        public string ErrorMessage;
        public Dictionary<string, List<string>> ErrorDetails;

    }
}
