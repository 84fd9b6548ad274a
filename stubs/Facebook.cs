// Stand-in for the Facebook SDK for Unity (a sign-in service: a plain stand-in, no network). The
// host sets the stand-in user; without one a login is cancelled. Share, invite and request calls
// are remembered in `asked`.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public enum HttpMethod { GET }
    public delegate void InitDelegate();
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
    public interface IGraphResult : IResult { Texture2D Texture { get; } }
    public interface IShareResult : IResult { }
    public interface IAppRequestResult : IResult { }
    public interface IAppInviteResult : IResult { }

    class Result : ILoginResult, IGraphResult, IShareResult, IAppRequestResult, IAppInviteResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
        public AccessToken AccessToken { get; set; }
        public Texture2D Texture { get; set; }
    }

    public class AccessToken
    {
        public string TokenString { get; internal set; }
        public string UserId { get; internal set; }
        public static AccessToken CurrentAccessToken { get; internal set; }
    }

    public static class FB
    {
        static (string id, string name)? user;
        /// <summary>What share, invite and request were asked, one line each.</summary>
        public static readonly List<string> asked = new List<string>();
        static bool initialized;
        static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        /// <summary>For the host: the account that a login signs in to.</summary>
        public static void SetStandInUser(string id, string name) => user = (id, name);

        internal static string UserOfToken(string token) =>
            AccessToken.CurrentAccessToken?.TokenString == token ? AccessToken.CurrentAccessToken.UserId : null;

        public static void Init(InitDelegate onInitComplete = null)
        {
            initialized = true;
            onInitComplete?.Invoke();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            var result = new Result();
            if (!initialized) result.Error = "FB.Init has not been called";
            else if (user == null) result.Cancelled = true;
            else
            {
                AccessToken.CurrentAccessToken = new AccessToken { UserId = user.Value.id, TokenString = Guid.NewGuid().ToString("N") };
                result.AccessToken = AccessToken.CurrentAccessToken;
            }
            callback?.Invoke(result);
        }

        /// <summary>Answers "me" with the user's id and name, and a picture query with a blank
        /// placeholder picture.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            var result = new Result();
            if (!IsLoggedIn) result.Error = "Not logged in";
            else if (query.Contains("picture")) result.Texture = new Texture2D(200, 200);
            else if (query.TrimStart('/').StartsWith("me"))
            {
                result.ResultDictionary["id"] = user.Value.id;
                result.ResultDictionary["name"] = user.Value.name;
            }
            else result.Error = "Unknown query " + query;
            callback?.Invoke(result);
        }

        /// <summary>
        /// No share dialog opens: the call is only recorded, and its result errs only when no one
        /// is logged in. It is never cancelled, while in the real SDK the user can cancel.
        /// </summary>
        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null) =>
            Ask("ShareLink " + contentURL + " " + contentTitle, callback);

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null,
            int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null) =>
            Ask("AppRequest " + title + ": " + message, callback);

        static void Ask<T>(string what, FacebookDelegate<T> callback) where T : IResult
        {
            asked.Add(what);
            callback?.Invoke((T)(IResult)new Result { Error = IsLoggedIn ? null : "Not logged in" });
        }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null) =>
                Ask("AppInvite " + appLinkUrl, callback);
        }
    }
}
