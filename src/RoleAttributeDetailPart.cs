using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using Server.Data;

/// <summary>
/// The role's attributes, one label each.
/// </summary>
public class RoleAttributeDetailPart : UserControl
{
    /// <summary>
    /// Sets the label of that name, made on first use.
    /// </summary>
    private void Show(string name, string format, params object[] args)
    {
        UnityEngine.Transform child = transform.Find(name);
        UILabel label = (null != child) ? child.GetComponent<UILabel>() : AddChild<UILabel>(name);
        label.text = string.Format(format, args);
    }

    /// <summary>
    /// Shows the attributes of the role as they are now.
    /// </summary>
    public void InitPartData()
    {
        RoleData role = Global.Data.roleData;
        Show("RoleName", "{0}", role.RoleName);
        Show("Level", "Level {0} (rebirth {1})", role.Level, role.ChangeLifeCount);
        Show("Occupation", "Occupation {0}", role.Occupation);
        Show("Experience", "Experience {0}", role.Experience);
        Show("Life", "Life {0}/{1}", role.LifeV, role.MaxLifeV);
        Show("Magic", "Magic {0}/{1}", role.MagicV, role.MaxMagicV);
        Show("PKValue", "PK {0}", role.PKValue);
        Show("VIPLevel", "VIP {0}", role.VIPLevel);
        Show("Faction", "Guild {0}", role.BHName);
    }
}
