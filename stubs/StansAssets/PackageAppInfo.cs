// Stand-in for Stan's Assets' PackageAppInfo: the installed package's details.
public class PackageAppInfo
{
    public string versionName = string.Empty;
    public string versionCode = string.Empty;
    public string packageName = string.Empty;
    public long lastUpdateTime;
    public string sharedUserId = string.Empty;
    public string sharedUserLabel = string.Empty;
}
