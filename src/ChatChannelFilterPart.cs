using System;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The chat channel filter: a checkbox per channel, checked while the channel is shown.
/// </summary>
public class ChatChannelFilterPart : UserControl
{
    protected override void InitializeComponent()
    {
        foreach (ChatChannelIndexes channel in Enum.GetValues(typeof(ChatChannelIndexes)))
        {
            AddChild<UICheckbox>(channel.ToString()).startsChecked = true;
        }
    }
}
