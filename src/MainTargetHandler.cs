using UnityEngine;
using GameLogicEngine;

public class MainTargetHandler : MonoBehaviour {
    private DamageApplyer da;

	// Use this for initialization
	void Start () {
        da = GetComponent<DamageApplyer>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnMouseDown()
    {
        // Clicks on actors that are not enemies, or objects without a DamageApplyer, never change
        // the target.
        if (da != null && da.actor is GameLogicEngine.Enemy)
        {
            Engine.Instance.ChangeMainTarget(da.actor as GameLogicEngine.Enemy);
        }
    }
}
