// Stand-in for UnityEngine.KeyCode: the keys the scripts ask for.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }
}
