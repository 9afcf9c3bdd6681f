/// <summary>
/// Content of an inventory tab that opens and closes itself.
/// </summary>
public interface ITabContent
{
    void Open();
    void Close();
}
