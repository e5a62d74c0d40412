using System.Collections.Generic;
using Server.Data;

/// <summary>
/// Where a role is shown in 3D: the occupation, name, goods and wing of the role it shows, the
/// wing named in its text; Clear empties it.
/// </summary>
public class Modal3DShow : UnityEngine.MonoBehaviour
{
    public UILabel modelText;
    public int Occupation;
    public string RoleName;
    public List<GoodsData> Goods;
    public WingData Wing;

    public void Clear()
    {
        RoleName = null;
        Goods = null;
        Wing = null;
        modelText.text = string.Empty;
    }
}
