/*
 * Holds scene-wide Transform anchors and a canvas raycaster, reached through a lazily cached
 * static Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneRoot : MonoBehaviour {
    static SceneRoot _instance;
    
	public Transform Shots;    
	public Transform Ships;    
	public Transform AudioSources;
    public Transform Effects;
    public Transform Background;
    public Transform Explosions;
    public GraphicRaycaster CanvasRaycaster;

    public static SceneRoot Instance {
        get {
            if (_instance == null) {
                // Found by the GameObject name "__ROOT__" on first access, and looked up again
                // whenever the cached reference compares equal to null.
                _instance = GameObject.Find("__ROOT__").GetComponent<SceneRoot>();
            }
            return _instance;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
