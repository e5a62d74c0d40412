using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using Server.Data;
using Server.Tools;

/// <summary>
/// The row of the leader's skill buffers over the quick keys: the buffers of roleData.BufferDataList
/// that a skill (Magics.xml, by the buffer's id) laid on it, each with the skill's name and the
/// seconds it has left.
/// </summary>
public class DBSkillBufferBox : UserControl
{
    private readonly List<UILabel> items = new List<UILabel>();

    public void RefreshDataList()
    {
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
            MagicsVO magic = ConfigMagic.GetMagicsXmlNodeByID(buffer.BufferID);
            if (null != magic)
            {
                UILabel item = AddChild<UILabel>(StringUtil.substitute("SkillBuffer{0}", buffer.BufferID));
                item.text = StringUtil.substitute("{0} {1}s", magic.Name, Math.Max(0, (buffer.StartTime + buffer.BufferSecs * 1000L - now) / 1000));
                items.Add(item);
            }
        }
    }
}
