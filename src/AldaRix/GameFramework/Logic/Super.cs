using UnityEngine;

namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// The window root: message boxes, hints and the waiting sign.
    /// </summary>
    public static partial class Super
    {
        private static UILabel hintLabel;
        private static UILabel netWaitingLabel;

        private static UILabel RootLabel(string name)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = MainGame._current.WindowRoot.transform;
            return go.AddComponent<UILabel>();
        }

        /// <summary>
        /// Shows a hint on the main screen for the given seconds.
        /// </summary>
        public static void HintMainText(string text, int fontSize, int seconds)
        {
            if (hintLabel == null)
            {
                hintLabel = RootLabel("HintMainText");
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
                netWaitingLabel = RootLabel("NetWaiting");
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
