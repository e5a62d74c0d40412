using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using UnityEngine;

/// <summary>
/// The gathering bar: its text, and a bar that fills over the gathering's time and then hides.
/// </summary>
public class CaiJiBarPart : UserControl
{
    /// <summary>
    /// The role the gathered node belongs to.
    /// </summary>
    public int RoleID;

    private UILabel textLabel;
    private UISprite bar;
    private float seconds, passed;
    private bool gathering;

    protected override void InitializeComponent()
    {
        textLabel = AddChild<UILabel>("Text");
        bar = AddChild<UISprite>("Bar");
    }

    /// <summary>
    /// Starts the bar. By life (CaijiTypes.ByLife) the node's life value is the gathering time in seconds.
    /// </summary>
    public void StartCaiJi(int roleID, int time, CaijiTypes type, string text)
    {
        RoleID = roleID;
        seconds = time;
        passed = 0;
        gathering = true;
        textLabel.text = text;
        bar.fillAmount = 0;
    }

    private void Update()
    {
        if (!gathering)
        {
            return;
        }
        passed += Time.deltaTime;
        bar.fillAmount = Mathf.Clamp01(passed / seconds);
        if (passed >= seconds)
        {
            gathering = false;
            Visibility = false;
        }
    }
}
