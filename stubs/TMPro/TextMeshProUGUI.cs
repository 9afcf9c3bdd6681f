// Stand-in for TextMesh Pro's TextMeshProUGUI: a UI text component that holds its text, colour and size.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;
        public Color color = Color.white;
        public float fontSize = 36f;
    }
}
