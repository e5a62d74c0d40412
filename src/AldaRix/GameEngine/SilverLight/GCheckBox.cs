using UnityEngine;

namespace AldaRix.GameEngine.SilverLight
{
    public delegate void CheckChangedEventHandler(object sender, BaseEventArgs e);

    /// <summary>
    /// A check box: a click turns it over and raises CheckChanged; setting Check from the code
    /// raises nothing.
    /// </summary>
    public class GCheckBox : MonoBehaviour
    {
        public CheckChangedEventHandler CheckChanged;

        /// <summary>
        /// Raised with the new state on every change, from the code too (as NGUI does).
        /// </summary>
        public System.Action<bool> onStateChange;
        private UICheckbox box;
        private bool setting;

        private void Awake()
        {
            box = GetComponent<UICheckbox>() ?? gameObject.AddComponent<UICheckbox>();
            box.onStateChange = OnStateChange;
        }

        public bool Check
        {
            get { return box.isChecked; }
            set
            {
                setting = true;
                box.isChecked = value;
                setting = false;
            }
        }

        public bool Visibility
        {
            get { return gameObject.activeSelf; }
            set { gameObject.SetActive(value); }
        }

        private void OnStateChange(bool state)
        {
            if (null != onStateChange)
            {
                onStateChange(state);
            }
            if (!setting && null != CheckChanged)
            {
                CheckChanged(this, new BaseEventArgs());
            }
        }
    }
}
