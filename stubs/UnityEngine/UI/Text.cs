// Stand-in for UnityEngine.UI.Text: holds the string it shows.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text = "";
    }
}
