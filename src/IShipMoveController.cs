using GameLogicEngine;
using MEC;
using UnityEngine;

public class IShipMoveController : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
