// Stand-in for UnityEngine.Advertisements.ShowResult: how an ad ended.
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed = 0,
        Skipped = 1,
        Finished = 2
    }
}
