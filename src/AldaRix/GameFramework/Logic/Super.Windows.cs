using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using UnityEngine;

namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// The window kinds: making their frames, placing and closing them.
    /// </summary>
    public static partial class Super
    {
        /// <summary>
        /// The bag part while the character sheet shows it.
        /// </summary>
        public static UserControl _ParcelPart;

        /// <summary>
        /// The child window's frame: its title and the close button, which asks the owner to close
        /// it (NotifyClose(-1)); the window comes over the others.
        /// </summary>
        public static void InitChildWindow(GChildWindow window, string title)
        {
            AddPart<UILabel>(window, "Title").text = title;
            AddPart<GButton>(window, "CloseBtn").MouseLeftButtonUp = delegate(object sender, MouseEvent e)
            {
                window.NotifyClose(-1);
            };
            window.Width = System.Math.Max(window.HeadWidth, window.BodyWidth);
            window.Height = window.HeadHeight + window.BodyHeight;
            GChildWindow.ZZ++;
            Canvas.SetZIndex(window, GChildWindow.ZZ);
        }

        /// <summary>
        /// The frame of a window whose title is a picture (ImgTitle).
        /// </summary>
        public static void InitChildWindow1(GChildWindow window, string title)
        {
            window.ImgTitle = title;
            InitChildWindow(window, title);
        }

        public static void CloseChildWindow(Canvas root, GChildWindow window)
        {
            Object.Destroy(window.gameObject);
        }

        public static void InitNoTitleWindow(NoTitleWindow window)
        {
            AddPart<GButton>(window, "CloseButton");
        }

        public static void CloseNoTitleWindow(Canvas root, NoTitleWindow window)
        {
            Object.Destroy(window.gameObject);
        }

        public static void InitNoBorderWindow(NoBorderWindow window)
        {
        }

        public static void CloseNoBorderWindow(Canvas root, NoBorderWindow window)
        {
            Object.Destroy(window.gameObject);
        }

        public static void InitBitmapWindow(GBitmapWindow window)
        {
        }

        public static void CloseBitmapWindow(Canvas root, GBitmapWindow window)
        {
            Object.Destroy(window.gameObject);
        }

        /// <summary>
        /// The left of a child of this width, centred in the width of its parent.
        /// </summary>
        public static int GetChildLeft(int parentWidth, int childWidth)
        {
            return (parentWidth - childWidth) / 2;
        }

        public static int GetChildTop(int parentHeight, int childHeight)
        {
            return (parentHeight - childHeight) / 2;
        }

        /// <summary>
        /// Puts the two windows side by side, first on the left, centred together in the width.
        /// </summary>
        public static void SetChildCoordinate(int parentWidth, int parentHeight, GChildWindow first, GChildWindow second)
        {
            first.Left = (parentWidth - first.Width - second.Width) / 2;
            second.Left = first.Left + first.Width;
            second.Top = first.Top;
        }

        /// <summary>
        /// The screen point at the centre of the object.
        /// </summary>
        public static Vector3 GetObjectCenterPos(Component obj)
        {
            return null == obj ? Vector3.zero : obj.transform.position;
        }
    }
}
