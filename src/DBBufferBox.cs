/*
 * Keeps one lazily made box listing the leader's buffers. RefreshDataList rebuilds its labels from
 * the role data each time it is called, and Show and Hide only toggle visibility, so the box shows
 * what it held at the last refresh.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using Server.Data;
using Server.Tools;
using UnityEngine;

/// <summary>
/// The one box of the leader's buffers (roleData.BufferDataList): a line for each, named after the
/// buffer, with the seconds it has left; _Close is its close button.
/// </summary>
public class DBBufferBox : UserControl
{
    private static DBBufferBox instance;

    private readonly List<UILabel> items = new List<UILabel>();

    public GButton _Close { get; private set; }

    public static DBBufferBox GGetInstance()
    {
        if (null == instance)
        {
            instance = U3DUtils.NEW<DBBufferBox>();
        }
        return instance;
    }

    protected override void InitializeComponent()
    {
        _Close = AddChild<GButton>("_Close");
    }

    public int Z
    {
        get { return (int)ZIndex; }
        set { Canvas.SetZIndex(this, value); }
    }

    public void Show()
    {
        Visibility = true;
    }

    public void Hide()
    {
        Visibility = false;
    }

    public void RefreshDataList()
    {
        // The old labels are destroyed first, so repeated refreshes never pile up lines. A null
        // buffer list leaves the box empty.
        foreach (UILabel item in items)
        {
            UnityEngine.Object.Destroy(item.gameObject);
        }
        items.Clear();
        if (null == Global.Data.roleData.BufferDataList)
        {
            return;
        }
        long now = Global.GetCorrectLocalTime();
        foreach (BufferData buffer in Global.Data.roleData.BufferDataList)
        {
            UILabel item = AddChild<UILabel>(StringUtil.substitute("Buffer{0}", buffer.BufferID));
            // Times are in milliseconds. Start 10000, 30 secs and now 25000 give (10000 + 30000 -
            // 25000) / 1000 = 15, shown as "15s". Expired buffers show 0s, and 1000L keeps the
            // product in long arithmetic.
            item.text = StringUtil.substitute("{0}s", Math.Max(0, (buffer.StartTime + buffer.BufferSecs * 1000L - now) / 1000));
            items.Add(item);
        }
    }
}
