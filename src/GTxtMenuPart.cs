/// <summary>
/// A menu of text items, ItemHeight pixels a row; SelectIndex is the picked item's place (-1 none).
/// </summary>
public class GTxtMenuPart : GMenuPart
{
    public int ItemHeight;
    public int SelectIndex = -1;

    public void AddMenuItem(int id, string text)
    {
        AddItem<GTxtMenuItem>(id, text);
    }

    public void RenderMenu()
    {
        RenderMenu(ItemHeight);
    }

    protected override void OnItemClick(GMenuItem item)
    {
        SelectIndex = Items.IndexOf(item);
        base.OnItemClick(item);
    }
}
