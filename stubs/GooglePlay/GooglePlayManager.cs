// Stand-in for the Google Play plug-in of Android Native: the signed-in player and leaderboards that keep each board's best score.
using System;
using System.Collections.Generic;

public class GooglePlayerTemplate
{
    private string m_name;

    public GooglePlayerTemplate(string name)
    {
        m_name = name;
    }

    public string name
    {
        get { return m_name; }
    }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    private static GooglePlayerTemplate s_player;
    private static string s_loadedAuthToken = string.Empty;
    // The Google accounts on the stand-in device.
    private static List<string> s_deviceAccounts = new List<string> { "player@example.com" };
    // Each board's best score and the name of the player who sent it.
    private static Dictionary<string, long> s_bestScores = new Dictionary<string, long>();
    private static Dictionary<string, string> s_bestNames = new Dictionary<string, string>();

#pragma warning disable CS0067 // raised by loading a token and the device's accounts, which the game never asks for
    public static event Action<string> ActionOAuthTokenLoaded;
    public static event Action<List<string>> ActionAvailableDeviceAccountsLoaded;
#pragma warning restore CS0067

    // The signed-in player, or null.
    public GooglePlayerTemplate player
    {
        get { return s_player; }
    }

    public string loadedAuthToken
    {
        get { return s_loadedAuthToken; }
    }

    public List<string> deviceGoogleAccountList
    {
        get { return s_deviceAccounts; }
    }

    internal static void SignIn(string account)
    {
        if (account == null)
        {
            s_player = null;
            return;
        }
        int at = account.IndexOf('@');
        s_player = new GooglePlayerTemplate(at > 0 ? account.Substring(0, at) : account);
    }

    public void SubmitScoreById(string leaderboardId, long score)
    {
        // Only a signed-in player's score reaches a board.
        if (s_player == null)
        {
            return;
        }
        long best;
        if (!s_bestScores.TryGetValue(leaderboardId, out best) || score > best)
        {
            s_bestScores[leaderboardId] = score;
            s_bestNames[leaderboardId] = s_player.name;
        }
    }

    public void ShowLeaderBoardById(string leaderboardId)
    {
        long best;
        if (s_bestScores.TryGetValue(leaderboardId, out best))
        {
            Console.WriteLine("Leaderboard " + leaderboardId + ": 1. " + s_bestNames[leaderboardId] + " " + best);
        }
        else
        {
            Console.WriteLine("Leaderboard " + leaderboardId + ": no scores");
        }
    }
}
