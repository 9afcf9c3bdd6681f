using UnityEngine;

/// <summary>
/// Only a marker component; ShipRoot collects these as aim sockets.
/// </summary>
public class SocketAutoAim : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
