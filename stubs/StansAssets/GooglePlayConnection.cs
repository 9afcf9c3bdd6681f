// Stand-in for Stan's Assets' GooglePlayConnection: never signed in.
using SA.Common.Pattern;

public class GooglePlayConnection : Singleton<GooglePlayConnection>
{
    public bool IsConnected
    {
        get { return false; }
    }

    public void SignOut()
    {
    }
}
