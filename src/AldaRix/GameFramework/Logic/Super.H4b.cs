using AldaRix.GameEngine.SilverLight;

namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// Message boxes with a choice of buttons, and closing a part's child windows.
    /// </summary>
    public static partial class Super
    {
        /// <summary>
        /// A box over the main window with its title, text and one button per label; a click closes
        /// it and raises handler with the button's index as ID (0 the first).
        /// </summary>
        public static void ShowMessageBoxEx(string title, string text, DPSelectedItemEventHandler handler, string[] buttons)
        {
            GChildWindow window = AddPart<GChildWindow>(MainWindowRoot, "MessageBox");
            AddPart<UILabel>(window, "Title").text = title;
            AddPart<UILabel>(window, "Text").text = text;
            for (int i = 0; i < buttons.Length; i++)
            {
                int index = i;
                GButton button = AddPart<GButton>(window, "Button" + i);
                button.gameObject.AddComponent<UILabel>().text = buttons[i];
                button.MouseLeftButtonUp = delegate(object sender, MouseEvent e)
                {
                    CloseMessageBox(MainWindowRoot, window);
                    handler(window, new DPSelectedItemEventArgs { ID = index });
                };
            }
        }

        public static GChildWindow ShowMessageBox(Canvas root, int type, string title, string text, int x, int y, int width, int height)
        {
            return ShowMessageBox(root, type, title, text, x, y, width, height, 1.0);
        }

        public static void CleanUpAllChildWindows(Canvas root)
        {
            root.CleanUpChildWindows();
        }
    }
}
