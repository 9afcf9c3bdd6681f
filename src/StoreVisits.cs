using UnityEngine;

/// <summary>
/// Counts one store visit each time this object is enabled.
/// </summary>
public class StoreVisits : MonoBehaviour {

    double payments = 0;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnEnable()
    {
        StatEngine.Instance.UserParamIncrement("Store visits", 1);
    }

}
