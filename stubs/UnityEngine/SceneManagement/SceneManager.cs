// Stand-in for UnityEngine.SceneManagement.SceneManager: scenes are builders registered by build index.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static Dictionary<int, Action> s_Builders = new Dictionary<int, Action>();
        static int s_Pending = -1;
        static int s_Active = -1;

        public static void RegisterScene(int buildIndex, Action build)
        {
            s_Builders[buildIndex] = build;
        }

        /// <summary>Destroys every root object not kept by DontDestroyOnLoad, then runs the scene's builder; during a frame, at its end.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (!s_Builders.ContainsKey(sceneBuildIndex))
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been registered.");
                return;
            }
            s_Pending = sceneBuildIndex;
            if (!Loop.inFrame)
                LoadPending();
        }

        internal static void LoadPending()
        {
            if (s_Pending < 0)
                return;
            int index = s_Pending;
            s_Pending = -1;
            foreach (GameObject root in GetActiveScene().GetRootGameObjects())
                Object.DestroyImmediate(root);
            s_Active = index;
            s_Builders[index]();
        }

        public static Scene GetActiveScene()
        {
            return new Scene(s_Active);
        }
    }
}
