/*
 * Persists across scene loads and keeps the screen awake. It ends the stats session when the app
 * pauses, adds OnEscapeEvent to EscapeHandler's chain and calls EscapeHandler.Invoke on every
 * Escape press.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ApplicationController : MonoBehaviour 
{
	public UnityEvent OnEscapeEvent;

	void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		DontDestroyOnLoad (gameObject);
		EscapeHandler.CallbackChain.Add (OnEscapeEvent);
	}

	void OnApplicationPause (bool pause)
	{
		if (pause) {
			StatEngine.Instance.SessionEnd (false);

		}
	}



	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			EscapeHandler.Invoke ();
		}
	}
}
