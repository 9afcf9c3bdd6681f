/*
 * While enabled, listens on Event and invokes Trigger each time Event fires.
 */
using UnityEngine;
using UnityEngine.Events;

public class EventTrigger : MonoBehaviour
{
	public EventObject Event;
	public UnityEvent Trigger;

	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}

	void OnEnable ()
	{
		Event.AddListener (OnInvoke);
	}

	void OnDisable ()
	{
		Event.RemoveListener (OnInvoke);
	}

	void OnInvoke ()
	{
		Trigger.Invoke ();
	}
}
