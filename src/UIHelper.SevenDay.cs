using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using Server.Data;

/// <summary>
/// Showing a role in 3D.
/// </summary>
public static partial class UIHelper
{
    /// <summary>
    /// Shows the role of that occupation and name, with its goods and the wing (when worn), at
    /// that scale; loaded is called when it is shown.
    /// </summary>
    public static void LoadRoleRes(Modal3DShow modal, int occupation, string roleName, List<GoodsData> goods, WingData wing, float scale, Action loaded)
    {
        modal.Occupation = occupation;
        modal.RoleName = roleName;
        modal.Goods = goods;
        modal.Wing = wing;
        modal.transform.localScale = new UnityEngine.Vector3(scale, scale, scale);
        modal.modelText.text = null != wing && wing.Using > 0 ? roleName + " " + Global.GetWingName(wing.WingID) : roleName;
        if (null != loaded)
        {
            loaded();
        }
    }
}
