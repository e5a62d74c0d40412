using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using Server.Data;

/// <summary>
/// The chat's item picker: a button per goods of the role; a pick raises ID 1 with the goods'
/// link text as Title and its data ("dbid:goodsid:count") as CountdownInfo, the close button ID 0.
/// </summary>
public class ChatBoxWuPinPart : UserControl
{
    protected override void InitializeComponent()
    {
        if (null != Global.Data.roleData.GoodsDataList)
        {
            foreach (GoodsData goods in Global.Data.roleData.GoodsDataList)
            {
                DPSelectedItemEventArgs pick = new DPSelectedItemEventArgs
                {
                    ID = 1,
                    Title = string.Format("[{0}]", goods.GoodsID),
                    CountdownInfo = string.Format("{0}:{1}:{2}", goods.Id, goods.GoodsID, goods.GCount),
                };
                GButton button = AddChild<GButton>(string.Format("Goods_{0}", goods.Id));
                button.gameObject.AddComponent<UILabel>().text = string.Format("{0} x{1}", pick.Title, goods.GCount);
                button.MouseLeftButtonUp = delegate(object s, MouseEvent e)
                {
                    if (null != DPSelectedItem)
                    {
                        DPSelectedItem(this, pick);
                    }
                };
            }
        }
        AddButton("CloseButton", 0);
    }
}
