// Stand-in for UnityEngine.Shader: numbers shader property names.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static Dictionary<string, int> s_Ids = new Dictionary<string, int>();

        public static int PropertyToID(string name)
        {
            if (!s_Ids.TryGetValue(name, out int id))
                s_Ids[name] = id = s_Ids.Count + 1;
            return id;
        }
    }
}
