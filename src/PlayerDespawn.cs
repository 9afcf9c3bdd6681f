/*
 * Pooled component that hides its GameObject when the bound PlayerActor reports death; Init binds
 * to the actor in the descriptor, and pool despawn unbinds it so a reused instance starts without
 * a listener.
 */
using GameLogicEngine;
using UnityEngine;

public class PlayerDespawn : MonoBehaviour, IFastPoolItem {
    private PlayerActor player;

    public Transform[] ExplosionPrefab;
    public AudioClipDesriptor ExplosionSFX;
    private RND rnd = new RND();
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnSpawned()
    {

    }

    public void OnDespawned()
    {
        if (player != null)
        {
            player.dispatcher.RemoveListener(PlayerEventsHandler);
        }
        player = null;
    }

    void Init(GLEDescriptor desc)
    {
        // Any other gle_object type leaves player null and nothing subscribed.
        player = desc.gle_object as PlayerActor;
        if (player != null)
        {
            player.dispatcher.AddListener(PlayerEventsHandler);
        }
    }

    void PlayerEventsHandler(int event_type)
    {
        switch ((PlayerActor.EventTypes)event_type)
        {
            case PlayerActor.EventTypes.Died:
                gameObject.SetActive(false);
                break;

            case PlayerActor.EventTypes.Despawn:
                // Despawn is only logged as an error.
                Debug.LogError("Не обработанная ситуация!");
                break;
        }
    }

    public void OnFastInstantiate(FastPool pool)
    {
        OnSpawned();
    }

    /// <summary>
    /// Routes pool destruction through OnDespawned.
    /// </summary>
    public void OnFastDestroy()
    {
        OnDespawned();
    }
}
