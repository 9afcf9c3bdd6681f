using UnityEngine;

/// <summary>
/// Both Unity callbacks have empty bodies, so this component does nothing.
/// </summary>
public class WorldReadingTest : MonoBehaviour 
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
