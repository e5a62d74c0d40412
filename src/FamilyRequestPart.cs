using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using Server.Tools;
using UnityEngine;

/// <summary>
/// The guild requests waiting for an answer (Global.Data.BangHuiRequests) under the header that the
/// window sets (head, lab_head), each with Accept (IDType 1) and Refuse (IDType 2) raised with the
/// request as Tag; Later raises IDType 10 and keeps them.
/// </summary>
public class FamilyRequestPart : UserControl
{
    public ShowNetImage head;
    public UILabel lab_head;

    protected override void InitializeComponent()
    {
        AddButton("Later", 0, 10);
    }

    public void InitPartData()
    {
        Transform list = Global.ClearList(this, "Requests");
        foreach (BangHuiUIItem request in Global.Data.BangHuiRequests)
        {
            BangHuiUIItem answered = request;
            string text = 1 == request.BangHuiCmd ? StringUtil.substitute("{0} asks to join {1}", request.OtherRoleName, request.BHName) : StringUtil.substitute("{0} invites you into {1}", request.OtherRoleName, request.BHName);
            Transform row = Global.AddListRow(list, "Role" + request.OtherRoleID, text);
            Global.AddRowButton(row, "Accept", delegate { Answer(answered, 1); });
            Global.AddRowButton(row, "Refuse", delegate { Answer(answered, 2); });
        }
    }

    private void Answer(BangHuiUIItem request, int idType)
    {
        Global.Data.BangHuiRequests.Remove(request);
        if (null != DPSelectedItem)
        {
            DPSelectedItem(this, new DPSelectedItemEventArgs { IDType = idType, Tag = request });
        }
        InitPartData();
    }
}
