// Stand-in for the PlayFab client SDK (a game's server: a plain stand-in keeping the title's state
// in memory, no network). Facebook logins are checked with the Facebook stand-in; calls answer at
// once. The host fills the catalog and players through PlayFabTitle.
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;

namespace PlayFab
{
    public class PlayFabError
    {
        public string ErrorMessage;
        public string GenerateErrorReport() => ErrorMessage;
    }

    public class TitlePlayer
    {
        public string PlayFabId, FacebookId, DisplayName;
        public List<ItemInstance> Inventory = new List<ItemInstance>();
        public Dictionary<string, int> VirtualCurrency = new Dictionary<string, int>();
        public Dictionary<string, int> Statistics = new Dictionary<string, int>();
    }

    /// <summary>The title's state on the stand-in server.</summary>
    public static class PlayFabTitle
    {
        public static readonly List<CatalogItem> Catalog = new List<CatalogItem>();
        public static readonly List<TitlePlayer> Players = new List<TitlePlayer>();

        /// <summary>The player of a Facebook account; the same account always gets the same id.</summary>
        public static TitlePlayer PlayerOf(string facebookId)
        {
            TitlePlayer p = Players.FirstOrDefault(x => x.FacebookId == facebookId);
            if (p != null) return p;
            ulong h = 14695981039346656037;
            foreach (char c in facebookId) h = (h ^ c) * 1099511628211;
            p = new TitlePlayer { FacebookId = facebookId, PlayFabId = h.ToString("X16") };
            Players.Add(p);
            return p;
        }
    }

    public static class PlayFabClientAPI
    {
        internal static TitlePlayer session;

        static void Answer<T>(Func<T> work, Action<T> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (session == null) { errorCallback?.Invoke(new PlayFabError { ErrorMessage = "Must be logged in to call this method" }); return; }
            resultCallback?.Invoke(work());
        }

        public static void LoginWithFacebook(LoginWithFacebookRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            string facebookId = Facebook.Unity.FB.UserOfToken(request.AccessToken);
            // CreateAccount is not read, and a player is made for any new Facebook id, whereas
            // PlayFab answers with an error when the account does not exist and CreateAccount is
            // false.
            if (facebookId == null) { errorCallback?.Invoke(new PlayFabError { ErrorMessage = "Invalid Facebook access token" }); return; }
            session = PlayFabTitle.PlayerOf(facebookId);
            resultCallback?.Invoke(new LoginResult { PlayFabId = session.PlayFabId });
        }

        public static void GetUserInventory(GetUserInventoryRequest request, Action<GetUserInventoryResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null) =>
            Answer(() => new GetUserInventoryResult { Inventory = session.Inventory.ToList() }, resultCallback, errorCallback);

        public static void GetCatalogItems(GetCatalogItemsRequest request, Action<GetCatalogItemsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null) =>
            Answer(() => new GetCatalogItemsResult { Catalog = PlayFabTitle.Catalog.ToList() }, resultCallback, errorCallback);

        /// <summary>
        /// Any currency code and amount is accepted with no check of title settings, whereas
        /// PlayFab only lets this client call through when the title allows clients to add
        /// currency.
        /// </summary>
        public static void AddUserVirtualCurrency(AddUserVirtualCurrencyRequest request, Action<ModifyUserVirtualCurrencyResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null) =>
            Answer(() =>
            {
                session.VirtualCurrency.TryGetValue(request.VirtualCurrency, out int balance);
                session.VirtualCurrency[request.VirtualCurrency] = balance + request.Amount;
                return new ModifyUserVirtualCurrencyResult { Balance = balance + request.Amount };
            }, resultCallback, errorCallback);

        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null) =>
            Answer(() =>
            {
                // Each value replaces the stored one, whatever aggregation the statistic is
                // defined with on PlayFab.
                foreach (StatisticUpdate s in request.Statistics) session.Statistics[s.StatisticName] = s.Value;
                return new UpdatePlayerStatisticsResult();
            }, resultCallback, errorCallback);

        /// <summary>
        /// A missing count returns up to 100 entries, and any count given is used as it is; PlayFab
        /// defaults the count to 10 and caps it at 100.
        /// </summary>
        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null) =>
            Answer(() => new GetLeaderboardResult
            {
                Leaderboard = PlayFabTitle.Players.Where(p => p.Statistics.ContainsKey(request.StatisticName))
                    .OrderByDescending(p => p.Statistics[request.StatisticName])
                    .Skip(request.StartPosition).Take(request.MaxResultsCount ?? 100)
                    .Select((p, i) => new PlayerLeaderboardEntry { PlayFabId = p.PlayFabId, DisplayName = p.DisplayName, StatValue = p.Statistics[request.StatisticName], Position = request.StartPosition + i })
                    .ToList()
            }, resultCallback, errorCallback);
    }
}

namespace PlayFab.ClientModels
{
    public class LoginWithFacebookRequest { public string AccessToken; public bool CreateAccount; }
    public class LoginResult { public string PlayFabId; }
    public class GetUserInventoryRequest { }
    public class ItemInstance { public string ItemInstanceId, ItemId; }
    public class GetUserInventoryResult { public List<ItemInstance> Inventory; }
    public class GetCatalogItemsRequest { }
    public class CatalogItem { public string ItemId; public Dictionary<string, uint> VirtualCurrencyPrices = new Dictionary<string, uint>(); }
    public class GetCatalogItemsResult { public List<CatalogItem> Catalog; }
    public class AddUserVirtualCurrencyRequest { public string VirtualCurrency; public int Amount; }
    public class ModifyUserVirtualCurrencyResult { public int Balance; }
    public class StatisticUpdate { public string StatisticName; public int Value; }
    public class UpdatePlayerStatisticsRequest { public List<StatisticUpdate> Statistics; }
    public class UpdatePlayerStatisticsResult { }
    public class GetLeaderboardRequest { public string StatisticName; public int StartPosition; public int? MaxResultsCount; }
    public class PlayerLeaderboardEntry { public string PlayFabId, DisplayName; public int StatValue, Position; }
    public class GetLeaderboardResult { public List<PlayerLeaderboardEntry> Leaderboard; }
}
