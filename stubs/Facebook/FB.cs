// Stand-in for the Facebook SDK (Facebook.Unity): Init calls back; login gives a local access
// token; the Graph API, share, feed, app request, app invite and token refresh answer at once
// with a plain successful result built from their input. Login answers on the next frame, as the
// SDK's dialog does (FaceBookMN sets facebookUpload after calling it); the rest answer at once.
// As the SDK on a device, the session is kept (in the data folder): a later launch's Init finds it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook.MiniJSON;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public enum ShareDialogMode { AUTOMATIC }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult { }
    public interface IGraphResult : IResult { }
    public interface IAppRequestResult : IResult { }
    public interface IAppInviteResult : IResult { }
    public interface IAccessTokenRefreshResult : IResult { }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    /// <summary>A result read from its raw JSON, as the SDK does: "error" and "cancelled" mark failures.</summary>
    class Result : ILoginResult, IGraphResult, IShareResult, IAppRequestResult, IAppInviteResult, IAccessTokenRefreshResult
    {
        internal Result(Dictionary<string, object> values)
        {
            RawResult = Json.Serialize(values);
            ResultDictionary = (Dictionary<string, object>)Json.Deserialize(RawResult);
            object v;
            if (ResultDictionary.TryGetValue("error", out v)) Error = v.ToString();
            Cancelled = ResultDictionary.ContainsKey("cancelled");
        }

        public string Error { get; private set; }
        public bool Cancelled { get; private set; }
        public string RawResult { get; private set; }
        public IDictionary<string, object> ResultDictionary { get; private set; }

        public string PostId
        {
            get { object id; return ResultDictionary.TryGetValue("postId", out id) ? id.ToString() : null; }
        }

        public override string ToString()
        {
            return string.Format("Result: Error={0}, Cancelled={1}, RawResult={2}", Error, Cancelled, RawResult);
        }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        internal AccessToken(string userId, IEnumerable<string> permissions)
        {
            TokenString = Guid.NewGuid().ToString("N");
            UserId = userId;
            Permissions = permissions.ToList();
            ExpirationTime = DateTime.UtcNow.AddDays(60);
        }

        internal AccessToken(string tokenString, string userId, IEnumerable<string> permissions, DateTime expirationTime)
        {
            TokenString = tokenString;
            UserId = userId;
            Permissions = permissions.ToList();
            ExpirationTime = expirationTime;
        }

        public string TokenString { get; private set; }
        public string UserId { get; private set; }
        public IEnumerable<string> Permissions { get; private set; }
        public DateTime ExpirationTime { get; private set; }
    }

    public static class FB
    {
        /// <summary>The one local user's id.</summary>
        public const string LocalUserId = "100000000000001";

        /// <summary>The user's two local friends: an app request with no `to` list goes to them.</summary>
        static readonly string[] s_LocalFriends = { "100000000000002", "100000000000003" };

        static bool s_Initialized;
        static long s_LastId = 200000000000000;

        public static bool IsInitialized { get { return s_Initialized; } }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null && AccessToken.CurrentAccessToken.ExpirationTime > DateTime.UtcNow; }
        }

        /// <summary>Forgets the init and the token. For tests.</summary>
        public static void Reset()
        {
            s_Initialized = false;
            AccessToken.CurrentAccessToken = null;
            Mobile.ShareDialogMode = ShareDialogMode.AUTOMATIC;
        }

        /// <summary>As the SDK, every call before Init throws.</summary>
        static void CheckInit()
        {
            if (!s_Initialized) throw new NullReferenceException("Facebook object is not yet loaded.  Did you call FB.Init()?");
        }

        static string NewId() { return (++s_LastId).ToString(); }

        static Dictionary<string, object> TokenValues(AccessToken token)
        {
            return new Dictionary<string, object>
            {
                { "access_token", token.TokenString },
                { "user_id", token.UserId },
                { "expiration_timestamp", new DateTimeOffset(token.ExpirationTime).ToUnixTimeSeconds() },
                { "permissions", string.Join(",", token.Permissions) }
            };
        }

        static string TokenFile { get { return Path.Combine(Application.persistentDataPath, "FacebookSession.json"); } }

        /// <summary>Saves the current token, or forgets it when there is none.</summary>
        static void KeepSession()
        {
            if (AccessToken.CurrentAccessToken == null) File.Delete(TokenFile);
            else File.WriteAllText(TokenFile, Json.Serialize(TokenValues(AccessToken.CurrentAccessToken)));
        }

        static Dictionary<string, object> Post() { return new Dictionary<string, object> { { "postId", LocalUserId + "_" + NewId() } }; }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            s_Initialized = true;
            if (AccessToken.CurrentAccessToken == null && File.Exists(TokenFile))
            {
                var kept = (Dictionary<string, object>)Json.Deserialize(File.ReadAllText(TokenFile));
                AccessToken.CurrentAccessToken = new AccessToken((string)kept["access_token"], (string)kept["user_id"],
                    ((string)kept["permissions"]).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries),
                    DateTimeOffset.FromUnixTimeSeconds((long)kept["expiration_timestamp"]).UtcDateTime);
            }
            Debug.Log("FB.Init");
            if (onInitComplete != null) onInitComplete();
        }

        public static void ActivateApp()
        {
            CheckInit();
            Debug.Log("FB.ActivateApp");
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            CheckInit();
            List<string> asked = permissions == null ? new List<string>() : permissions.ToList();
            // The SDK lets the user cancel or decline the login dialog. Here the login always
            // succeeds and grants every permission asked for.
            Engine.NextFrame(() =>
            {
                AccessToken.CurrentAccessToken = new AccessToken(LocalUserId, asked);
                KeepSession();
                Debug.Log("FB: logged in as " + LocalUserId);
                if (callback != null) callback(new Result(TokenValues(AccessToken.CurrentAccessToken)));
            });
        }

        public static void LogOut()
        {
            CheckInit();
            AccessToken.CurrentAccessToken = null;
            KeepSession();
            Debug.Log("FB: logged out");
        }

        /// <summary>A POST creates an object and answers its new id; other queries echo the path.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData)
        {
            CheckInit();
            Debug.Log("FB.API " + method + " " + query);
            Dictionary<string, object> values;
            // The SDK sends a network request to the Graph API. This stub sends nothing and
            // ignores formData. A GET answers only {"path": query} instead of Graph data.
            if (!IsLoggedIn) values = new Dictionary<string, object> { { "error", "An active access token must be used to query information about the current user." } };
            else if (method == HttpMethod.POST) values = new Dictionary<string, object> { { "id", NewId() } };
            else values = new Dictionary<string, object> { { "path", query } };
            if (callback != null) callback(new Result(values));
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null,
            FacebookDelegate<IShareResult> callback = null)
        {
            CheckInit();
            Debug.Log("FB.ShareLink " + contentURL + " \"" + contentTitle + "\"");
            // The SDK shows a share dialog that the user may cancel. Here the share never fails or
            // cancels, and the link fields are only logged.
            if (callback != null) callback(new Result(Post()));
        }

        public static void FeedShare(string toId = "", Uri link = null, string linkName = "", string linkCaption = "", string linkDescription = "",
            Uri picture = null, string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
        {
            CheckInit();
            Debug.Log("FB.FeedShare " + link + " \"" + linkName + "\" picture " + picture);
            // The SDK's feed dialog can be cancelled. This stub always answers with a new post id
            // and ignores toId and mediaSource.
            if (callback != null) callback(new Result(Post()));
        }

        /// <summary>Sent to `to`, or when not given to every friend; "to" answers the ids joined by commas.</summary>
        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null,
            IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "",
            FacebookDelegate<IAppRequestResult> callback = null)
        {
            CheckInit();
            // filters, excludeIds, maxRecipients, data and title are ignored here; the SDK applies
            // them to the request dialog.
            List<string> recipients = (to ?? s_LocalFriends).ToList();
            Debug.Log("FB.AppRequest \"" + message + "\" to " + recipients.Count + " friend(s)");
            var values = new Dictionary<string, object> { { "request", NewId() }, { "to", string.Join(",", recipients) } };
            if (callback != null) callback(new Result(values));
        }

        public static class Mobile
        {
            public static ShareDialogMode ShareDialogMode { get; set; }

            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
            {
                CheckInit();
                Debug.Log("FB.Mobile.AppInvite " + appLinkUrl);
                var values = new Dictionary<string, object>
                {
                    { "didComplete", true }, { "appLinkUrl", appLinkUrl.ToString() }, { "previewImageUrl", previewImageUrl == null ? "" : previewImageUrl.ToString() }
                };
                // didComplete is always true here, and no invite dialog is shown.
                if (callback != null) callback(new Result(values));
            }

            /// <summary>A new token for the same user and permissions becomes the current one.</summary>
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback = null)
            {
                CheckInit();
                AccessToken old = AccessToken.CurrentAccessToken;
                Debug.Log("FB.Mobile.RefreshCurrentAccessToken");
                Dictionary<string, object> values;
                if (old == null) values = new Dictionary<string, object> { { "error", "No current access token" } };
                else
                {
                    AccessToken.CurrentAccessToken = new AccessToken(old.UserId, old.Permissions);
                    KeepSession();
                    values = TokenValues(AccessToken.CurrentAccessToken);
                }
                if (callback != null) callback(new Result(values));
            }
        }
    }
}
