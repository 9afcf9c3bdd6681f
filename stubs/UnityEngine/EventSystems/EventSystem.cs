// Stand-in for UnityEngine.EventSystems.EventSystem: finds the UI graphics under a screen point.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        /// <summary>The last enabled event system.</summary>
        public static EventSystem current { get; set; } = null;

        void OnEnable()
        {
            current = this;
        }

        void OnDisable()
        {
            if (current == this)
                current = null;
        }

        /// <summary>Every enabled graphic under the point, on an enabled canvas with a GraphicRaycaster, that no ICanvasRaycastFilter above it refuses; topmost first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (Graphic g in FindObjectsOfType<Graphic>())
            {
                Canvas canvas = g.GetComponentInParent<Canvas>();
                GraphicRaycaster raycaster = canvas != null ? canvas.GetComponent<GraphicRaycaster>() : null;
                if (!g.enabled || canvas == null || !canvas.enabled || raycaster == null || !raycaster.enabled)
                    continue;
                if (!(g.transform is RectTransform rt) || !RectTransformUtility.RectangleContainsScreenPoint(rt, eventData.position) || Refused(g.transform, eventData.position))
                    continue;
                raycastResults.Insert(0, new RaycastResult { gameObject = g.gameObject });
            }
        }

        static bool Refused(Transform t, Vector2 position)
        {
            for (; t != null; t = t.parent)
                foreach (Component c in t.gameObject.components)
                    if (c is ICanvasRaycastFilter filter && c is Behaviour b && b.enabled && !filter.IsRaycastLocationValid(position, null))
                        return true;
            return false;
        }
    }
}
