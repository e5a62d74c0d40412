using AldaRix.GameEngine.SilverLight;
using UnityEngine;

/// <summary>
/// The error line over the middle of the HUD: an error of the game information shows there for a
/// few seconds.
/// </summary>
public class SystemErrorText : MonoBehaviour
{
    private const float ShowSeconds = 3f;

    private static SystemErrorText part;

    private UILabel label;

    /// <summary>
    /// Puts the (hidden) error line on the HUD's canvas.
    /// </summary>
    public static void InitSystemErrorPart(Canvas root)
    {
        GameObject go = new GameObject("SystemErrorText");
        go.transform.parent = root.transform;
        part = go.AddComponent<SystemErrorText>();
        part.label = go.AddComponent<UILabel>();
        go.SetActive(false);
    }

    /// <summary>
    /// Shows the error; before the HUD is up there is no line to show it on.
    /// </summary>
    public static void ShowErrorText(string text)
    {
        if (null != part)
        {
            part.label.text = text;
            part.gameObject.SetActive(true);
            part.CancelInvoke("Hide");
            part.Invoke("Hide", ShowSeconds);
        }
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }
}
