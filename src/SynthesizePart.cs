using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;

/// <summary>
/// Goods synthesis of the picked type: Merge asks the server to make it and raises callback, Close
/// raises ID -1.
/// </summary>
public class SynthesizePart : UserControl
{
    public new DPSelectedItemBoolEventHandler DPSelectedItem;
    public DPSelectedItemEventHandler callback;
    private int typeID;

    protected override void InitializeComponent()
    {
        AddChild<UILabel>("Type");
        AddChild<GButton>("Merge").MouseLeftButtonUp = delegate(object s, MouseEvent e)
        {
            GameInstance.Game.SpriteGoodsMergeMsg(typeID, -1, -1, -1, 1);
            if (null != callback)
            {
                callback(this, new DPSelectedItemEventArgs { ID = typeID });
            }
        };
        AddChild<GButton>("Close").MouseLeftButtonUp = delegate(object s, MouseEvent e)
        {
            if (null != DPSelectedItem)
            {
                DPSelectedItem(this, new DPSelectedItemEventArgs { ID = -1 });
            }
        };
    }

    public void InitPartData()
    {
        GameInstance.Game.SpriteGoodsMergeTypes(0);
    }

    /// <summary>
    /// Shows the type and asks the server for its items.
    /// </summary>
    public void SelectType(int type)
    {
        typeID = type;
        transform.Find("Type").GetComponent<UILabel>().text = type.ToString();
        GameInstance.Game.SpriteGoodsMergeItems(type);
    }
}
