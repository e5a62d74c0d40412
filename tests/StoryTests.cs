/*
 * Plays a story started by the server and dramas built by mode or from trigger steps, and checks
 * the HUD, the leader clone, the time scale and the commands sent. Each test starts one and waits
 * on Loopback.Pump for each expected stage in the order it runs.
 */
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
        // Story 2 opens on the black screen and sets the playing flag, and a heartbeat starting
        // '7:1:' goes out. The title shows only after the timer ends the black step.
        server.Reply(TCPGameServerCmds.CMD_SPR_PLAYSTORY, "2");
        Loopback.Pump(() => InHud("StoryUI/StoryBlack") != null);
        Assert.True(StoryController.IsPlayStorying);
        Assert.StartsWith("7:1:", NextOf(TCPGameServerCmds.CMD_SPR_HEART).text);
        Assert.Null(InHud("StoryUI/StoryTitle"));
        Loopback.Pump(() => Text("StoryUI/StoryTitle") == "The Camp");
        Assert.Null(InHud("StoryUI/StoryBlack"));
        // At the end the story's id 2 is saved, IsPlayStorying turns false and IsPlayStoryEnd
        // turns true.
        Assert.Equal("7:2:0:0", NextOf(TCPGameServerCmds.TCP_SAVE_STORY_CMD).text);
        Assert.False(StoryController.IsPlayStorying);
        Assert.True(StoryController.IsPlayStoryEnd);
    }

    [Fact]
    public void ADramaByItsModeRunsItsStepsInOrderRefusesASecondAndEndsInItsHint()
    {
        Assert.True(DramaManager.Instance.CreateDramaByMode(1, 1));
        // While the drama of mode 1,1 runs, a second one is refused, whether asked for by id or by
        // mode.
        Assert.False(DramaManager.Instance.CreateDramaByID(1));
        Assert.False(DramaManager.Instance.CreateDramaByMode(1, 1));
        Loopback.Pump(() => Text("StoryUI/GameGuide") == "Elder: You have come at last. Walk with me.");
        var leader = CommandManager.Instance.GetSpriteByID(TriggerExecution.LEADER_CLONE);
        Assert.Equal(new Vector3(5, 0, 5), leader.Trans.localPosition);
        Assert.False(PlayZone.GlobalPlayZone.UIRoot.Visibility);
        // The click moves the drama on: the clone walks to 8,0,5 and time slows to 0.5. The drama
        // then ends with CurDramaID -1, normal time, the clone removed, the UI shown and the help
        // mask on GuajiIcon.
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

    [Fact]
    public void ADramaMovesASpriteAddedInTheSameFrameAndAStopOfTimeEndsInRealTime()
    {
        var drama = new GameObject("Drama_9").AddComponent<TriggerCellEx>();
        // The pause waits for the move, which is then started in the frame that adds its sprite.
        drama.triggerExecution.Add(new TriggerExecution { id = 1, type = ExecutionType.AddSprite, AddSpriteId = 3, SpritePos = "1,0,1", SpriteRotation = "0,0,0" });
        // Step 3 fires on step 2 and sets the time scale to 0 for 0.5. With scaled time frozen,
        // the return to 1 can come only if that 0.5 is counted in real time.
        drama.triggerExecution.Add(new TriggerExecution { id = 3, type = ExecutionType.TimeScale, triggerReason = TriggerReason.IdTrigger, triggerId = 2, timeScale = 0, timeScaleDuration = 0.5f });
        drama.triggerExecution.Add(new TriggerExecution { id = 2, type = ExecutionType.SpriteMove, SpriteMoveId = 3, SpriteMovePos = "4,0,1", SpriteMoveRotation = "0,0,0", SpriteMoveSpeed = 3 });
        Loopback.Pump(() => CommandManager.Instance.GetSpriteByID(3).Trans.localPosition == new Vector3(4, 0, 1));
        Loopback.Pump(() => Time.timeScale == 0f);
        Loopback.Pump(() => Time.timeScale == 1f);
    }
}
