// Stand-in for UnityEngine.WWW: reads a local file at once (the scripts use it on Android only).
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        string m_Text;

        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            m_Text = File.Exists(path) ? File.ReadAllText(path) : "";
        }

        public bool isDone { get { return true; } }

        public float progress { get { return 1f; } }

        public string text { get { return m_Text; } }

        // The file was read whole at construction, so nothing is held to release.
        public void Dispose()
        {
        }
    }
}
