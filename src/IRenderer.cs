/// <summary>
/// An item that shows one data object, as the list items do.
/// </summary>
public interface IRenderer
{
    void SetData(object data);
    object GetData();
}
