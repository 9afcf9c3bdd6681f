// Stand-in for FastPool's IFastPoolItem: told when its object is taken from or given back to a pool.
public interface IFastPoolItem
{
    void OnFastInstantiate(FastPool pool);

    void OnFastDestroy();
}
