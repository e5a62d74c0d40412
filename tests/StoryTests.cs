using AldaRix.GameEngine.Network.Protocol;
using AldaRix.GameFramework.Logic;
using AldaRix.GameFramework.Story;
using UnityEngine;
using Xunit;

/// <summary>
/// Stories the server starts, and dramas with their steps.
/// </summary>
public class StoryTests : InGame
{
    [Fact]
    public void AStoryStepsOnWhenItsTimerEndsAndSavesItsIdAtTheEnd()
    {
        server.Reply(TCPGameServerCmds.CMD_SPR_PLAYSTORY, "2");
        Loopback.Pump(() => InHud("StoryUI/StoryBlack") != null);
        Assert.True(StoryController.IsPlayStorying);
        Assert.StartsWith("7:1:", NextOf(TCPGameServerCmds.CMD_SPR_HEART).text);
        Assert.Null(InHud("StoryUI/StoryTitle"));
        Loopback.Pump(() => Text("StoryUI/StoryTitle") == "The Camp");
        Assert.Null(InHud("StoryUI/StoryBlack"));
        Assert.Equal("7:2:0:0", NextOf(TCPGameServerCmds.TCP_SAVE_STORY_CMD).text);
        Assert.False(StoryController.IsPlayStorying);
        Assert.True(StoryController.IsPlayStoryEnd);
    }

    [Fact]
    public void ADramaByItsModeRunsItsStepsInOrderRefusesASecondAndEndsInItsHint()
    {
        Assert.True(DramaManager.Instance.CreateDramaByMode(1, 1));
        Assert.False(DramaManager.Instance.CreateDramaByID(1));
        Assert.False(DramaManager.Instance.CreateDramaByMode(1, 1));
        Loopback.Pump(() => Text("StoryUI/GameGuide") == "Elder: You have come at last. Walk with me.");
        var leader = CommandManager.Instance.GetSpriteByID(TriggerExecution.LEADER_CLONE);
        Assert.Equal(new Vector3(5, 0, 5), leader.Trans.localPosition);
        Assert.False(PlayZone.GlobalPlayZone.UIRoot.Visibility);
        Click("StoryUI/GameGuide");
        Loopback.Pump(() => leader.Trans.localPosition == new Vector3(8, 0, 5));
        Loopback.Pump(() => Time.timeScale == 0.5f);
        Loopback.Pump(() => DramaManager.Instance.CurDramaID == -1);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(CommandManager.Instance.GetSpriteByID(TriggerExecution.LEADER_CLONE));
        Assert.True(PlayZone.GlobalPlayZone.UIRoot.Visibility);
        Assert.Equal("GuajiIcon", SystemHelpPart.MaskTarget.name);
        SystemHelpMgr.Reset();
    }
}
