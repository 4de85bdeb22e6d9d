// Stand-in for the Play Games Services sign-in and leaderboard plug-in: each call prints what the
// game asked for, and each leaderboard keeps the best score submitted to it. No network.
using System;
using System.Collections.Generic;

public enum GPGLeaderboardTimeScope
{
    GPGLeaderboardTimeScopeAllTime
}

public static class PlayGameServices
{
    static readonly Dictionary<string, long> best = new Dictionary<string, long>();

    public static void enableDebugLog(bool enabled)
    {
    }

    public static void init(string clientId, bool requestAppState, bool fetchMetadata, bool pauseWhileShowing)
    {
        Console.WriteLine("Play Games: set up");
    }

    public static void authenticate()
    {
        Console.WriteLine("Play Games: signed in");
    }

    public static void submitScore(string leaderboardId, long score)
    {
        // Keeps the larger score; real leaderboards can rank lower scores better.
        best[leaderboardId] = Math.Max(score, best.GetValueOrDefault(leaderboardId));
        Console.WriteLine("Play Games: score " + score + " submitted");
    }

    public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope)
    {
        Console.WriteLine("Play Games: leaderboard " + leaderboardId + ", best " + best.GetValueOrDefault(leaderboardId));
    }
}
