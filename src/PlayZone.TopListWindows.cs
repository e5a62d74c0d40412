/*
 * Opens and closes the top list window and the GongnengIcon window of the main play screen.
 * ShowTopListPartWindow first checks UIHelper.IsGongNengOpenedOrHintAddModify for
 * GongNengIDs.PaiHangBang, then creates the window once and toggles it afterwards. Closing the top
 * list re-enables Global.MainCamera and drops topListPart. The icon window opens next to a given
 * transform and sends each pick to another Show method after closing itself.
 */
using System;
using GameEngine = AldaRix.GameEngine;
using AldaRix.GameEngine.SilverLight;

public partial class PlayZone
{
    public void CloseTopListWindow()
    {
        // Child windows are cleaned and the window hidden while topListPart still exists; only
        // then is the part dropped and the main camera enabled again.
        if (null != TopListWindow)
        {
            topListPart.CleanUpChildWindows(); 
            TopListWindow.Visibility = false;
            CloseChildWindow(TopListWindow);            
            topListPart = null; 
            UnityEngine.Camera currCamera = AldaRix.GameEngine.Logic.Global.MainCamera;
            currCamera.enabled = true;
        }
    }

    /// 显示排行榜界面.
    /// </summary>
    public void ShowTopListPartWindow(int nType = 0)
    {
        // When the check fails, the method returns without creating or toggling anything.
        if (false == UIHelper.IsGongNengOpenedOrHintAddModify(GongNengIDs.PaiHangBang))
        {
            return;
        }

        if (null != TopListWindow)
        {
            if (true == TopListWindow.Visibility)
            {
                CloseTopListWindow();
            }
            else
            {
                topListPart.ResetGetNewData();
                TopListWindow.Visibility = true;
            }
        }
        else
        {
            TopListWindow = GameEngine.Logic.U3DUtils.NEW<GChildWindow>();
            TopListWindow.Modal = true;
            TopListWindow.IsShowModal = true;
            TopListWindow.IsWindow = true;
            InitChildWindow(TopListWindow, GameEngine.Logic.Global.GetLang("排行榜"));
            TopListWindow.ChildWindowClose = delegate(object s, EventArgs e)
            {
                CloseTopListWindow();
                return true;
            };
            Root.Children.Add(TopListWindow);
            topListPart = GameEngine.Logic.U3DUtils.NEW<TopListPart>();
            // nType reaches the part only here, on first creation.
            topListPart.InitPartData(nType);
            topListPart.DPSelectedItem = delegate(object s, AldaRix.GameFramework.Logic.DPSelectedItemEventArgs e)
            {
                // ID 0 closes the window and, if the main menu's open panel type is TopListPart,
                // returns to the main panel through the mediator from Facade.
                if (0 == e.ID)
                {
                    CloseTopListWindow();

                    // 重新在这个界面的时候，则返回到欢迎界面.
                    if (GameMainMenuMediator.openPanelType == typeof(TopListPart))
                    {
                        GameMainMenuMediator gmMediator = Facade.GetInstance().getMediatorByType(typeof(GameMainMenuMediator)) as GameMainMenuMediator;
                        gmMediator.showGameMainPanel();
                    }
                }

                // Separate check: ID 1 with IDType above 1 requests that role's attributes via
                // SpriteGetOtherAttrib(e.IDType); IDType 0 or 1 is ignored.
                if ((1 == e.ID) && (1 < e.IDType))
                {
                    AldaRix.GameEngine.Network.GameInstance.Game.SpriteGetOtherAttrib(e.IDType);
                }
            };
            TopListWindow.SetContent(TopListWindow.BodyPresenter, topListPart);
        }
    }

    /// 关闭功能图标窗口.
    /// </summary>
    public void CloseGongnengIconWindow()
    {
        // Hides and closes the window and drops gongnengIconPart, but GongnengIconWindow stays
        // set.
        if (null != GongnengIconWindow)
        {
            GongnengIconWindow.Visibility = false;
            CloseChildWindow(GongnengIconWindow);            
            gongnengIconPart = null;
        }
    }


    /// 显示功能图标窗口.
    /// </summary>
    public void ShowGongnengIconWindow(UnityEngine.Transform trans)
    {
        if (null != GongnengIconWindow)
        {
            if (true == GongnengIconWindow.Visibility)
            {
                CloseGongnengIconWindow();
            }
            else
            {
                GongnengIconWindow.Visibility = true;
            }
        }
        else
        {
            GongnengIconWindow = GameEngine.Logic.U3DUtils.NEW<GChildWindow>();
            GongnengIconWindow.ModalType = GameEngine.Logic.ChildWindowModalType.TransBak;
            InitChildWindow(GongnengIconWindow, GameEngine.Logic.Global.GetLang("功能"));                                                

            // A click on the modal background closes the window.
            GongnengIconWindow.ChildWindowModalBakClick = delegate(object s, EventArgs e)
            {
                CloseGongnengIconWindow();
                return true;
            };

            Root.Children.Add(GongnengIconWindow);
            gongnengIconPart = GameEngine.Logic.U3DUtils.NEW<GongnengIconPart>();
            gongnengIconPart.DPSelectedItem = delegate(object s, AldaRix.GameFramework.Logic.DPSelectedItemEventArgs e)
            {
                // Closes before dispatching, so any pick dismisses the window, including IDs with
                // no handler such as 2; IDs 0, 1, 3 and 4 then open their own windows.
                CloseGongnengIconWindow();
                if (0 == e.ID)
                {
                    ShowMingXiangWindow();
                }

                if (1 == e.ID)
                {
                    ShowEmailWindow();
                }

                if(3 == e.ID)
                {
                    ShowSystemSettingWindow();
                }

                if (4 == e.ID)
                {
                    ShowAutoPlayWindow(false);
                }
            };

            // Takes world x and y from trans and keeps its own z, then moves 120 local units down,
            // e.g. local y 300 becomes 180. A null trans leaves the default position, and the
            // placement happens only on creation.
            if (null != trans)
            {
                UnityEngine.Transform tran = GongnengIconWindow.transform;
                tran.position = new UnityEngine.Vector3(trans.position.x, trans.position.y, tran.position.z);                
                tran.localPosition = new UnityEngine.Vector3(tran.localPosition.x, tran.localPosition.y-120, tran.localPosition.z);
            }
            GongnengIconWindow.SetContent(GongnengIconWindow.BodyPresenter, gongnengIconPart, 0, 0, false);
        }
    }
}
