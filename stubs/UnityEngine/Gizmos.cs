// Stand-in for UnityEngine.Gizmos: editor debug drawing, which draws nothing here.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }
}
