/// <summary>
/// An object kept in CBOPool or ObjectPool; Reinit resets it each time it is handed out.
/// </summary>
public interface ICBOPoolObject
{
    void Reinit();
}
