using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using Server.Tools;
using UnityEngine;

/// <summary>
/// The ranking of one kind (InitPartData's type), asked of the server and shown when it comes
/// (RefreshPaiHang) as rows Row0, Row1 … of rank, name and value. A row raises ID 1 with its role's
/// ID as IDType (its attributes are asked for); Close raises ID 0.
/// </summary>
public class TopListPart : UserControl
{
    private int paiHangType;

    protected override void InitializeComponent()
    {
        InitPartSize(480, 360);
        AddButton("Close", 0);
    }

    public void InitPartData(int type)
    {
        paiHangType = type;
        ResetGetNewData();
    }

    public void ResetGetNewData()
    {
        GameInstance.Game.SpriteGetPaiHang(paiHangType);
    }

    /// <summary>
    /// The server's ranking: fields[0] its type, then one "roleID,name,value" per rank from the first.
    /// </summary>
    public void RefreshPaiHang(string[] fields)
    {
        if (Global.SafeConvertToInt32(fields[0]) != paiHangType)
        {
            return;
        }
        Transform list = Global.ClearList(this, "Rows");
        for (int i = 1; i < fields.Length; i++)
        {
            string[] row = fields[i].Split(',');
            GButton button = AddButton("Row" + (i - 1), 1, Global.SafeConvertToInt32(row[0]));
            button.transform.parent = list;
            button.gameObject.AddComponent<UILabel>().text = StringUtil.substitute("{0}. {1} {2}", i, row[1], row[2]);
        }
    }
}
