// Stand-in for UnityEngine.Canvas: a screen-space canvas covering the whole screen.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public float scaleFactor = 1f;

        public Rect pixelRect
        {
            get { return new Rect(0f, 0f, Screen.width, Screen.height); }
        }
    }
}
