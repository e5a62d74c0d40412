using System;
using System.Collections.Generic;
using AldaRix.GameEngine.SilverLight;
using UnityEngine;

/// <summary>
/// A pop-up menu: the items added (AddMenuItem) are buttons, laid out one row each by RenderMenu.
/// Picking one raises MenuItemClick with the item (its MenuItemID) as the sender. Tag is what the
/// menu is about.
/// </summary>
public class GMenuPart : UserControl
{
    public EventHandler MenuItemClick;
    public object Tag;

    protected readonly List<GMenuItem> Items = new List<GMenuItem>();

    public int ItemCount
    {
        get { return Items.Count; }
    }

    /// <summary>
    /// An item with its back image and text; tag is not kept.
    /// </summary>
    public void AddMenuItem(int id, string backImage, string text, object tag = null)
    {
        AddItem<GMenuItem>(id, text).gameObject.AddComponent<UISprite>().spriteName = backImage;
    }

    protected T AddItem<T>(int id, string text) where T : GMenuItem
    {
        T item = AddChild<T>("MenuItem" + id);
        item.MenuItemID = id;
        item.gameObject.AddComponent<UILabel>().text = text;
        item.MouseLeftButtonUp = delegate(object s, MouseEvent e)
        {
            OnItemClick(item);
        };
        Items.Add(item);
        return item;
    }

    protected virtual void OnItemClick(GMenuItem item)
    {
        if (null != MenuItemClick)
        {
            MenuItemClick(item, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Lays the items out from the top, rowHeight pixels apart.
    /// </summary>
    public void RenderMenu(int rowHeight)
    {
        for (int i = 0; i < Items.Count; i++)
        {
            Items[i].transform.localPosition = new Vector3(0, -i * rowHeight, 0);
        }
    }
}
