// Stand-in for Cinemachine's CinemachineVirtualCamera: holds its priority and its body component.
using System.Collections.Generic;
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public int Priority = 10;

        List<CinemachineComponentBase> pipeline = new List<CinemachineComponentBase>();

        /// <summary>The camera's component of type T, made on first request.</summary>
        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase, new()
        {
            foreach (CinemachineComponentBase c in pipeline)
                if (c is T found)
                    return found;
            T made = new T();
            pipeline.Add(made);
            return made;
        }
    }
}
