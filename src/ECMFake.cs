using UnityEngine;

/// <summary>
/// An ECM decoy that stays with Target and goes back to its pool when Lifetime runs out (or when
/// Target goes away).
/// </summary>
public class ECMFake : MonoBehaviour, IFastPoolItem
{
    public Transform Target;
    public float Lifetime;

    private float age;
    private FastPool itsPool;

    void Update()
    {
        age += Time.deltaTime;
        if (!Target || !Target.gameObject.activeInHierarchy || age >= Lifetime)
        {
            Despawn();
            return;
        }
        transform.position = Target.position;
    }

    void Despawn()
    {
        itsPool.FastDestroy(gameObject);
    }

    public void OnFastInstantiate(FastPool pool)
    {
        itsPool = pool;
        age = 0f;
        Target = null;
    }

    public void OnFastDestroy()
    {
        Target = null;
    }
}
