/*
 * Every Delay seconds, turns to face a random point on the unit circle and instantiates Prefab at
 * the spawner's position and rotation.
 */
using System.Collections;
using UnityEngine;

public class TestProjectilesSpawner : MonoBehaviour
{
    public Transform Prefab;
    public float Delay;

	// Use this for initialization
	void Start () {
	    StartCoroutine(Spawner());
	}

    private IEnumerator Spawner()
    {
        while (true)
        {
            yield return new WaitForSeconds(Delay);
            // The Vector2 becomes a Vector3 with z 0, so the target is a world point on the unit
            // circle in the XY plane.
            transform.LookAt(Random.insideUnitCircle.normalized);
            Instantiate(Prefab, transform.position, transform.rotation);
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
