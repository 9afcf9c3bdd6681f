/*
 * Keeps a static stack of back actions. Enabled handlers push their event and disabled ones remove
 * it. Invoke runs the newest entry, or quits the application when none remain.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
public class EscapeHandler : MonoBehaviour {

	public UnityEvent Callback;
	
    public static List<UnityEvent> CallbackChain = new List<UnityEvent>();

    // Use this for initialization
    void Start () {
	    
	}

    void OnEnable()
    {
        CallbackChain.Add(Callback);
    }

    void OnDisable()
    {
        CallbackChain.Remove(Callback);
    }

    public static void Invoke()
    {
        if (CallbackChain.Count > 0)
        {
            CallbackChain[CallbackChain.Count - 1].Invoke();
        }
        else
        {
            Application.Quit();
        }
    }
}
