using System;
using System.Collections;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using Server.Tools;
using UnityEngine;

/// <summary>
/// The lines of this server (Global.Data.ServerLineIDs), the role's own marked; picking another
/// keeps it in Global.Data.ChangeToLineID and raises IDType 1 (change to it), Close raises IDType 0.
/// </summary>
public class ChangeServerLinePart : UserControl
{
    /// <summary>
    /// The tabs the part stands in.
    /// </summary>
    [NonSerialized]
    public GTabControl tc;

    private bool gotNewData;

    protected override void InitializeComponent()
    {
        AddButton("Close", 0, 0);
    }

    public void InitPartData()
    {
        Transform list = Global.ClearList(this, "Lines");
        foreach (int lineID in Global.Data.ServerLineIDs ?? new List<int>())
        {
            int picked = lineID;
            GameObject line = new GameObject("Line" + lineID);
            line.transform.parent = list;
            line.AddComponent<UILabel>().text = StringUtil.substitute(lineID == Global.Data.CurrentLineID ? "Line {0} *" : "Line {0}", lineID);
            line.AddComponent<GButton>().MouseLeftButtonUp = delegate(object s, MouseEvent e)
            {
                if (picked != Global.Data.CurrentLineID)
                {
                    Global.Data.ChangeToLineID = picked;
                    Notify(0, 1);
                }
            };
        }
    }

    public void ResetGetNewData()
    {
        gotNewData = false;
    }

    /// <summary>
    /// Once after each reset, asks the server for the lines and shows them when they have come.
    /// </summary>
    public void GetNewData()
    {
        if (gotNewData)
        {
            return;
        }
        gotNewData = true;
        List<int> old = Global.Data.ServerLineIDs;
        GameInstance.Game.SpriteGetLineInfo();
        StartCoroutine(ShowWhenCome(old));
    }

    private IEnumerator ShowWhenCome(List<int> old)
    {
        float until = Time.time + 5;
        while (Global.Data.ServerLineIDs == old && Time.time < until)
        {
            yield return null;
        }
        InitPartData();
    }
}
