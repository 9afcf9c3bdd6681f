// Stand-in for UnityEngine.AsyncOperation: an operation that is already done.
namespace UnityEngine
{
    public class AsyncOperation
    {
    }
}
