// Stand-in for the PlayFab SDK's client API: each call is answered by the in-memory PlayFabServer, its callback on a later frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using PlayFab.ClientModels;
using PlayFab.Json;
using Account = PlayFab.PlayFabServer.Account;

namespace PlayFab
{
    /// <summary>
    /// Answers each client call from PlayFabServer's in-memory state rather than over HTTP. Answer
    /// first asks the server for an offline or injected failure, then checks the login, runs the
    /// work, saves the state and queues the callback for a later frame. Require aborts the work
    /// with a 400 error that reaches the error callback.
    /// </summary>
    public static class PlayFabClientAPI
    {
        class Refusal : Exception
        {
            public PlayFabError Error;
        }

        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("LoginWithCustomID", null, false, resultCallback, errorCallback, () =>
                Login(request.CustomId, request.CreateAccount, a => a.CustomId, (a, id) => a.CustomId = id));
        }

        public static void LoginWithAndroidDeviceID(LoginWithAndroidDeviceIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("LoginWithAndroidDeviceID", null, false, resultCallback, errorCallback, () =>
                Login(request.AndroidDeviceId, request.CreateAccount, a => a.AndroidDeviceId, (a, id) => a.AndroidDeviceId = id));
        }

        public static void LoginWithFacebook(LoginWithFacebookRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            // The access token is stored and matched as a plain id and never checked with
            // Facebook, unlike PlayFab, which validates it.
            Answer("LoginWithFacebook", null, false, resultCallback, errorCallback, () =>
                Login(request.AccessToken, request.CreateAccount, a => a.FacebookToken, (a, token) => a.FacebookToken = token));
        }

        public static void LinkFacebookAccount(LinkFacebookAccountRequest request, Action<LinkFacebookAccountResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("LinkFacebookAccount", null, true, resultCallback, errorCallback, () =>
            {
                Require(!string.IsNullOrEmpty(request.AccessToken), PlayFabErrorCode.InvalidParams, "AccessToken is required");
                Account owner = PlayFabServer.Accounts.Find(a => a.FacebookToken == request.AccessToken);
                // A token held by another player is always refused; there is no way to move the
                // link over, as PlayFab's ForceLink allows.
                Require(owner == null || owner == PlayFabServer.LoggedIn, PlayFabErrorCode.LinkedAccountAlreadyClaimed, "This Facebook account is linked to another player");
                PlayFabServer.LoggedIn.FacebookToken = request.AccessToken;
                return new LinkFacebookAccountResult();
            });
        }

        public static void UnlinkFacebookAccount(UnlinkFacebookAccountRequest request, Action<UnlinkFacebookAccountResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("UnlinkFacebookAccount", null, true, resultCallback, errorCallback, () =>
            {
                Require(PlayFabServer.LoggedIn.FacebookToken != null, PlayFabErrorCode.AccountNotLinked, "No Facebook account is linked");
                PlayFabServer.LoggedIn.FacebookToken = null;
                return new UnlinkFacebookAccountResult();
            });
        }

        public static void GetAccountInfo(GetAccountInfoRequest request, Action<GetAccountInfoResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("GetAccountInfo", null, true, resultCallback, errorCallback, () =>
            {
                Account account = Player(request.PlayFabId);
                // Only PlayFabId is filled in, unlike PlayFab, which also returns the player's
                // title info and linked accounts.
                return new GetAccountInfoResult { AccountInfo = new UserAccountInfo { PlayFabId = account.PlayFabId } };
            });
        }

        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("UpdateUserTitleDisplayName", null, true, resultCallback, errorCallback, () =>
            {
                Require(!string.IsNullOrEmpty(request.DisplayName), PlayFabErrorCode.InvalidParams, "DisplayName is required");
                PlayFabServer.LoggedIn.DisplayName = request.DisplayName;
                return new UpdateUserTitleDisplayNameResult();
            });
        }

        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("GetUserData", null, true, resultCallback, errorCallback, () =>
            {
                Account account = Player(request.PlayFabId);
                Dictionary<string, UserDataRecord> data = new Dictionary<string, UserDataRecord>();
                foreach (KeyValuePair<string, string> pair in account.Data)
                {
                    if (request.Keys == null || request.Keys.Count == 0 || request.Keys.Contains(pair.Key))
                    {
                        // Records carry only Value; PlayFab also sets LastUpdated and Permission.
                        data[pair.Key] = new UserDataRecord { Value = pair.Value };
                    }
                }
                return new GetUserDataResult { Data = data };
            });
        }

        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("UpdateUserData", null, true, resultCallback, errorCallback, () =>
            {
                Require(request.Data != null, PlayFabErrorCode.InvalidParams, "Data is required");
                foreach (KeyValuePair<string, string> pair in request.Data)
                {
                    if (pair.Value == null)
                    {
                        PlayFabServer.LoggedIn.Data.Remove(pair.Key);
                    }
                    else
                    {
                        PlayFabServer.LoggedIn.Data[pair.Key] = pair.Value;
                    }
                }
                return new UpdateUserDataResult();
            });
        }

        public static void GetTitleData(GetTitleDataRequest request, Action<GetTitleDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("GetTitleData", null, true, resultCallback, errorCallback, () =>
            {
                Dictionary<string, string> data = PlayFabServer.TitleData;
                if (request.Keys != null && request.Keys.Count > 0)
                {
                    Dictionary<string, string> asked = new Dictionary<string, string>();
                    foreach (string key in request.Keys)
                    {
                        if (data.ContainsKey(key))
                        {
                            asked[key] = data[key];
                        }
                    }
                    data = asked;
                }
                return new GetTitleDataResult { Data = data };
            });
        }

        public static void GetUserInventory(GetUserInventoryRequest request, Action<GetUserInventoryResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("GetUserInventory", null, true, resultCallback, errorCallback, () =>
                new GetUserInventoryResult { VirtualCurrency = new Dictionary<string, int>(PlayFabServer.LoggedIn.Currency) });
        }

        public static void AddUserVirtualCurrency(AddUserVirtualCurrencyRequest request, Action<ModifyUserVirtualCurrencyResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("AddUserVirtualCurrency", null, true, resultCallback, errorCallback, () => ChangeCurrency(request.VirtualCurrency, request.Amount));
        }

        public static void SubtractUserVirtualCurrency(SubtractUserVirtualCurrencyRequest request, Action<ModifyUserVirtualCurrencyResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("SubtractUserVirtualCurrency", null, true, resultCallback, errorCallback, () => ChangeCurrency(request.VirtualCurrency, -request.Amount));
        }

        public static void GetPlayerStatistics(GetPlayerStatisticsRequest request, Action<GetPlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("GetPlayerStatistics", null, true, resultCallback, errorCallback, () =>
            {
                List<StatisticValue> statistics = new List<StatisticValue>();
                foreach (KeyValuePair<string, int> stat in PlayFabServer.LoggedIn.Statistics)
                {
                    if (request.StatisticNames == null || request.StatisticNames.Count == 0 || request.StatisticNames.Contains(stat.Key))
                    {
                        statistics.Add(new StatisticValue { StatisticName = stat.Key, Value = stat.Value });
                    }
                }
                return new GetPlayerStatisticsResult { Statistics = statistics };
            });
        }

        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("UpdatePlayerStatistics", null, true, resultCallback, errorCallback, () =>
            {
                Require(request.Statistics != null, PlayFabErrorCode.InvalidParams, "Statistics is required");
                foreach (StatisticUpdate update in request.Statistics)
                {
                    PlayFabServer.LoggedIn.Statistics[update.StatisticName] = update.Value;
                }
                return new UpdatePlayerStatisticsResult();
            });
        }

        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("GetLeaderboard", null, true, resultCallback, errorCallback, () =>
            {
                List<PlayerLeaderboardEntry> ranking = PlayFabServer.Ranking(request.StatisticName);
                int start = Math.Min(Math.Max(request.StartPosition, 0), ranking.Count);
                // MaxResultsCount is not capped here, unlike PlayFab, which allows at most 100
                // rows.
                int count = Math.Min(request.MaxResultsCount ?? 10, ranking.Count - start);
                return new GetLeaderboardResult { Leaderboard = ranking.GetRange(start, count) };
            });
        }

        // The rows around the player: the player's row as near the middle as the ends allow.
        public static void GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest request, Action<GetLeaderboardAroundPlayerResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("GetLeaderboardAroundPlayer", null, true, resultCallback, errorCallback, () =>
            {
                List<PlayerLeaderboardEntry> ranking = PlayFabServer.Ranking(request.StatisticName);
                int count = Math.Min(request.MaxResultsCount ?? 10, ranking.Count);
                int mine = Math.Max(ranking.FindIndex(e => e.PlayFabId == PlayFabServer.LoggedIn.PlayFabId), 0);
                int start = Math.Max(Math.Min(mine - count / 2, ranking.Count - count), 0);
                return new GetLeaderboardAroundPlayerResult { Leaderboard = ranking.GetRange(start, count) };
            });
        }

        public static void ExecuteCloudScript(ExecuteCloudScriptRequest request, Action<ExecuteCloudScriptResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("ExecuteCloudScript", request.FunctionName, true, resultCallback, errorCallback, () =>
                PlayFabServer.Execute(request.FunctionName, request.FunctionParameter));
        }

        public static void WritePlayerEvent(WriteClientPlayerEventRequest request, Action<WriteEventResponse> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("WritePlayerEvent", null, true, resultCallback, errorCallback, () =>
            {
                Require(!string.IsNullOrEmpty(request.EventName), PlayFabErrorCode.InvalidParams, "EventName is required");
                PlayFabServer.Events.Add(new PlayFabServer.PlayerEvent
                {
                    PlayFabId = PlayFabServer.LoggedIn.PlayFabId,
                    EventName = request.EventName,
                    Body = SimpleJson.SerializeObject(request.Body),
                    Timestamp = PlayFabServer.Now
                });
                // No EventId is returned, unlike PlayFab's response.
                return new WriteEventResponse();
            });
        }

        public static void ValidateGooglePlayPurchase(ValidateGooglePlayPurchaseRequest request, Action<ValidateGooglePlayPurchaseResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("ValidateGooglePlayPurchase", null, true, resultCallback, errorCallback, () =>
            {
                // Receipts are never sent to Google or Apple, and nothing is granted, unlike
                // PlayFab; CheckReceipt only reads productId and an optional price from the JSON.
                CheckReceipt(request.ReceiptJson, request.PurchasePrice ?? 0);
                return new ValidateGooglePlayPurchaseResult();
            });
        }

        public static void ValidateIOSReceipt(ValidateIOSReceiptRequest request, Action<ValidateIOSReceiptResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("ValidateIOSReceipt", null, true, resultCallback, errorCallback, () =>
            {
                CheckReceipt(request.ReceiptData, request.PurchasePrice);
                return new ValidateIOSReceiptResult();
            });
        }

        public static void GetContentDownloadUrl(GetContentDownloadUrlRequest request, Action<GetContentDownloadUrlResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("GetContentDownloadUrl", null, true, resultCallback, errorCallback, () =>
            {
                Require(!string.IsNullOrEmpty(request.Key), PlayFabErrorCode.InvalidParams, "Key is required");
                // The URL is built from ContentUrl and the key whether or not such content exists,
                // unlike PlayFab, which returns a signed link to stored content.
                return new GetContentDownloadUrlResult { URL = PlayFabServer.ContentUrl + Uri.EscapeDataString(request.Key) };
            });
        }

        // The server does the work now; the answer reaches the game on a later frame.
        static void Answer<TResult>(string call, string function, bool needsLogin, Action<TResult> resultCallback, Action<PlayFabError> errorCallback, Func<TResult> work)
        {
            TResult result = default(TResult);
            PlayFabError error = PlayFabServer.TakeFailure(call, function);
            if (error == null && needsLogin && PlayFabServer.LoggedIn == null)
            {
                error = PlayFabServer.Error(401, PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method");
            }
            if (error == null)
            {
                try
                {
                    result = work();
                    PlayFabServer.Changed();
                }
                catch (Refusal refusal)
                {
                    error = refusal.Error;
                }
            }
            UnityEngine.Engine.Later(() =>
            {
                if (error != null)
                {
                    if (errorCallback != null)
                    {
                        errorCallback(error);
                    }
                }
                else if (resultCallback != null)
                {
                    resultCallback(result);
                }
            });
        }

        static void Require(bool condition, PlayFabErrorCode code, string message)
        {
            if (!condition)
            {
                throw new Refusal { Error = PlayFabServer.Error(400, code, message) };
            }
        }

        static LoginResult Login(string id, bool? createAccount, Func<Account, string> idOf, Action<Account, string> bind)
        {
            Require(!string.IsNullOrEmpty(id), PlayFabErrorCode.InvalidParams, "A login id is required");
            Account account = PlayFabServer.Accounts.Find(a => idOf(a) == id);
            bool created = account == null;
            if (created)
            {
                Require(createAccount == true, PlayFabErrorCode.AccountNotFound, "User not found");
                account = PlayFabServer.CreateAccount();
                bind(account, id);
            }
            PlayFabServer.LoggedIn = account;
            // No session ticket is returned, unlike PlayFab's LoginResult.
            return new LoginResult { PlayFabId = account.PlayFabId, NewlyCreated = created };
        }

        // The logged-in player, or the one named by playFabId.
        static Account Player(string playFabId)
        {
            if (string.IsNullOrEmpty(playFabId))
            {
                return PlayFabServer.LoggedIn;
            }
            Account account = PlayFabServer.Find(playFabId);
            Require(account != null, PlayFabErrorCode.AccountNotFound, "User not found");
            return account;
        }

        static ModifyUserVirtualCurrencyResult ChangeCurrency(string code, int amount)
        {
            Require(code != null && PlayFabServer.LoggedIn.Currency.ContainsKey(code), PlayFabErrorCode.InvalidParams, "Unknown virtual currency " + code);
            Require(amount >= -PlayFabServer.LoggedIn.Currency[code], PlayFabErrorCode.InvalidParams, "Not enough " + code);
            PlayFabServer.LoggedIn.Currency[code] += amount;
            // The result is empty, unlike PlayFab, which reports the new balance and the change.
            return new ModifyUserVirtualCurrencyResult();
        }

        // A receipt is a JSON object naming the product; a price in it must match the price asked.
        static void CheckReceipt(string receipt, long price)
        {
            JsonObject fields = null;
            try
            {
                fields = SimpleJson.DeserializeObject(receipt ?? string.Empty) as JsonObject;
            }
            catch (System.Text.Json.JsonException)
            {
            }
            Require(fields != null && fields.ContainsKey("productId") && !string.IsNullOrEmpty(fields["productId"] as string), PlayFabErrorCode.InvalidReceipt, "Receipt names no product");
            Require(!fields.ContainsKey("price") || (long)Convert.ToDouble(fields["price"], CultureInfo.InvariantCulture) == price, PlayFabErrorCode.InvalidReceipt, "Receipt price does not match");
        }
    }
}
