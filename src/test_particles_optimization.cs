/*
 * Every Delay seconds, picks a random point within Radius of the world origin and makes an effect
 * there in the way state selects: instantiating Prefab, moving Donor and emitting its particle
 * systems by hand, spawning PrefabForEFM through ExplosionsManager, or nothing. state is read on
 * each pass, so it can be changed while running.
 */
using UnityEngine;
using System.Collections;
using GameLogicEngine;

public class test_particles_optimization : MonoBehaviour
    {
    public Transform Prefab;
    public ParticleSystem Donor;
    public float Radius;
    public float Delay;
    public enum State
        {
        Instanciate, Jump,EFM,None
        }
    public State state;

    private ParticleSystem[] Systems;

    public Transform PrefabForEFM;
    // Use this for initialization
    void Start () 
        {
        // The coroutine waits Delay before it uses Systems, so filling Systems after starting it
        // works.
        StartCoroutine(Worker());
        Systems = Donor.GetComponentsInChildren<ParticleSystem>();
        }
	
	// Update is called once per frame
	void Update () 
	    {
	    }

    IEnumerator Worker()
        {
        while (true)
            {
            yield return new WaitForSeconds(Delay);
            Vector3 Position = Random.insideUnitSphere * Radius;
            switch (state)
                {
                case State.Instanciate:
                    Instantiate(Prefab, Position, Quaternion.identity);
                        break;
                case State.Jump:
                    Donor.transform.position = Position;
                    foreach (ParticleSystem ps in Systems)
                        {
                        // Only systems with a burst emit; the count comes from the first burst, so
                        // minCount 10 and maxCount 20 give 10 to 19 because the int Range excludes
                        // its upper bound.
                        if (ps.emission.burstCount>0)
                            {
                                ParticleSystem.Burst[] bursts = new ParticleSystem.Burst[ps.emission.burstCount];
                                ps.emission.GetBursts(bursts);
                                ps.Emit((Random.Range((int)bursts[0].minCount, (int)bursts[0].maxCount)));
                            }
                        }
                        break;
                case State.EFM:
                    ExplosionsManager.Instance.SpawnExplosion(PrefabForEFM, Position, Quaternion.identity);
                    break;
                    case State.None:
                        break;
                }
            }
        }
    }
