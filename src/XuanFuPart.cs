using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.SilverLight;
using UnityEngine;

/// <summary>
/// The server chooser: one button for each server of the list. Choosing one raises DPSelectedItem
/// with ID 2 and the server as Data; the close button raises ID 1.
/// </summary>
public class XuanFuPart : UserControl
{
    public UIGrid ServerGrid;
    public GButton CloseBtn;
    public XuanFuServerData ServerData;

    protected override void InitializeComponent()
    {
        base.InitializeComponent();
        CloseBtn.MouseLeftButtonUp = delegate(object sender, MouseEvent e)
        {
            Raise(1, null);
        };
    }

    public void initDataFromServer()
    {
        foreach (ServerInfoVO info in ServerData.ServerInfos)
        {
            ServerInfoVO server = info;
            GameObject item = new GameObject(server.strServerName);
            item.transform.parent = ServerGrid.transform;
            item.AddComponent<UILabel>().text = server.strServerName;
            item.AddComponent<GButton>().MouseLeftButtonUp = delegate(object sender, MouseEvent e)
            {
                Raise(2, server);
            };
        }
        ServerGrid.Reposition();
    }

    private void Raise(int id, object data)
    {
        if (DPSelectedItem != null)
        {
            DPSelectedItem(this, new DPSelectedItemEventArgs { ID = id, Data = data });
        }
    }
}
