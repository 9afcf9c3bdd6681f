/*
 * Binds a button slot to one notification queue, showing the queue's sprite and handing clicks to
 * the first notification in it. Queues of BossItem priority start hidden and non-interactive;
 * Update then shows them once more than one notification is waiting or the first has arrived. The
 * Rays object follows whether the icon is shown.
 */
using GameLogicEngine;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class NotificationQueue
{
    public Notification.Priority Priority;
    public Sprite QueueSprite;
    [HideInInspector]
    public List<Notification> queue = new List<Notification>();

    [HideInInspector]
    public NotificationPlacement itsPlace;
    
}

public class NotificationPlacement : MonoBehaviour
{
    Image icon = null;
    Button button = null;

    [HideInInspector]
    public NotificationQueue WorkQueue = null;

    public GameObject Rays;

    // Use this for initialization
    void Start ()
    {
        InitObject();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (WorkQueue != null &&
            WorkQueue.Priority == Notification.Priority.BossItem)
        {
            InitObject();
            // The head entry is cast to BossItemNotification, so a bound BossItem queue is
            // expected to be non-empty and hold that type.
            bool count_more_then_1 = WorkQueue.queue.Count > 1;
            bool fully_arrived = (WorkQueue.queue[0] as BossItemNotification).Arrived;
            bool enable_flag = (count_more_then_1 || fully_arrived);
            icon.enabled = enable_flag;
            button.interactable = enable_flag;
            UpdateRays();

        }
    }

    private void InitObject()
    {
        // Both components are cached together, keyed on button, so Init or DropQueue can run
        // before Start.
        if (button == null)
        {
            icon = GetComponent<Image>();
            button = GetComponent<Button>();
        }
    }

    public void Init(NotificationQueue queue)
    {
        InitObject();

        WorkQueue = queue;
        // Without a sprite the queue is still recorded but the slot keeps its previous look and
        // interactivity.
        if (WorkQueue.QueueSprite != null)
        {
            icon.sprite = WorkQueue.QueueSprite;
            icon.enabled = (WorkQueue.Priority != Notification.Priority.BossItem);
            UpdateRays();
            button.interactable = (WorkQueue.Priority != Notification.Priority.BossItem);
        }
    }

    public void DropQueue()
    {
        InitObject();

        WorkQueue = null;
        button.interactable = false;
        icon.enabled = false;
        UpdateRays();
    }

    private void UpdateRays()
    {
        Rays.SetActive(icon.enabled);
    }

    // Handle click
    public void OnClick()
    {
        // Assumes a bound, non-empty queue; DropQueue makes the button non-interactive so an
        // unbound slot cannot be clicked.
        WorkQueue.queue[0].OnTake(WorkQueue);
    }
}
