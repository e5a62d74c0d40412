using System;
using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using Server.Data;
using UnityEngine;

namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// The message boxes, guide window and rules that the NPC router and the HUD's entry work use.
    /// </summary>
    public static partial class Super
    {
        public static GChildWindow ShowMessageBox(Canvas root, int type, string title, string text, int x, int y, int width, int height)
        {
            return ShowMessageBox(root, type, title, text, x, y, width, height, 1.0);
        }

        /// <summary>
        /// A message box over the main window with one button per label: a button raises the
        /// handler with its index as ID and closes the box.
        /// </summary>
        public static void ShowMessageBoxEx(string title, string text, DPSelectedItemEventHandler handler, string[] buttonLabels)
        {
            GChildWindow window = AddPart<GChildWindow>(MainWindowRoot, "MessageBox");
            AddPart<UILabel>(window, "Title").text = title;
            AddPart<UILabel>(window, "Text").text = text;
            for (int i = 0; i < buttonLabels.Length; i++)
            {
                int id = i;
                GButton button = AddPart<GButton>(window, "Btn" + i);
                AddPart<UILabel>(button, "Label").text = buttonLabels[i];
                button.MouseLeftButtonUp = delegate(object sender, MouseEvent e)
                {
                    CloseMessageBox(MainWindowRoot, window);
                    handler(window, new DPSelectedItemEventArgs { ID = id });
                };
            }
        }

        /// <summary>
        /// The guide window of that kind (what is missing and where to get it); a link picked in
        /// it goes to the handler and closes it.
        /// </summary>
        public static void ShowGuideWindow(BaodianGuidePart.GuideType type, DPSelectedItemEventHandler handler, string links, string title)
        {
            GChildWindow window = AddPart<GChildWindow>(MainWindowRoot, "GuideWindow");
            BaodianGuidePart part = U3DUtils.NEW<BaodianGuidePart>();
            window.SetContent(window.BodyPresenter, part);
            part.SetWindowType(type, links, title);
            part.DPSelectedItem = delegate(object sender, DPSelectedItemEventArgs e)
            {
                CloseMessageBox(MainWindowRoot, window);
                if (null != handler)
                {
                    handler(sender, e);
                }
            };
        }

        /// <summary>
        /// A voice line of the guide (Audio/YinDao/…), once or in a loop.
        /// </summary>
        public static void PlayYinDaoSound(string fileName, bool play, bool loop)
        {
            if (play)
            {
                Global.PlaySoundAudio("Audio/YinDao/" + fileName, loop);
            }
        }

        /// <summary>
        /// The task's two counters reach the counts that complete it.
        /// </summary>
        public static bool JugeTaskComplete(TaskVO task, int val1, int val2)
        {
            return val1 >= task.TargetNum1 && val2 >= task.TargetNum2;
        }

        /// <summary>
        /// The size of the main UI in pixels.
        /// </summary>
        public static Vector2 GetMainUISize()
        {
            return new Vector2((float)Global.GlobalMainWindow.ActualWidth, (float)Global.GlobalMainWindow.ActualHeight);
        }

        /// <summary>
        /// The map's loading screen goes once the map is in.
        /// </summary>
        public static void DestroyLoadingMap()
        {
            GameObject loading = GameObject.Find("LoadingMap");
            if (null != loading)
            {
                UnityEngine.Object.Destroy(loading);
            }
        }

        /// <summary>
        /// The NPC buys goods that have a sale price.
        /// </summary>
        public static bool CanSaleOutGoods(GoodsData goodsData)
        {
            return Global.GetGoodsSaleToNpcPrice(goodsData) > 0;
        }

        /// <summary>
        /// Goods other than equipment (categories 0 to 31) are sold without asking.
        /// </summary>
        public static bool CanDirectSaleOutGoods(GoodsData goodsData)
        {
            GoodVO goods = ConfigGoods.GetGoodsXmlNodeByID(goodsData.GoodsID);
            return null == goods || goods.Categoriy < 0 || goods.Categoriy > 31;
        }
    }
}
