/// <summary>
/// The words on an icon (a count or a price): its label.
/// </summary>
public class GIconText : UnityEngine.MonoBehaviour
{
    public UILabel Label;

    public string Text
    {
        get { return Label.text; }
        set { Label.text = value; }
    }
}
