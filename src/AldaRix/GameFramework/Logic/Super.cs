using System;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using UnityEngine;

namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// The window root: message boxes, hints and the waiting sign.
    /// </summary>
    public static partial class Super
    {
        public static Canvas MainWindowRoot;

        /// <summary>
        /// The server chosen on the login screen.
        /// </summary>
        public static ServerInfoVO curServerInfoVO;

        /// <summary>
        /// The login window, while it is open.
        /// </summary>
        public static UserLogin AppLoginWnd;

        private static UILabel hintLabel;
        private static UILabel netWaitingLabel;

        private static T AddPart<T>(Component parent, string name) where T : Component
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go.AddComponent<T>();
        }

        /// <summary>
        /// A message box with its title, text and an OK button. The OK button sets MessageBoxReturn
        /// to 0 and asks ChildWindowClose; the box closes when there is none or it answers true.
        /// </summary>
        public static GChildWindow ShowMessageBox(Canvas root, int type, string title, string text, int x, int y, int width, int height, double alpha)
        {
            GChildWindow window = AddPart<GChildWindow>(root, "MessageBox");
            AddPart<UILabel>(window, "Title").text = title;
            AddPart<UILabel>(window, "Text").text = text;
            AddPart<GButton>(window, "OKBtn").MouseLeftButtonUp = delegate(object sender, MouseEvent e)
            {
                window.MessageBoxReturn = 0;
                if (window.ChildWindowClose == null || window.ChildWindowClose(window, EventArgs.Empty))
                {
                    CloseMessageBox(root, window);
                }
            };
            return window;
        }

        public static void ShowMessageBoxEx(Canvas root, int type, string title, string text, int x = -1, int y = -1, int width = -1, int height = -1, bool modal = false)
        {
            ShowMessageBox(root, type, title, text, x, y, width, height, 1.0);
        }

        public static void CloseMessageBox(Canvas root, GChildWindow window)
        {
            if (window != null)
            {
                UnityEngine.Object.Destroy(window.gameObject);
            }
        }

        /// <summary>
        /// A start parameter of a platform login (Global.RootParams), else the default.
        /// </summary>
        public static string GetXapParamByName(string name, string defaultValue)
        {
            string value;
            return Global.RootParams.TryGetValue(name, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Shows a hint on the main screen for the given seconds.
        /// </summary>
        public static void HintMainText(string text, int fontSize = 10, int seconds = 3)
        {
            if (hintLabel == null)
            {
                hintLabel = AddPart<UILabel>(MainWindowRoot, "HintMainText");
                hintLabel.gameObject.AddComponent<HideAfter>();
            }
            hintLabel.text = text;
            hintLabel.gameObject.SetActive(true);
            hintLabel.GetComponent<HideAfter>().Restart(seconds);
        }

        /// <summary>
        /// Shows the waiting sign with its text (none when null) until HideNetWaiting.
        /// </summary>
        public static void ShowNetWaiting(string text)
        {
            if (netWaitingLabel == null)
            {
                netWaitingLabel = AddPart<UILabel>(MainWindowRoot, "NetWaiting");
            }
            netWaitingLabel.text = text ?? string.Empty;
            netWaitingLabel.gameObject.SetActive(true);
        }

        public static void HideNetWaiting()
        {
            if (netWaitingLabel != null)
            {
                netWaitingLabel.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Hides its object when its time is up.
        /// </summary>
        private class HideAfter : MonoBehaviour
        {
            public void Restart(float seconds)
            {
                CancelInvoke("Hide");
                Invoke("Hide", seconds);
            }

            private void Hide()
            {
                gameObject.SetActive(false);
            }
        }
    }
}
