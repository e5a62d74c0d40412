using System;
using AldaRix.Drawing;
using AldaRix.GameEngine.Logic;
using UnityEngine;

namespace AldaRix.GameEngine.SilverLight
{
    public delegate bool ChildWindowCloseEventHandler(object sender, EventArgs e);

    /// <summary>
    /// A window over the others, such as a message box: a head with its title and close button
    /// ("CloseBtn") and a body (BodyPresenter) that holds the part. MessageBoxReturn is the button
    /// that closed a message box.
    /// </summary>
    public class GChildWindow : UserControl
    {
        /// <summary>
        /// The highest Z index given to a child window: raising one puts it over all the others.
        /// </summary>
        public static int ZZ;

        public ChildWindowCloseEventHandler ChildWindowClose;

        /// <summary>
        /// Asked when the modal background around the window is clicked.
        /// </summary>
        public ChildWindowCloseEventHandler ChildWindowModalBakClick;

        public int MessageBoxReturn;

        public double HeadLeft, HeadTop, HeadWidth, HeadHeight;
        public double BodyLeft, BodyTop, BodyWidth, BodyHeight;

        public ChildWindowModalType ModalType;
        public bool Modal, IsWindow, IsShowModal;
        public string ImgTitle;

        /// <summary>
        /// The scene's map point when the window's range was last limited.
        /// </summary>
        public Point MapPoint;

        /// <summary>
        /// The screen point the window opens from.
        /// </summary>
        public Vector3 WinTouchPos;

        private Canvas bodyPresenter;

        public Canvas BodyPresenter
        {
            get
            {
                if (null == bodyPresenter)
                {
                    bodyPresenter = new GameObject("Body").AddComponent<Canvas>();
                    bodyPresenter.transform.parent = transform;
                }
                return bodyPresenter;
            }
        }

        /// <summary>
        /// Puts the part in the presenter at (left, top), in place of what was there.
        /// </summary>
        public void SetContent(Canvas presenter, UserControl content, double left = 0, double top = 0, bool destroyOld = true)
        {
            foreach (UserControl old in presenter.GetComponentsInChildren<UserControl>(true))
            {
                if (old != content && old.transform.parent == presenter.transform && destroyOld)
                {
                    old.Destroy();
                }
            }
            presenter.Children.Add(content);
            content.Left = left;
            content.Top = top;
        }

        /// <summary>
        /// Closes the window as its close button does (id is what closed it): the owner is asked,
        /// and unless it refuses, the window goes out of sight.
        /// </summary>
        public void NotifyClose(int id)
        {
            MessageBoxReturn = id;
            if (null == ChildWindowClose || ChildWindowClose(this, EventArgs.Empty))
            {
                Visibility = false;
            }
        }

        /// <summary>
        /// Moves the window and all under it to the named layer.
        /// </summary>
        public void ResetLayer(Transform t, string layerName)
        {
            int layer = LayerMask.NameToLayer(layerName);
            foreach (Transform child in t.GetComponentsInChildren<Transform>(true))
            {
                child.gameObject.layer = layer;
            }
        }
    }

    /// <summary>
    /// A window without a title bar; its close button is CloseButton.
    /// </summary>
    public class NoTitleWindow : UserControl
    {
        public Point MapPoint;
    }

    /// <summary>
    /// A window without a frame.
    /// </summary>
    public class NoBorderWindow : UserControl
    {
        public double BodyLeft, BodyTop, BodyWidth, BodyHeight;
        public SolidColorBrush BodyBackBrush;
        public double BodyBackOpacity = 1;

        private Canvas bodyPresenter;

        public Canvas BodyPresenter
        {
            get
            {
                if (null == bodyPresenter)
                {
                    bodyPresenter = AddChild<Canvas>("Body");
                }
                return bodyPresenter;
            }
        }

        /// <summary>
        /// Puts the part in the presenter at (left, top).
        /// </summary>
        public void SetContent(Canvas presenter, UserControl content, double left = 0, double top = 0)
        {
            presenter.Left = BodyLeft;
            presenter.Top = BodyTop;
            presenter.Children.Add(content);
            content.Left = left;
            content.Top = top;
        }
    }

    /// <summary>
    /// A window that is a picture (WinBackgroundURL) with its body (Body, at BodyLeft, BodyTop); its
    /// close button (placed and drawn by the CloseButton… members) asks the owner through
    /// ChildWindowClose.
    /// </summary>
    public class GBitmapWindow : UserControl
    {
        public ChildWindowCloseEventHandler ChildWindowClose;
        public double BodyLeft, BodyTop, BodyWidth, BodyHeight;
        public double CloseButtonWidth, CloseButtonHeight, CloseButtonLeft, CloseButtonTop;
        public string CloseButtonFill, CloseButtonTransformFill;

        private Canvas body;

        public ImageURL WinBackgroundURL
        {
            get { return BodyBackgroundURL; }
            set { BodyBackgroundURL = value; AddChild<UISprite>("Background").spriteName = value.URL; }
        }

        public Canvas Body
        {
            get
            {
                if (null == body)
                {
                    body = AddChild<Canvas>("Body");
                }
                return body;
            }
        }

        /// <summary>
        /// Puts the part in the body, at the body's place in the picture.
        /// </summary>
        public void SetContent(Canvas presenter, UserControl content)
        {
            presenter.Left = BodyLeft;
            presenter.Top = BodyTop;
            presenter.Children.Add(content);
            content.Left = 0;
            content.Top = 0;
        }
    }
}
