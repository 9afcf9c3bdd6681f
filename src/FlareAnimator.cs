using UnityEngine;

public class FlareAnimator : MonoBehaviour {

	private SgtFlareMesh mesh;
	public float WaveSpeed;
	public float NoiseSpeed;

	// Use this for initialization
	void Start () {
		mesh = GetComponent<SgtFlareMesh>();
	}
	
	// Update is called once per frame
	void Update () {
		if(mesh)
		{
			// Advancing both phases by speed times frame time keeps the flare animation frame-rate
			// independent.
			mesh.WavePhase += WaveSpeed * Time.deltaTime;
			mesh.NoisePhase += NoiseSpeed * Time.deltaTime;
			mesh.UpdateMesh();
			mesh.UpdateApply();
		}
	}
}
