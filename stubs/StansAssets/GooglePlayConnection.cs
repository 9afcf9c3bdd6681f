// Stand-in for Stan's Assets' GooglePlayConnection: the device's player is signed in at the start
// and stays signed out once SignOut is called.
using SA.Common.Pattern;

public class GooglePlayConnection : Singleton<GooglePlayConnection>
{
    bool signedIn = true;

    public bool IsConnected
    {
        get { return signedIn; }
    }

    public void SignOut()
    {
        signedIn = false;
    }
}
