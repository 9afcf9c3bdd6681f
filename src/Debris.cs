/*
 * Pooled rigidbody debris that bounces off active colliders and despawns when a new level scene
 * starts. Magnet only adds to each piece's MagnetVector. FixedUpdate applies that sum once as an
 * impulse and then clears it. Magnet and Explosion walk ActiveDebrises or a list they are given.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogicEngine;

public class Debris : MonoBehaviour {
    private static int MaxDebries = 100;
    public static List<Debris> ActiveDebrises = new List<Debris>();
    private FastPool itsPool;
    private Rigidbody ridg;
    private float StandByTime = 0f;
    public bool OnUnvisible = true;
    public float MaxSpeed = 100000f;
	// Use this for initialization
	void Start () {
        EngineSupportClass.dispatcher.AddListener(OnLevelChange);
	}

    void OnDestroy()
    {
        EngineSupportClass.dispatcher.RemoveListener(OnLevelChange);
    }

    /// <summary>
    /// Caches the rigidbody that collisions, FixedUpdate and Explosion use.
    /// </summary>
    public void Init()
    {
        if(ridg==null)
        {
            ridg = GetComponent<Rigidbody>();
        }
    }

    void Despawn()
    {
        BakedDebrisManager.Instance.Despawn(this);
    }

    void OnCollisionEnter(Collision collision)
    {
        // The bounce reflects velocity about the first contact normal. It runs only once Time.time
        // is past StandByTime and only if the other object is active.
        if (StandByTime < Time.time && collision.collider.gameObject.activeInHierarchy)
        {
            ridg.velocity = Vector3.Reflect(ridg.velocity, collision.contacts[0].normal);
        }
    }

    void OnLevelChange(int msg)
    {
        EngineSupportClass.EventTypes ev = (EngineSupportClass.EventTypes)msg;
        if (ev == EngineSupportClass.EventTypes.NewLevelSceneStart && gameObject.activeSelf)
        {
            Despawn();
        }
    }
    
    void FixedUpdate()
    {
        // Impulses summed since the last physics step are applied together, then cleared so they
        // are not applied again.
        if (MagnetVector.sqrMagnitude > 0f)
            ridg.AddForce(MagnetVector, ForceMode.Impulse);
        MagnetVector = Vector3.zero;
    }

    private Vector3 MagnetVector = Vector3.zero;
    public static void Magnet(float strenght, Vector3 position, float radius)
    {
        Magnet(ActiveDebrises, strenght, position, radius);
    }
    public static void Magnet(List<Debris> list, float strenght, Vector3 position, float radius)
    {
        for(int i = 0; i<list.Count; i++)
        {
            Vector3 dir = position - list[i].transform.position;
            // Squared distances avoid a square root. Only pieces strictly inside radius are
            // pulled, each by strenght along the unit direction, so the pull does not weaken with
            // distance.
            if(dir.sqrMagnitude < radius*radius)
            {
                list[i].MagnetVector += dir.normalized * strenght;
            }
        }
    }
    
    public static void Explosion(float explosionForce, Vector3 explosionPosition, float explosionRadius)
    {
        for (int i = 0; i < ActiveDebrises.Count; i++)
        {
            if ((explosionPosition - ActiveDebrises[i].transform.position).sqrMagnitude < explosionRadius*explosionRadius)
                ActiveDebrises[i].ridg.AddExplosionForce(explosionForce, explosionPosition, explosionRadius, 0.0F, ForceMode.Impulse);
        }
    }
}
