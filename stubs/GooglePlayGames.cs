// Stand-in for Google Play Games: no sign-in service; the account is $PLAY_GAMES_ACCOUNT, if set.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi { }

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled;
        static readonly PlayGamesPlatform instance = new();
        readonly Dictionary<(string, string), long> best = new();
        string account;

        public static void Activate() => Social.Active = instance;

        public ILocalUser localUser => this;
        public bool authenticated => account != null;

        public void Authenticate(Action<bool> callback)
        {
            account = Environment.GetEnvironmentVariable("PLAY_GAMES_ACCOUNT");
            callback(authenticated);
        }

        // Keeps each board's best for the signed-in account.
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated) best[(account, board)] = Math.Max(score, best.GetValueOrDefault((account, board)));
            callback(authenticated);
        }

        /// <summary>
        /// Prints the account's stored best for the board, where the real platform opens its
        /// leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI(string board) =>
            Console.WriteLine($"leaderboard {board}: {account} best {best.GetValueOrDefault((account, board))}");

        public void SignOut() => account = null;
    }
}
