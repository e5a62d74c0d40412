using UnityEngine;

public partial class PlayZone
{
    private const string BangHuiDuiHuanTitle = "战盟商店";

    /// <summary>
    /// Opens or closes the guild shop window.
    /// </summary>
    public void ShowBangHuiDuiHuanWindow()
    {
        ToggleSystemWindow(BangHuiDuiHuanTitle);
    }

    /// <summary>
    /// The guild shop shows the guild's level, which sets the goods it offers.
    /// </summary>
    public void BangHuiLevelInfo(int qiLevel)
    {
        AldaRix.GameEngine.SilverLight.GChildWindow window;
        if (SystemWindows.TryGetValue(BangHuiDuiHuanTitle, out window) && null != window)
        {
            Transform label = window.transform.Find("BangHuiLevel");
            (null == label ? NGUITools.AddChild(window.gameObject).AddComponent<UILabel>() : label.GetComponent<UILabel>()).text = qiLevel.ToString();
        }
    }
}
