/*
 * Holds a canvas array and a flag; its Unity callbacks have empty bodies.
 */
using UnityEngine;

public class CanvasUpdateDisabler : MonoBehaviour
{

	public Canvas[] Canvases;
    private bool SwitchedOn;

    // Use this for initialization
	void Start () {
	    
	}

    void LateUpdate()
    {
    }

    void Update()
    {
    }
}
