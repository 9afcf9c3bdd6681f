// Stand-in for UnityEngine.SceneManagement.Scene: the loaded scene and its root objects.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; }

        internal Scene(int buildIndex)
        {
            this.buildIndex = buildIndex;
        }

        /// <summary>The live root objects not kept by DontDestroyOnLoad, in creation order.</summary>
        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in Loop.gameObjects.ToArray())
                if (!go.m_Destroyed && go.transform.parent == null && !go.dontDestroyOnLoad)
                    roots.Add(go);
            return roots.ToArray();
        }
    }
}
