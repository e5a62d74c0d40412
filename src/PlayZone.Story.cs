using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using Server.Data;
using UnityEngine;

/// <summary>
/// The story UI over the HUD (black screen, title, talk lines, caption, half-body picture, guide
/// arrow) and the drama's dialogue panel.
/// </summary>
public partial class PlayZone
{
    private Transform storyUI;

    private PlayGameGuide gameGuide;

    /// <summary>
    /// The drama's dialogue panel (made hidden on first use); its step is complete once the
    /// player has closed it with a click.
    /// </summary>
    public PlayGameGuide GameGuide
    {
        get
        {
            if (null == gameGuide)
            {
                gameGuide = StoryWidget<PlayGameGuide>("GameGuide");
                gameGuide.gameObject.AddComponent<UILabel>();
                gameGuide.gameObject.AddComponent<GButton>().MouseLeftButtonUp = (s, e) => gameGuide.Visibility = false;
                gameGuide.Visibility = false;
            }
            return gameGuide;
        }
    }

    /// <summary>
    /// The HUD's canvas, hidden while a drama plays.
    /// </summary>
    public Canvas UIRoot
    {
        get { return Root; }
    }

    /// <summary>
    /// A story widget by name under the story UI, made on first use.
    /// </summary>
    private T StoryWidget<T>(string name) where T : Component
    {
        if (null == storyUI)
        {
            storyUI = new GameObject("StoryUI").transform;
            storyUI.parent = transform;
        }
        Transform t = storyUI.Find(name);
        if (null == t)
        {
            t = new GameObject(name).AddComponent<T>().transform;
            t.parent = storyUI;
        }
        return t.GetComponent<T>();
    }

    /// <summary>
    /// The black cover; sec is its fade time.
    /// </summary>
    public void ShowOrHideStoryBlack(bool show, float sec)
    {
        StoryWidget<UISprite>("StoryBlack").spriteName = "black";
        StoryWidget<UISprite>("StoryBlack").gameObject.SetActive(show);
    }

    public void ShowOrHideStoryTitle(bool show, string text, float sec)
    {
        StoryWidget<UILabel>("StoryTitle").text = text;
        StoryWidget<UILabel>("StoryTitle").gameObject.SetActive(show);
    }

    public void ShowOrHideStoryTalk(bool show)
    {
        StoryWidget<UILabel>("StoryTalk").gameObject.SetActive(show);
    }

    public void StoryTalkText(string text, bool show)
    {
        StoryWidget<UILabel>("StoryTalk").text = text;
        StoryWidget<UILabel>("StoryTalk").gameObject.SetActive(show);
    }

    /// <summary>
    /// The caption over the whole screen (the opening or closing words).
    /// </summary>
    public void ShowOrHideOneStoryTalk(bool show, float depth, string text)
    {
        StoryWidget<UILabel>("OneStoryTalk").text = text;
        StoryWidget<UILabel>("OneStoryTalk").gameObject.SetActive(show);
    }

    public void ShowOrHideHalfBody(bool show, string picture = null)
    {
        StoryWidget<UISprite>("HalfBody").spriteName = picture;
        StoryWidget<UISprite>("HalfBody").gameObject.SetActive(show);
    }

    /// <summary>
    /// The arrow that points the player at the practice joystick.
    /// </summary>
    public void ShowOrHideStoryGuide(bool show)
    {
        StoryWidget<UISprite>("StoryGuide").spriteName = "StoryGuide";
        StoryWidget<UISprite>("StoryGuide").gameObject.SetActive(show);
    }

    /// <summary>
    /// The dialogue of the plot id (language key "TaskPlot_{id}") in the dialogue panel; a click
    /// closes it.
    /// </summary>
    public void TriggerTaskPlotByID(int id)
    {
        GameGuide.GetComponent<UILabel>().text = Global.GetLanguagesByName("TaskPlot_" + id);
        GameGuide.Visibility = true;
    }

    /// <summary>
    /// The dungeon is cleared: its window opens.
    /// </summary>
    public void FuBenPassCmd(FuBenTongGuanData data)
    {
        ToggleSystemWindow("FuBenPass");
    }
}
