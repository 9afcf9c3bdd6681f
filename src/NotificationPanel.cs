/*
 * Keeps one notification queue per priority and gives non-empty queues free on-screen placements.
 * Player level-ups and notifications added by other code enter these queues. AddNotification and
 * RemoveNotification call RecalcPlaces only when a queue turns non-empty or empty. RecalcPlaces
 * releases placements whose queues emptied, hands free ones to waiting queues and moves the
 * boss-item arrival anchor with them. Every method except Update and OnDestroy calls Init first,
 * so the queues exist whichever caller runs before Start.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogicEngine;

public class NotificationPanel : MonoBehaviour
{
	private static NotificationPanel _instance;
	public static NotificationPanel Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<NotificationPanel>();
			}

			return _instance;
		}
	}

	/// <summary>
	/// Indexed by the integer value of Notification.Priority; Init builds four entries, so a
	/// priority outside 0 to 3 would index past the array.
	/// </summary>
	private NotificationQueue[] Queues;

	public NotificationQueue[] QueueConfig;
	public NotificationPlacement[] Places;
	public UIParticleArriveHandler BossArrivHandler;

	private void Start()
	{
		Init();
	}

	private void OnDestroy()
	{
		Engine.Instance.Player.dispatcher.RemoveListener(PlayerEventsHandler);
		Engine.Instance.dispatcher.RemoveListener(EngineEventsHandler);
	}

    //Be run twise - because for Start() neeed because game inits at menu and for Save() need otherwise game crashes
    private bool isInited = false;
	private void Init()
	{
		if (isInited)
		{
			return;
		}

		Engine.Instance.Player.dispatcher.AddListener(PlayerEventsHandler);
		Engine.Instance.dispatcher.AddListener(EngineEventsHandler);

		Queues = new NotificationQueue[4];
		for (int i = 0; i < Queues.Length; i++)
		{
			Queues[i] = new NotificationQueue();
			Queues[i].Priority = (Notification.Priority)i;
			// QueueConfig[0] supplies a default sprite, so QueueConfig needs at least one entry;
			// the loop below overrides it per configured priority.
			Queues[i].QueueSprite = QueueConfig[0].QueueSprite;
		}

		foreach (var queue in QueueConfig)
		{
			Queues[(int)queue.Priority].QueueSprite = queue.QueueSprite;
		}

		isInited = true;
	}

	private void Update()
	{
		
	}

    private void EngineEventsHandler(int e)
    {
		Init();
		Engine.EventTypes eventType = (Engine.EventTypes)e;
		switch (eventType)
		{
			case Engine.EventTypes.Prestige_EnterState:
				// Entering prestige discards pending boss-item notifications, then RecalcPlaces
				// frees the placement they held.
				Queues[(int)Notification.Priority.BossItem].queue.Clear();
				RecalcPlaces();
				break;
		}
    }

	private void PlayerEventsHandler(int type)
	{
		Init();
		PlayerActor.EventTypes eventType = (PlayerActor.EventTypes)type;

		switch (eventType)
		{
			case PlayerActor.EventTypes.LevelUp:
				LevelUpNotification notification = new LevelUpNotification();

				notification.reward = Engine.Instance.Player.GetLevelUpReward();
				AddNotification(notification);
				break;
		}
	}

    public BossItemNotification GetBossItemNotification(InventoryItem item)
    {
		Init();
		foreach (var notification in Queues[(int)Notification.Priority.BossItem].queue)
		{
			BossItemNotification bossNotification = notification as BossItemNotification;
			// Arrived notifications for the same item are skipped; the cast assumes every entry in
			// this queue is a BossItemNotification.
			if (bossNotification.Item == item && bossNotification.Arrived == false)
			{
				return bossNotification;
			}
		}
		return null;
    }

	void RecalcPlaces()
	{
		Init();
		List<NotificationPlacement> freePlaces = new List<NotificationPlacement>();
		foreach (var place in Places)
		{
			// A placement whose queue emptied is released; for the boss-item queue, arrivals fall
			// back to the panel's own transform.
			if (place.WorkQueue != null && place.WorkQueue.queue.Count == 0)
			{
				if (place.WorkQueue.Priority == Notification.Priority.BossItem)
				{
					BossArrivHandler.ArriveAnchor = transform as RectTransform;
				}
				place.WorkQueue.itsPlace = null;
				place.DropQueue();
			}
				
			if (place.WorkQueue == null)
			{
				// freePlaces collects the places with no queue, which are the free
				// slots.
				freePlaces.Add(place);
			}
		}

		if (freePlaces.Count > 0)
		{
			// Queues are visited in index order, so lower priority values claim free placements
			// first.
			foreach (var queue in Queues)
			{
				if (queue.queue.Count > 0 && queue.itsPlace == null)
				{
					queue.itsPlace = freePlaces[0];
					queue.itsPlace.Init(queue);

					if (queue.Priority == Notification.Priority.BossItem)
					{
						BossArrivHandler.ArriveAnchor = queue.itsPlace.transform as RectTransform;
					}

					GUIAudioManager.Instance.Play(GUIAudioManager.Instance.NewNotification, GUIAudioManager.Chanel.Congratulations);

					freePlaces.RemoveAt(0);
					if (freePlaces.Count == 0)
					{
						break;
					}
				}
			}
		}
	}

	public void AddNotification(Notification notification)
	{
		Init();
		Queues[(int)notification.priority].queue.Add(notification);
		// Only the change from empty to one entry alters which queues need a placement, so later
		// additions skip recalculation.
		if (Queues[(int)notification.priority].queue.Count == 1)
		{
			RecalcPlaces();
		}
	}

	public void RemoveNotification(Notification notification)
	{
		Init();
		Queues[(int)notification.priority].queue.Remove(notification);
		if (Queues[(int)notification.priority].queue.Count == 0)
		{
			RecalcPlaces();
		}
	}

	public int GetQueueLenth(Notification.Priority type)
	{
		Init();
		return Queues[(int)type].queue.Count;
	}

	public NotificationQueue GetQueue(Notification.Priority type)
	{
		Init();
		return Queues[(int)type];
	}

	//------- SAVE/LOAD ---------
	public void Save(ref SaveDesc save)
	{
		Init();
		foreach (var notification in GetQueue(Notification.Priority.BossItem).queue)
		{
			BossItemNotification bossNotification = notification as BossItemNotification;
			
			save.BossItemNotifications.Add(bossNotification.Item.ToSaveDesc());
		}

		foreach (var notification in GetQueue(Notification.Priority.LevelUp).queue)
		{
			LevelUpNotification levelUpNotification = notification as LevelUpNotification;

			save.LevelUpNotifications.Add(levelUpNotification.reward);
		}
	}

	private void DropQueues()
	{
		Init();
		foreach (var queue in Queues)
		{
			while (queue.queue.Count > 0)
			{
				// Each removal shrinks the list, so the loop ends when the queue is empty, and
				// that last removal frees its placement.
				RemoveNotification(queue.queue[0]);
			}
		}
	}

	public void Load(SaveDesc save)
	{
		Init();
		foreach (var reward in save.LevelUpNotifications)
		{
			LevelUpNotification notification = new LevelUpNotification();
			notification.reward = reward;
			AddNotification(notification);
		}

		foreach (var itemDesc in save.BossItemNotifications)
		{
			InventoryItem notItem = new InventoryItem(itemDesc);
			var boss = new BossItemNotification(notItem);
			// Restored boss items count as arrived, so GetBossItemNotification never returns them.
			boss.Arrived = true;
			AddNotification(boss);
		}
	}
}
