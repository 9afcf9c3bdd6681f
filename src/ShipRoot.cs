/*
 * Collects a ship's component handles from its own object and children once, lazily, and switches
 * the ship between battle and warp. Battle enables the damage, movement, firing and ability
 * components and moves escort ships into the scene's ship container; warp disables them and
 * parents escorts back to their anchors. Escorts take anchors in list order, wrapping around the
 * anchor array.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShipRoot : MonoBehaviour
{
    public enum ShipStates
    { 
        Battle,
        InWarp,
        Maintenance

    }
    [HideInInspector]
    public ShipActionBaseBehaviour action_controllers;
    [HideInInspector]
    public Forge3D.Forcefield_Mobile Forcefield;
    [HideInInspector]
    public DamageApplyer DamageController;
    [HideInInspector]
    public ShipMovementController MovingController;
    [HideInInspector]
    public TargetHandler[] target_offsets;
    [HideInInspector]
    public SocketAutoAim[] sockets;
    [HideInInspector]
    public AbilityController abilities;
    [HideInInspector]
    public FireHandler fire_handler;
    [HideInInspector]
    private bool isInited = false;
    /// <summary>
    /// GetPosition reports this instead of the transform whenever the ship is not in battle.
    /// </summary>
    [HideInInspector]
    public Vector3 WarpInPosition;
    public ShipStates CurrentState;

    public Transform WarpInEffectPrefab;
    public Transform WarpOutEffectPrefab;

    [SerializeField]
    MinionRole Role;

    public Transform[] EscortShipsAnchors;
    //что бы дочерние корабли пришвартовались к корпусу 
    public List<ME_EscortShipsFollow> EscortShips;

    void Start()
    {
        InitRoot();
    }


    public MinionRole GetRole()
    {
        return Role;
    }

    public void InitRoot()
    {
        // Each public accessor calls this first, so they work even when used before Start; the
        // flag makes repeat calls return at once.
        if (isInited == true)
            return;
        
       action_controllers = GetComponentInChildren<ShipActionBaseBehaviour>();
       Forcefield = GetComponentInChildren<Forge3D.Forcefield_Mobile>();
       DamageController = GetComponentInChildren<DamageApplyer>();
       // Looked up on this object only, not its children, and handed this root at once, so the
       // root object must carry the movement controller.
       MovingController = GetComponent<ShipMovementController>();
       MovingController.SetRoot(this);
       target_offsets = GetComponentsInChildren<TargetHandler>();
       sockets = GetComponentsInChildren<SocketAutoAim>();
       abilities = GetComponentInChildren<AbilityController>();
       fire_handler = GetComponentInChildren<FireHandler>();

       isInited = true;
    }

    public TargetHandler GetTargetOffset(int id)
    {
        InitRoot();
        // Wraps the id over the handlers: id 5 with 3 handlers picks index 2.
        return target_offsets[id % target_offsets.Length];
    }

    public void SetState(ShipStates state)
    {
        this.InitRoot();
        // Maintenance has no case here, so requesting it leaves components, escorts and
        // CurrentState unchanged.
        switch (state)
        {
            case ShipStates.Battle:
                this.DamageController.enabled = true;
                this.MovingController.enabled = true;
                this.fire_handler.enabled = true;

                // Abilities are optional here; the damage, movement and firing handles are used
                // without a null check.
                if(this.abilities)
                  this.abilities.enabled = true;

                this.CurrentState = ShipRoot.ShipStates.Battle;

                for(int i = 0; i < EscortShips.Count; ++i)
                {
                    var Ship = EscortShips[i];
                    Ship.transform.SetParent(SceneRoot.Instance.Ships);
                    Ship.enabled = true;
                }

                break;
            case ShipStates.InWarp:
                this.DamageController.enabled = false;
                this.MovingController.enabled = false;
                this.fire_handler.enabled = false;

                if (this.abilities)
                    this.abilities.enabled = false;
                
                this.CurrentState = ShipRoot.ShipStates.InWarp;

                for (int i = 0; i < EscortShips.Count; ++i)
                {
                    var Ship = EscortShips[i];
                    Ship.transform.SetParent(Ship.Anchor);
                    Ship.enabled = false;
                }
                
                break;
        }
    }

    public Vector3 GetPosition()
    {
        InitRoot();

        switch (CurrentState)
        {
            case (ShipRoot.ShipStates.Battle):
                return this.transform.position;
            case (ShipRoot.ShipStates.InWarp):
                return this.WarpInPosition;
        }

        // Reached for Maintenance, which reports the warp-in position as InWarp does.
        return this.WarpInPosition;
    }

    public ShipStates GetState()
    {
        InitRoot();
        return CurrentState;
    }

    void Update()
    {
        
    }

    public void Stun(float delay)
    {
        InitRoot();
        // Forwards the same delay to both movement and firing.
        this.MovingController.Stun(delay);
        this.fire_handler.Stun(delay);
    }

    public GameLogicEngine.IBattleActor GetActor()
    {
        InitRoot();
        return this.DamageController.actor;
    }

    public void AttachEscortShip(ME_EscortShipsFollow ship)
    {
       
        EscortShips.Add(ship);

        // The anchor index is the new escort's list position modulo the anchor count: with 2
        // anchors the third escort shares anchor 0 with the first. The as cast yields null if the
        // movement controller is not a ShipMoving.
        ship.Setup(EscortShipsAnchors[(EscortShips.Count - 1) % EscortShipsAnchors.Length], this.MovingController as ShipMoving);
        
    }

    public void DetachEscortShip(ME_EscortShipsFollow ship)
    {
        // Example with 3 anchors and escorts A, B, C: detaching B gives C anchor 1, and once B is
        // removed C also sits at list index 1, keeping anchor and list position in step. A ship
        // not in the list changes nothing.
        bool TriggerNext = false;
        for(int i = 0; i < EscortShips.Count; ++i)
        {
            if(EscortShips[i] == ship)
            {
                TriggerNext = true;
            }
            else if(TriggerNext)
            {
                // Ships after the removed one are moved back one anchor.
                EscortShips[i].Setup(EscortShipsAnchors[(i-1) % EscortShipsAnchors.Length], this.MovingController as ShipMoving);
            }
        }
        EscortShips.Remove(ship);
    }
}
