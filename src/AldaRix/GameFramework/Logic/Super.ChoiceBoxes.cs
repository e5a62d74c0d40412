using AldaRix.GameEngine.SilverLight;

namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// Message boxes with a choice of buttons, and closing a part's child windows.
    /// </summary>
    public static partial class Super
    {
        public static void CleanUpAllChildWindows(Canvas root)
        {
            root.CleanUpChildWindows();
        }
    }
}
