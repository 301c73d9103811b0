// Stand-in for the Google Play Games sign-in service, which can't be reached here: no account
// can sign in, so Authenticate always answers false.
using System;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;

        /// <summary>There once Activate has run.</summary>
        public static PlayGamesPlatform Instance { get; private set; }

        public static PlayGamesPlatform Activate()
        {
            return Instance = Instance ?? new PlayGamesPlatform();
        }

        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("Google Play Games stand-in: " + BasicApi.SignInStatus.Canceled + ", no account can sign in here");
            callback(false);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum SignInStatus { Canceled }
}
