// Stand-in for UnityEngine.Material: holds the textures set on it by property name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

        public void SetTexture(string name, Texture value)
        {
            m_Textures[name] = value;
        }
    }
}
