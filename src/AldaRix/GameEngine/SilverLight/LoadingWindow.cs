using AldaRix.GameEngine.Logic;

namespace AldaRix.GameEngine.SilverLight
{
    /// <summary>
    /// The "loading" notice shown over a part while its data comes.
    /// </summary>
    public class LoadingWindow : UserControl
    {
        protected override void InitializeComponent()
        {
            AddChild<UILabel>("Text").text = Global.GetLang("加载中...");
        }
    }
}
