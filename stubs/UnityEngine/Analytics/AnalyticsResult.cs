// Stand-in for UnityEngine.Analytics.AnalyticsResult: the outcome of an analytics call.
namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok = 0
    }
}
