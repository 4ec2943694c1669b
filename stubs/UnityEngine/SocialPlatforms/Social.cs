// Stand-in for Unity's social API (UnityEngine.Social, UnityEngine.SocialPlatforms): the calls go
// to the active platform; with none active (Google Play Games not activated yet) the local user
// stays signed out and every report fails.
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string userName { get; }
        string id { get; }
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void Authenticate(ILocalUser user, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    /// <summary>A local user; Authenticate asks the active platform to sign it in.</summary>
    public class LocalUser : ILocalUser
    {
        public string userName { get; set; }
        public string id { get; set; }
        public bool authenticated { get; set; }

        public void Authenticate(Action<bool> callback)
        {
            if (Social.Active != null) Social.Active.Authenticate(this, callback);
            else callback(false);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static readonly ILocalUser s_NoUser = new LocalUser();

        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser { get { return Active != null ? Active.localUser : s_NoUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (Active != null) Active.ReportScore(score, board, callback);
            else callback(false);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (Active != null) Active.ReportProgress(achievementID, progress, callback);
            else callback(false);
        }

        public static void ShowAchievementsUI()
        {
            if (Active != null) Active.ShowAchievementsUI();
            else Debug.Log("Social.ShowAchievementsUI: no social platform is active");
        }
    }
}
