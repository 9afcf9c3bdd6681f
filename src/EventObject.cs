/*
 * Asset-based event channel: code that references the same asset registers parameterless listeners
 * and fires them through a private UnityEvent.
 */
using UnityEngine;
using UnityEngine.Events;

[CreateAssetMenu(menuName = "Game/Utils/Event")]
public class EventObject : ScriptableObject
{
    UnityEvent dispatcher = new UnityEvent();

    public string Description;

    public void AddListener(UnityAction action)
    {
        dispatcher.AddListener(action);
    }
    public void RemoveListener(UnityAction action)
    {
        dispatcher.RemoveListener(action);
    }

    public void Invoke() 
    {
        dispatcher.Invoke();
    }
}
