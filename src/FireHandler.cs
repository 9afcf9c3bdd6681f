/*
 * Relays attack events from the GLEObject bound in Init to the ship's action controllers, and for
 * main attacks also points the ship's movement at the target. Stun stops relaying until a set
 * time. Pool instantiation clears the stun, and pool destruction unbinds the listener.
 */
using UnityEngine;

public class FireHandler : MonoBehaviour, IFastPoolItem
{
	ShipRoot root;
	GameLogicEngine.GLEBase GLEObject;
	float StunEffectEnd;

	void Start()
	{
		root = GetComponent<ShipRoot> ();
	}

	void Update ()
	{
	}

	void OnSpawned()
	{
		StunEffectEnd = 0;
	}

	void OnDespawned()
	{
		if (GLEObject != null)
		{
			GLEObject.AttackDispatcher.RemoveListener (AttackEventsHandler);
		}
		GLEObject = null;
	}

	void Init(GLEDescriptor desc)
	{
		GLEObject = desc.gle_object;
		if (GLEObject != null)
		{
			GLEObject.AttackDispatcher.AddListener (AttackEventsHandler);
		}
	}

	void AttackEventsHandler(GameLogicEngine.AttackDescriptor event_data)
	{
		// Stun(2) at time 10 sets the end to 12, so events are ignored until then.
		bool isStunned = (StunEffectEnd > (Time.time));
		if (enabled && 
			!isStunned &&
			(root.action_controllers != null))
		{
			root.action_controllers.FireOnce (event_data);
            // Only MainAttack events retarget movement.
            if (event_data.Type == GameLogicEngine.AttackDescriptor.AttackType.MainAttack)
			{
				root.MovingController.SetTarget (event_data.TargetRoot.transform);
            }
		}
	}

	public void OnFastInstantiate(FastPool pool)
	{
		OnSpawned();
	}

	public void OnFastDestroy()
	{
		OnDespawned();
	}

	public void Stun(float duration)
	{
		StunEffectEnd = Time.time + duration;
	}
}
