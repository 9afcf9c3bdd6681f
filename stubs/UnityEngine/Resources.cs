// Stand-in for UnityEngine.Resources: nothing is loaded, so nothing is unloaded.
namespace UnityEngine
{
    public static class Resources
    {
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }
    }
}
