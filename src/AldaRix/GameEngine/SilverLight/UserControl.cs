using UnityEngine;

namespace AldaRix.GameEngine.SilverLight
{
    /// <summary>
    /// A part of the UI: it builds itself (InitializeComponent) once when it is made.
    /// </summary>
    public class UserControl : MonoBehaviour
    {
        private bool initialized;

        protected virtual void Awake()
        {
            if (!initialized)
            {
                initialized = true;
                InitializeComponent();
            }
        }

        protected virtual void InitializeComponent()
        {
        }

        public virtual void Destroy()
        {
            Object.Destroy(gameObject);
        }
    }
}
