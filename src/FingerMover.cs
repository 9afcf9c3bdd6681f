using UnityEngine;

public class FingerMover : MonoBehaviour
{
    public float speed;
    public float amplitude;
    Vector3 pos = Vector3.zero;

	// Use this for initialization
	void Start()
    {

	}

    // Update is called once per frame
    void Update()
    {
        // Only y is set, so x and z stay zero; unscaled time keeps the bob running while the game
        // is paused.
        pos.y = Mathf.Sin(Time.unscaledTime * speed) * amplitude;
        this.transform.localPosition = pos;
    }
}
