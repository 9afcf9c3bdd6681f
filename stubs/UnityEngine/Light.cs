// Stand-in for UnityEngine.Light: holds its colour.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public Color color = Color.white;
    }
}
