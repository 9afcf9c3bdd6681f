/*
 * Tracks the debris that enters its trigger. Each frame while the parent ShipRoot is InWarp, it
 * pulls those pieces toward this transform through Debris.Magnet. Disabling it clears the tracked
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebrisForce : MonoBehaviour {
    private ShipRoot root;
    public float Range;
    public float Force;
    private List<Debris> DebrisInRange = new List<Debris>(100);

	// Use this for initialization
	void Start () {
        root = GetComponentInParent<ShipRoot>();
	}
	
	// Update is called once per frame
	void Update () {
        // root is looked up once in Start; if no ShipRoot parent is found, nothing is ever pulled.
        if(DebrisInRange.Count > 0 && root != null && root.CurrentState == ShipRoot.ShipStates.InWarp)
        {
            Debris.Magnet(DebrisInRange, Force, transform.position, Range);
        }
	}

    void OnDisable()
    {
        DebrisInRange.Clear();
    }

    void OnTriggerEnter(Collider other)
    {
        // Only colliders that carry a Debris are tracked.
        Debris debris = other.gameObject.GetComponent<Debris>();
        if (debris != null)
        {
            DebrisInRange.Add(debris);
        }
    }

    void OnTriggerExit(Collider other)
    {
        DebrisInRange.Remove(other.gameObject.GetComponent<Debris>());
    }
}
