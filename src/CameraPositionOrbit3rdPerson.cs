/*
 * Keeps a Cinemachine virtual camera's transposer offset pointing from LookAtPoint toward
 * BasePoint at length Distance, with the height fixed at Height.
 */
using UnityEngine;
using Cinemachine;

public class CameraPositionOrbit3rdPerson : MonoBehaviour
{
    public Transform BasePoint;
    public Transform LookAtPoint;

    public CinemachineVirtualCamera Camera;

    public float Distance;
    public float Height;

	// Используется для расчета положения
	private CinemachineTransposer transposer;

    // Use this for initialization
    void Start()
    {
	    if (Camera != null)
		{
			transposer = Camera.GetCinemachineComponent<CinemachineTransposer>();
		}
    }

    // Update is called once per frame
    void Update()
    {
        if (BasePoint != null && LookAtPoint != null && Camera != null && transposer != null)
        {
            Vector3 vectorN = (BasePoint.position - LookAtPoint.position).normalized;
            Vector3 vectorNd = vectorN * Distance;
            
			// Height replaces the y of the scaled direction rather than adding to it. For example,
			// BasePoint (0,0,10), LookAtPoint at the origin, Distance 5 and Height 2 give an
			// offset of (0,2,5).
			vectorNd.y = Height;
			
			transposer.m_FollowOffset = vectorNd;
        }
    }
}
