/*
 * Keeps the player's profile on one object that survives scene loads: Awake restores it from
 * PlayerPrefs, and Start opens the main menu at once when the device is offline or else starts the
 * sign-in chain. That chain runs Facebook init, Facebook login, PlayFab login, the inventory fetch
 * and the catalog fetch, each started from the callback of the one before, and then saves and
 * loads scene 1. A failure at any step goes to OnSignInFailed, which marks the profile offline and
 * still loads scene 1. SaveWithOutLoadingScene writes every field back as PlayerPrefs strings,
 * flattening the dictionaries with Join so that Parse can read them back. The other public methods
 * update PlayFab, post to Facebook or load pictures from persistentDataPath.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;
using PlayFab;
using PlayFab.ClientModels;

/// <summary>
/// The player's profile, held by the start scene and kept across scene loads. It loads the saved
/// profile, signs in to Facebook and then PlayFab when online, and opens the main menu.
/// </summary>
public class PlayfabFacebookAuthExample : MonoBehaviour
{
    public int gold;
    /// <summary>
    /// Stat name to value as text; the only key this class writes is highlevel.
    /// </summary>
    public Dictionary<string, string> playerstats = new Dictionary<string, string>();
    /// <summary>Owned items: PlayFab item instance id to item id.</summary>
    public Dictionary<string, string> playeritems = new Dictionary<string, string>();
    /// <summary>The title's catalog: item id to gold price.</summary>
    public Dictionary<string, string> storeitems = new Dictionary<string, string>();
    public string pfid = "", fbName = "", fbid = "";
    /// <summary>
    /// Static, so it is shared across instances and scenes; it is set true only once the PlayFab
    /// login succeeds.
    /// </summary>
    public static bool fbloggedin;
    /// <summary>
    /// True at Start when the device reports any network; any failed sign-in step turns it false.
    /// </summary>
    public bool internet;

    // Handed in by the menu panels that show them.
    public GameObject LeaderBoardParent, FriendProfileParent, BuyError;
    public Image profile_img, profile_view_img;

    const string Currency = "GD";

    void Awake()
    {
        // Kept alive so that the same profile object, with these fields, is still there after
        // scene 1 replaces scene 0.
        DontDestroyOnLoad(gameObject);
        // On a first run PlayerPrefs gives 0 and empty strings, and Parse turns an empty string
        // into an empty dictionary, so no field is left null.
        gold = PlayerPrefs.GetInt("gold", 0);
        playerstats = Parse(PlayerPrefs.GetString("playerstats"));
        playeritems = Parse(PlayerPrefs.GetString("playeritems"));
        storeitems = Parse(PlayerPrefs.GetString("storeitems"));
        pfid = PlayerPrefs.GetString("pfid");
        fbName = PlayerPrefs.GetString("fbName");
        fbid = PlayerPrefs.GetString("fbid");
    }

    void Start()
    {
        internet = Application.internetReachability != NetworkReachability.NotReachable;
        if (internet)
        {
            FB.Init(() => FB.LogInWithReadPermissions(new List<string> { "public_profile", "user_friends" }, OnFacebookLoggedIn));
        }
        else
        {
            SceneManager.LoadScene(1);
        }
    }

    void OnFacebookLoggedIn(ILoginResult result)
    {
        // An error, a cancel and a missing token all take the offline way; passing null tells
        // OnSignInFailed there is no PlayFab report to log.
        if (result.Error != null || result.Cancelled || result.AccessToken == null)
        {
            // The game goes on with the saved profile.
            Debug.Log("Facebook login failed or was cancelled: " + result.Error);
            OnSignInFailed(null);
            return;
        }
        fbid = result.AccessToken.UserId;
        // The PlayFab login below does not wait for this answer; fbName changes only if the
        // request succeeds, and otherwise keeps the saved name.
        FB.API("me?fields=name", HttpMethod.GET, me =>
        {
            if (me.Error == null)
            {
                fbName = me.ResultDictionary["name"].ToString();
            }
        });
        // CreateAccount makes the first sign-in of a Facebook account create its PlayFab player.
        PlayFabClientAPI.LoginWithFacebook(new LoginWithFacebookRequest { AccessToken = result.AccessToken.TokenString, CreateAccount = true }, OnPlayFabLoggedIn, OnSignInFailed);
    }

    void OnPlayFabLoggedIn(LoginResult result)
    {
        pfid = result.PlayFabId;
        fbloggedin = true;
        // The order is inventory, then catalog, then save, then menu, each step started from the
        // success of the one before; either failure goes to OnSignInFailed with pfid and
        // fbloggedin already set.
        PlayFabClientAPI.GetUserInventory(new GetUserInventoryRequest(), inventory =>
        {
            playeritems = inventory.Inventory.ToDictionary(i => i.ItemInstanceId, i => i.ItemId);
            PlayFabClientAPI.GetCatalogItems(new GetCatalogItemsRequest(), catalog =>
            {
                // The price is the Currency price as text, else "0": an item priced 50 in Currency
                // gives "50", and an item priced only in another currency gives "0".
                storeitems = catalog.Catalog.ToDictionary(i => i.ItemId, i => i.VirtualCurrencyPrices.TryGetValue(Currency, out uint price) ? price.ToString() : "0");
                SaveWithOutLoadingScene();
                SceneManager.LoadScene(1);
            }, OnSignInFailed);
        }, OnSignInFailed);
    }

    void OnSignInFailed(PlayFabError error)
    {
        if (error != null)
        {
            Debug.Log("PlayFab: " + error.GenerateErrorReport());
        }
        // Even after a failure the game lands on the menu, now marked offline and using the saved
        // profile.
        internet = false;
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Saves the whole profile. The mission level reached is kept as the "highlevel" stat when it
    /// is above the stored one.
    /// </summary>
    public void SaveWithOutLoadingScene()
    {
        int high;
        // Short-circuiting reads the stored value only when the key exists. A stored "3" becomes
        // "5" when currentlevel is 5 and stays "3" when it is 2; stored text that does not parse
        // is overwritten.
        if (!playerstats.ContainsKey("highlevel") || !int.TryParse(playerstats["highlevel"], out high) || MissionSystemHandler.currentlevel > high)
        {
            playerstats["highlevel"] = MissionSystemHandler.currentlevel.ToString();
        }
        PlayerPrefs.SetInt("gold", gold);
        PlayerPrefs.SetString("playerstats", Join(playerstats));
        PlayerPrefs.SetString("playeritems", Join(playeritems));
        PlayerPrefs.SetString("storeitems", Join(storeitems));
        PlayerPrefs.SetString("pfid", pfid);
        PlayerPrefs.SetString("fbName", fbName);
        PlayerPrefs.SetString("fbid", fbid);
        PlayerPrefs.Save();
    }

    static string Join(Dictionary<string, string> dic)
    {
        // {a: 1, b: 2} becomes "a=1;b=2"; a key or value holding ';' or '=' does not read back the
        // same through Parse.
        return string.Join(";", dic.Select(e => e.Key + "=" + e.Value));
    }

    static Dictionary<string, string> Parse(string text)
    {
        // Empty entries are dropped, so "" gives an empty dictionary. "k=a=b" keeps the value "a",
        // an entry with no '=' throws on e[1], and a repeated key throws in ToDictionary.
        return text.Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries)
            .Select(e => e.Split('='))
            .ToDictionary(e => e[0], e => e[1]);
    }

    public void LoadImageFromFile(string file)
    {
        LoadImage(file, profile_img);
    }

    public void LoadImageFromFileProfileView(string file)
    {
        LoadImage(file, profile_view_img);
    }

    void LoadImage(string file, Image image)
    {
        string path = Path.Combine(Application.persistentDataPath, file);
        // Returns quietly when the Image was never handed in or the file does not exist yet.
        if (image == null || !File.Exists(path))
        {
            return;
        }
        // The 2 by 2 size is only a placeholder: LoadImage resizes the texture to the decoded
        // picture, and returns false for bytes it cannot decode, which leaves the old sprite in
        // place.
        Texture2D texture = new Texture2D(2, 2);
        if (texture.LoadImage(File.ReadAllBytes(path)))
        {
            image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
    }

    /// <summary>
    /// Graph API answer to the picture request: the picture is written to profilepic.png and the
    /// menu is asked to show the new file.
    /// </summary>
    public void GetFacebookPic(IGraphResult result)
    {
        if (result.Error != null || result.Texture == null)
        {
            return;
        }
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "profilepic.png"), result.Texture.EncodeToPNG());
        LoadData.loadimage = true;
    }

    /// <summary>Fills LeaderBoardParent with one line a player, highest value first.</summary>
    public void OnClickLeaderBoard(string statistic)
    {
        PlayFabClientAPI.GetLeaderboard(new GetLeaderboardRequest { StatisticName = statistic, StartPosition = 0, MaxResultsCount = 10 }, result =>
        {
            // Destroy takes effect at the end of the frame, so the old lines are removed while the
            // new ones are added.
            foreach (Transform child in LeaderBoardParent.transform)
            {
                Destroy(child.gameObject);
            }
            foreach (PlayerLeaderboardEntry entry in result.Leaderboard)
            {
                GameObject line = new GameObject("Entry " + (entry.Position + 1));
                line.transform.SetParent(LeaderBoardParent.transform, false);
                // Position is zero-based, so position 0 with value 42 shows as "1. name 42"; a
                // player with no display name shows its PlayFab id.
                line.AddComponent<Text>().text = (entry.Position + 1) + ". " + (entry.DisplayName ?? entry.PlayFabId) + " " + entry.StatValue;
            }
        }, error => Debug.Log("Leaderboard: " + error.GenerateErrorReport()));
    }

    string StoreLink()
    {
        // Share and invite both point at this Play Store page, built from Application.identifier.
        return "https://play.google.com/store/apps/details?id=" + Application.identifier;
    }

    public void FacebookShare()
    {
        FB.ShareLink(new System.Uri(StoreLink()), "Play with me", "Join me in the city.");
    }

    public void OnClickAppInvite()
    {
        FB.Mobile.AppInvite(new System.Uri(StoreLink()));
    }

    public void OnClickAppRequest()
    {
        FB.AppRequest("Come and play with me.", title: "Play with me");
    }

    public void AddInGameCurrency(int amount)
    {
        // Only the PlayFab balance changes here; the gold field and its saved copy are not
        // touched.
        PlayFabClientAPI.AddUserVirtualCurrency(new AddUserVirtualCurrencyRequest { VirtualCurrency = Currency, Amount = amount },
            result => Debug.Log("Gold on PlayFab: " + result.Balance), error => Debug.Log("PlayFab: " + error.GenerateErrorReport()));
    }

    public void OnUpdateStats(string statistic, int value)
    {
        // Sends one statistic; a success is ignored and a failure is only logged.
        PlayFabClientAPI.UpdatePlayerStatistics(new UpdatePlayerStatisticsRequest { Statistics = new List<StatisticUpdate> { new StatisticUpdate { StatisticName = statistic, Value = value } } },
            result => { }, error => Debug.Log("PlayFab: " + error.GenerateErrorReport()));
    }
}
