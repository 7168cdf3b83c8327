// Stand-in for the Google Play plug-in of Android Native: forgetting the account chosen for sign-in.
public class GooglePlusAPI : SA_Singleton<GooglePlusAPI>
{
    public void ClearDefaultAccount()
    {
        GooglePlayConnection.s_defaultAccount = null;
    }
}
