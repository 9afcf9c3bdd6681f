// Stand-in for UnityEngine.UI.ColorBlock: a control's tints by state.
using System;

namespace UnityEngine.UI
{
    /// <summary>
    /// Holds only normal and disabled tints, while Unity's ColorBlock also has highlighted, pressed
    /// and selected tints, a multiplier and fade duration.
    /// </summary>
    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor;
        public Color disabledColor;

        public static ColorBlock defaultColorBlock
        {
            get { return new ColorBlock { normalColor = Color.white, disabledColor = new Color(0.784f, 0.784f, 0.784f, 0.502f) }; }
        }
    }
}
