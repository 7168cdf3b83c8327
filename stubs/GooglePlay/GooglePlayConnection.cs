// Stand-in for the Google Play plug-in of Android Native: sign-in, which signs the player in at once and reports it.
using System;

public enum GPConnectionState
{
    STATE_UNCONFIGURED,
    STATE_DISCONNECTED,
    STATE_CONNECTING,
    STATE_CONNECTED
}

public class GooglePlayConnectionResult
{
    public const int SUCCESS = 0;

    private int m_code;

    public GooglePlayConnectionResult(int code)
    {
        m_code = code;
    }

    public int code
    {
        get { return m_code; }
    }

    public bool IsSuccess
    {
        get { return m_code == SUCCESS; }
    }
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    private static GPConnectionState s_state = GPConnectionState.STATE_UNCONFIGURED;

    // The account chosen to sign in with; null signs in with the device's first account.
    internal static string s_defaultAccount;

    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

    public GooglePlayConnection()
    {
        s_state = GPConnectionState.STATE_DISCONNECTED;
    }

    public static GPConnectionState state
    {
        get { return s_state; }
    }

    public void connect()
    {
        connect(s_defaultAccount);
    }

    public void connect(string account)
    {
        if (s_state == GPConnectionState.STATE_CONNECTED || s_state == GPConnectionState.STATE_CONNECTING)
        {
            return;
        }
        // Sign-in completes before this returns and always reports success; the plug-in stays
        // CONNECTING while the player signs in and may report a failure.
        s_state = GPConnectionState.STATE_CONNECTING;

        if (account == null)
        {
            account = GooglePlayManager.instance.deviceGoogleAccountList[0];
        }
        s_defaultAccount = account;
        GooglePlayManager.SignIn(account);
        s_state = GPConnectionState.STATE_CONNECTED;
        Console.WriteLine("Google Play: signed in as " + account);

        if (ActionConnectionResultReceived != null)
        {
            ActionConnectionResultReceived(new GooglePlayConnectionResult(GooglePlayConnectionResult.SUCCESS));
        }
    }

    public void disconnect()
    {
        if (s_state != GPConnectionState.STATE_CONNECTED)
        {
            return;
        }
        GooglePlayManager.SignIn(null);
        s_state = GPConnectionState.STATE_DISCONNECTED;
        Console.WriteLine("Google Play: signed out");
    }
}
