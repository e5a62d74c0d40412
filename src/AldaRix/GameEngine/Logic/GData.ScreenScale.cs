using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    public partial class GData
    {
        /// <summary>
        /// How much wider and higher the screen is than the 960 by 640 the UI is laid out for.
        /// </summary>
        public float ScreenScaleX
        {
            get { return Screen.width / 960f; }
        }

        public float ScreenScaleY
        {
            get { return Screen.height / 640f; }
        }
    }
}
