using AldaRix.GameEngine.SilverLight;
using UnityEngine;

namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// The guide's layer over the main window: its hint and guide texts (each for some seconds),
    /// the mask that leaves one target free, and the skip button.
    /// </summary>
    public class SystemHelpPart : MonoBehaviour
    {
        /// <summary>
        /// The object the mask leaves free; null when there is no mask.
        /// </summary>
        public static Component MaskTarget;

        private static SystemHelpPart layer;
        private UILabel hintText, guideText;
        private UISprite mask;
        private GButton skip;
        private float hideHintAt, hideGuideAt;

        private static SystemHelpPart Layer
        {
            get
            {
                if (null == layer)
                {
                    GameObject go = new GameObject("SystemHelp");
                    go.transform.parent = Super.MainWindowRoot.transform;
                    layer = go.AddComponent<SystemHelpPart>();
                    layer.hintText = layer.Add<UILabel>("HintText");
                    layer.guideText = layer.Add<UILabel>("GuideText");
                    layer.mask = layer.Add<UISprite>("Mask");
                    layer.skip = layer.Add<GButton>("SkipBtn");
                    layer.skip.MouseLeftButtonUp = delegate(object sender, MouseEvent e)
                    {
                        SetMask(null, new Vector4());
                        layer.hintText.gameObject.SetActive(false);
                    };
                }
                return layer;
            }
        }

        private T Add<T>(string name) where T : Component
        {
            GameObject go = new GameObject(name);
            go.transform.parent = transform;
            go.SetActive(false);
            return go.AddComponent<T>();
        }

        void Update()
        {
            if (hintText.gameObject.activeSelf && Time.time >= hideHintAt)
                hintText.gameObject.SetActive(false);
            if (guideText.gameObject.activeSelf && Time.time >= hideGuideAt)
                guideText.gameObject.SetActive(false);
        }

        /// <summary>
        /// A hint with no target, shown for the seconds.
        /// </summary>
        public static void ShowHintTextNoTarget(bool show, string text, int seconds)
        {
            Layer.hintText.text = text;
            Layer.hintText.gameObject.SetActive(show);
            Layer.hideHintAt = Time.time + seconds;
        }

        /// <summary>
        /// The guide's text with no target, shown for the seconds.
        /// </summary>
        public static void ShowGuideTextNoTarget(bool show, string text, int seconds)
        {
            Layer.guideText.text = text;
            Layer.guideText.gameObject.SetActive(show);
            Layer.hideGuideAt = Time.time + seconds;
        }

        /// <summary>
        /// A hint by its target, on the side the direction gives, until it is replaced.
        /// </summary>
        public static void ShowHintText(bool show, string text, Component target, Dircetions direction)
        {
            Layer.hintText.text = null == target ? text : text + " (" + target.name + " " + direction + ")";
            Layer.hintText.gameObject.SetActive(show);
            Layer.hideHintAt = float.MaxValue;
        }

        /// <summary>
        /// Masks the screen but the target (and the rectangle around it); a null target lifts the mask.
        /// </summary>
        public static void SetMask(Component target, Vector4 rect)
        {
            MaskTarget = target;
            Layer.mask.spriteName = null == target ? string.Empty : target.name;
            Layer.mask.gameObject.SetActive(null != target);
            Layer.skip.gameObject.SetActive(null != target);
        }

        public static void SetMask(Component target)
        {
            SetMask(target, new Vector4());
        }

        public static void HideMask()
        {
            SetMask(null, new Vector4());
        }

        public static void HideSkip()
        {
            Layer.skip.gameObject.SetActive(false);
        }
    }
}
