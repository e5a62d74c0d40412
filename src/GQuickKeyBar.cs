using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using Server.Tools;
using UnityEngine;

/// <summary>
/// A bar of quick keys, one button "QuickKey{Index}" a key showing its skill's name; pressing one
/// raises DPSelectedItem with the bar's QuickKeyType as IDType and the key's ID, Index and MagicType.
/// </summary>
public class GQuickKeyBar : UserControl
{
    /// <summary>
    /// The width of a key, in pixels.
    /// </summary>
    private const int KeyWidth = 50;

    /// <summary>
    /// How long a key's animation plays, in seconds.
    /// </summary>
    private const float AnimationSeconds = 1f;

    public List<QuickKeyItem> QuickKeyItems;

    /// <summary>
    /// 0: goods and skill keys; 1: keys that open panels.
    /// </summary>
    public int QuickKeyType;

    public void InitPartData()
    {
        foreach (QuickKeyItem key in QuickKeyItems)
        {
            GButton button = AddChild<GButton>(StringUtil.substitute("QuickKey{0}", key.Index));
            button.transform.localPosition = new Vector3(key.Index * KeyWidth, 0, 0);
            button.gameObject.AddComponent<UILabel>().text = Global.GetSkillNameByID(key.ID);
            button.MouseLeftButtonUp = delegate(object s, MouseEvent e)
            {
                if (null != DPSelectedItem)
                {
                    DPSelectedItem(this, new DPSelectedItemEventArgs { IDType = QuickKeyType, ID = key.ID, Index = key.Index, MagicType = key.MagicType });
                }
            };
        }
    }

    /// <summary>
    /// Plays the animation of the skill's magic type over its key, whose bar stands at (x, y) on root.
    /// </summary>
    public void NewSkillAnimation(Canvas root, int id, int index, int magicType, int x, int y)
    {
        GameObject animation = new GameObject(StringUtil.substitute("SkillAnimation{0}", id));
        animation.transform.parent = root.transform;
        animation.transform.localPosition = new Vector3(x + index * KeyWidth, -y, 0);
        animation.AddComponent<UISprite>().spriteName = StringUtil.substitute("SkillAnimation_{0}", magicType);
        Object.Destroy(animation, AnimationSeconds);
    }
}
