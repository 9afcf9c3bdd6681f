/*
 * Caches the Image on this object and shader property IDs for a ring effect's inside, outside and
 * ring colours, range bounds and centre. The IDs are looked up once in Start; Update does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialRingAnimator : MonoBehaviour
{
    int ColorInsideID;
    int ColorOutsideID;
    int ColorRingID;
    int RingMinRangeID;
    int RingMaxRangeID;
    int RingCentreID;

    public Material material;
    public Color Inside;
    public Color Outside;
    public Color Ring;
    public float Min;
    public float Max;
    public Vector3 Center;

    Image image;

    // Use this for initialization
    void Start()
    {
        image = GetComponent<Image>();

        ColorInsideID = Shader.PropertyToID("_ColorInside");
        ColorOutsideID = Shader.PropertyToID("_ColorOutside");
        ColorRingID = Shader.PropertyToID("_ColorRing");
        RingMinRangeID = Shader.PropertyToID("RingMinRangeID");
        RingMaxRangeID = Shader.PropertyToID("RingMaxRangeID");
        // Each ID comes from the exact string given here, so it matches only a shader property
        // with that same name.
        RingCentreID = Shader.PropertyToID("_RingCente");
    }

    // Update is called once per frame
    void Update()
    {
    }
}
