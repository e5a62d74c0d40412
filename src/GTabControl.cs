using System;
using System.Collections.Generic;
using AldaRix.GameEngine.SilverLight;
using UnityEngine;

/// <summary>
/// Tabs over a body: each tab is a button named by its title; picking one raises SelectionChanged
/// with a BaseEventArgs of that title, and the caller puts the tab's part in the body (SetBody).
/// </summary>
public class GTabControl : UserControl
{
    public Layout TabItemOrientation;
    public double TabItemWidth, TabItemHeight, TabWidth, TabHeight, BodyLeft, BodyTop;
    public Thickness TabItemPos;
    public Action<object, object> SelectionChanged;

    /// <summary>
    /// The body, with its background art.
    /// </summary>
    public GTabContainer Container;

    private readonly List<string> titles = new List<string>();

    /// <summary>
    /// Adds a tab of that size with its art when normal and hovered (unselected and selected).
    /// </summary>
    public void AddItem(int width, int height, int index, string normal, string normalSelected, string hover, string hoverSelected, string title)
    {
        titles.Add(title);
        GButton tab = AddChild<GButton>(title);
        tab.gameObject.AddComponent<UILabel>().text = title;
        Vector3 p = TabItemOrientation == Layout.Horizontal ? new Vector3((float)(TabItemPos.Left + width * (titles.Count - 1)), (float)-TabItemPos.Top, 0) : new Vector3((float)TabItemPos.Left, (float)-(TabItemPos.Top + height * (titles.Count - 1)), 0);
        tab.transform.localPosition = p;
        tab.MouseLeftButtonUp = delegate(object sender, MouseEvent e)
        {
            SelectItem(new object[] { titles.IndexOf(title) });
        };
    }

    /// <summary>
    /// Shows or hides the tab of that title.
    /// </summary>
    public void ShowItem(string title, bool show)
    {
        Transform tab = transform.Find(title);
        if (null != tab)
        {
            tab.gameObject.SetActive(show);
        }
    }

    /// <summary>
    /// Picks the tab of the index in args[0].
    /// </summary>
    public void SelectItem(object[] args)
    {
        int index = (int)args[0];
        if (index >= 0 && index < titles.Count && null != SelectionChanged)
        {
            SelectionChanged(this, new BaseEventArgs { Text = titles[index] });
        }
    }

    /// <summary>
    /// Shows the part in the body, in place of the one shown before.
    /// </summary>
    public void SetBody(UserControl part)
    {
        foreach (UserControl old in Container.GetComponentsInChildren<UserControl>(true))
        {
            if (old.transform.parent == Container.transform)
            {
                old.Visibility = false;
            }
        }
        Container.Children.Add(part);
        part.Left = BodyLeft;
        part.Top = BodyTop + TabItemHeight;
        part.Visibility = true;
    }
}

/// <summary>
/// The body of a GTabControl: setting BackgroundURL shows the art's name on its Background sprite.
/// </summary>
public class GTabContainer : Canvas
{
    public ImageURL BackgroundURL
    {
        set
        {
            UISprite background = GetComponentInChildren<UISprite>(true) ?? AddChild<UISprite>("Background");
            background.spriteName = value.URL;
        }
    }
}
