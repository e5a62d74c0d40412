/*
 * Shows one member row (name button plus occupation, level, duty and force labels) and turns a
 * click on it into a popup menu. The caller fills the row through the text properties, RoleID,
 * ZhiWuID, IsOnline and setItemIndex. OnClick checks that the touch lies in the allowed horizontal
 * band, then calls CreateMenuWindow. That method builds a GTxtMenuPart on first use, parents it
 * under this row and places it near the last touch; later clicks only toggle it. A chosen item
 * goes through ItemFunction, which either requests another role's attributes or raises
 * DPSelectedItem with an action ID, and clearing SelectedState hides the menu.
 */
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public class FamilyMembersInfoListItem : UserControl
{

    public UILabel lblOcupation;
    public UILabel lblLevel;
    public UILabel lblDuty;
    public UILabel lblForce;
    public GButton btnPersonImg;
    public UISprite backBg;
    /// <summary>
    /// Raised by ItemFunction for every menu action except viewing; while it is null those actions
    /// do nothing.
    /// </summary>
    public DPSelectedItemEventHandler DPSelectedItem;
    public UISprite texSelected;
    Canvas Root;
    int _RoleID = 0;
    public UISprite texUnderLine;
    int _BHZhiWu = 0;
    bool _SelectedState = false;
    /// <summary>
    /// Built lazily by CreateMenuWindow and reused afterwards; kept out of serialization because it
    /// only exists at runtime.
    /// </summary>
    [System.NonSerialized] public GTxtMenuPart menuPart;
    int _zhiWuID = -1;

    #region << BEVA INIT >>
    /// <summary>
    /// Root aliases Container; the other members here use Container directly.
    /// </summary>
    protected override void InitializeComponent()
    {
        this.Root = this.Container;
    }
    #endregion


    /// <summary>
    /// Write-only; passes the brush straight to the container background.
    /// </summary>
    public Brush BodyBackground
    {
        set
        {
            this.Container.Background = value;
        }
    }

    public int RoleID
    {
        get
        {
            return _RoleID;
        }
        set
        {
            _RoleID = value;
        }
    }

    public string Level
    {
        get
        {
            return lblLevel.text;
        }
        set
        {
            lblLevel.text = value;
        }
    }


    /// <summary>
    /// The name lives on the person button's label, and ItemFunction sends this same text as the
    /// title of the action with ID 2.
    /// </summary>
    public string RoleName
    {
        get
        {
            return btnPersonImg.Label.text;
        }
        set
        {
            btnPersonImg.Label.text = value;
            float width = 0f;
            float height = 0f;
            width = this.btnPersonImg.Label.transform.localScale.x * this.btnPersonImg.Label.relativeSize.x;
            height = this.btnPersonImg.Label.transform.localScale.y * this.btnPersonImg.Label.relativeSize.y;

        }
    }

    public string Occ
    {
        get
        {
            return lblOcupation.text;
        }
        set
        {
            lblOcupation.text = value;
        }
    }

    public int BHZhiWu
    {
        get
        {
            return _BHZhiWu;
        }
        set
        {
            _BHZhiWu = value;
        }
    }
    public string Zw
    {
        get
        {
            return lblDuty.text;
        }
        set
        {
            lblDuty.text = value;
        }


    }

    public string MemberForce
    {
        get
        {
            return lblForce.text;
        }
        set
        {
            lblForce.text = value;
        }
    }

    /// <summary>
    /// Only 1 and 0 are handled. Online gives the duty label its own color and the name another,
    /// while offline gives all five labels one shared color. Any other value leaves the colors
    /// unchanged.
    /// </summary>
    public int IsOnline
    {
        set
        {
            if (value == 1)
            {
                lblOcupation.color = NGUIMath.HexToColorEx(0xffffff, 0f);
                lblLevel.color = NGUIMath.HexToColorEx(0xffffff, 0f);
                lblDuty.color = NGUIMath.HexToColorEx(0xff9d08, 0f);
                lblForce.color = NGUIMath.HexToColorEx(0xffffff, 0f);
                btnPersonImg.Label.color = NGUIMath.HexToColorEx(0x00ff00, 0f);
            }
            else if (value == 0)
            {
                lblOcupation.color = NGUIMath.HexToColorEx(0x757575, 0f);
                lblLevel.color = NGUIMath.HexToColorEx(0x757575, 0f);
                lblDuty.color = NGUIMath.HexToColorEx(0x757575, 0f);
                lblForce.color = NGUIMath.HexToColorEx(0x757575, 0f);
                btnPersonImg.Label.color = NGUIMath.HexToColorEx(0x757575, 0f);
            }

        }
    }

    /// <summary>
    /// Stripes the list: even indices show backBg and odd ones hide it, so index 0 shows, 1 hides
    /// and 2 shows.
    /// </summary>
    public void setItemIndex(int value)
    {
        if (value % 2 == 0)
        {
            backBg.gameObject.SetActive(true);
        }
        else
        {
            backBg.gameObject.SetActive(false);
        }
    }

    public void ChangeTextColor(bool onlineState)
    {
    }

    /// <summary>
    /// Hover feedback applies only while GameCursorImageID is below 100. Otherwise the cursor and
    /// alpha are left as they are.
    /// </summary>
    void UserControl_MouseEnter(MouseEvent e)
    {
        if(Global.Data.GameCursorImageID < 100)
        {
            this.Cursor = AldaRix.GameEngine.SilverLight.Cursors.Hand;
            this.BackgroundAlpha = 0.2f;
        }
    }

    /// <summary>
    /// Reverses the hover state under the same cursor-ID condition, dropping alpha back to 0.01.
    /// </summary>
    void UserControl_MouseLeave(MouseEvent e)
    {
        if (Global.Data.GameCursorImageID < 100)
        {
            this.Cursor = AldaRix.GameEngine.SilverLight.Cursors.Auto;
            this.BackgroundAlpha = 0.01f;
        }
    }

    /// <summary>
    /// Setting this shows or hides texSelected when that sprite exists. Setting it to false also
    /// hides an open menu, so a deselected row never keeps its popup.
    /// </summary>
    public bool SelectedState
    {
        get
        {
            return _SelectedState;
        }
        set
        {
            _SelectedState = value;
            if (null != texSelected)
            {
                NGUITools.SetActiveSelf(texSelected.gameObject, _SelectedState);
            }
            Vector2 touchPos = UICamera.lastTouchPosition;
            if (!_SelectedState && menuPart != null)
            {
                menuPart.Visibility = false;
            }
        }
    }

    /// <summary>
    /// CreateMenuWindow reads this only when it first builds the menu. Changing it afterwards does
    /// not change the items of an existing menu.
    /// </summary>
    public int ZhiWuID { get; set; }

    public void RefreshPopupMenu(int zhiwuID)
    {
    }

    /// <summary>
    /// The bounds are compared after dividing by ScreenScaleX, and both ends are exclusive. With a
    /// scale of 2, x = 40 gives 20 and passes, while x = 30 gives 15 and fails.
    /// </summary>
    bool InClickArea(Vector2 touchPos)
    {
        if (touchPos.x / Global.Data.ScreenScaleX > 18 && touchPos.x / Global.Data.ScreenScaleX < 921)
        {
            return true;
        }
        return false;
    }

    public void OnClick()
    {
        Vector2 touchPos = UICamera.lastTouchPosition;
        if (InClickArea(touchPos))
        {
            CreateMenuWindow();
        }
    }

    /// <summary>
    /// An existing menu is only toggled and repositioned before it is shown, so its items stay as
    /// they were when first built.
    /// </summary>
    public void CreateMenuWindow()
    {
        if (null != menuPart)
        {
            if (menuPart.Visibility)
            {
                menuPart.Visibility = false;
            }
            else
            {
                ResetMenuPartPos();
                menuPart.Visibility = true;
            }
            return;
        }
        menuPart = U3DUtils.NEW<GTxtMenuPart>();
        menuPart.Width = 150;
        menuPart.ItemHeight = 35;
        // Your own row gets a single item: 5 when ZhiWuID is 1, otherwise 4.
        if (RoleID == Global.Data.roleData.RoleID)
        {
            if (ZhiWuID == 1)
            {
                menuPart.AddMenuItem(5, Global.GetLang(Global.GetLanguagesByName("public_JSZM")));
            }
            else
            {
                menuPart.AddMenuItem(4, Global.GetLang(Global.GetLanguagesByName("public_TCZM")));
            }
        }
        else
        {
            // On another member's row, ZhiWuID 1 yields items 0–3, 2 yields 0–2, and 3, 4 or 0
            // yield 0–1. Any other value renders an empty menu.
            if (ZhiWuID == 1) //成员是掌门
            {
                menuPart.AddMenuItem(0, Global.GetLang(Global.GetLanguagesByName("Public_Look")));
                menuPart.AddMenuItem(1, Global.GetLang(Global.GetLanguagesByName("Public_PrivateChat")));
                menuPart.AddMenuItem(2, Global.GetLang(Global.GetLanguagesByName("Public_KickOut")));
                menuPart.AddMenuItem(3, Global.GetLang(Global.GetLanguagesByName("Public_Appoint")));
            }
            else if (ZhiWuID == 2) //长老
            {
                menuPart.AddMenuItem(0, Global.GetLang(Global.GetLanguagesByName("Public_Look")));
                menuPart.AddMenuItem(1, Global.GetLang(Global.GetLanguagesByName("Public_PrivateChat")));
                menuPart.AddMenuItem(2, Global.GetLang(Global.GetLanguagesByName("Public_KickOut")));
            }
            else if (ZhiWuID == 3 || ZhiWuID == 4 || ZhiWuID == 0) //其他
            {
                menuPart.AddMenuItem(0, Global.GetLang(Global.GetLanguagesByName("Public_Look")));
                menuPart.AddMenuItem(1, Global.GetLang(Global.GetLanguagesByName("Public_PrivateChat")));
            }
        }
        menuPart.RenderMenu();
        // Item IDs 0–6 are forwarded, but ItemFunction has no case for 6, so 6 only closes the
        // menu. The menu is hidden after any item, but a sender that is not a GTxtMenuItem returns
        // early and leaves it open.
        menuPart.MenuItemClick = (s, e) =>
        {
            GTxtMenuItem menuItem = s as GTxtMenuItem;
            if (null == menuItem)
            {
                return;
            }
            if (menuItem.MenuItemID >= 0 && menuItem.MenuItemID <= 6)
            {
                ItemFunction(menuItem.MenuItemID);
            }
            menuPart.Visibility = false;
            return;

        };
        menuPart.SelectIndex = -1;
        // The menu must be parented before positioning, because ResetMenuPartPos sets the local z,
        // which depends on the parent.
        U3DUtils.AddChild(this.transform.gameObject, menuPart.gameObject, true);

        ResetMenuPartPos();
    }

    /// <summary>
    /// Clamps the last touch so the menu stays on screen: y is raised to at least 165 scaled and x
    /// is capped at 775 scaled. With both scales at 1, a touch at (900, 100) becomes (775, 165).
    /// The point goes through ScreenToWorldPoint at z −0.1, then local z is forced to −10.
    /// </summary>
    void ResetMenuPartPos()
    {
        Vector3 tmpV3 = Vector3.zero;
        tmpV3 = new Vector3(UICamera.lastTouchPosition.x, UICamera.lastTouchPosition.y, -0.1f);
        if (UICamera.lastTouchPosition.y < 165 * Global.Data.ScreenScaleY)
        {
            tmpV3 = new Vector3(UICamera.lastTouchPosition.x, 165 * Global.Data.ScreenScaleY, -0.1f);
        }
        if (UICamera.lastTouchPosition.x > 775 * Global.Data.ScreenScaleX)
        {
            tmpV3 = new Vector3(775 * Global.Data.ScreenScaleX, tmpV3.y, -0.1f);
        }
        menuPart.transform.position = UICamera.mainCamera.ScreenToWorldPoint(tmpV3);
        tmpV3 = menuPart.transform.localPosition;
        tmpV3.z = -10f;
        menuPart.transform.localPosition = tmpV3;
    }

    /// <summary>
    /// Maps menu IDs to actions. Item 0 requests another role's attributes and does nothing on your
    /// own row. Items 1, 2 and 3 raise DPSelectedItem with IDs 2, 1 and 0, while items 4 and 5 keep
    /// their own IDs.
    /// </summary>
    void ItemFunction(int idx)
    {
        switch (idx)
        {
            case 0:
                if (RoleID != Global.Data.roleData.RoleID)
                {
                    GameInstance.Game.SpriteGetOtherAttrib(RoleID);
                }
                break;
            case 1:
                //私聊
                if (DPSelectedItem != null)
                {
                    DPSelectedItem(this, new DPSelectedItemEventArgs() { ID = 2, Title = btnPersonImg.Label.text });
                }
                break;
            case 2:
                if (DPSelectedItem != null)
                {
                    DPSelectedItem(this, new DPSelectedItemEventArgs() { ID = 1 });
                }

                break;
            case 3:
                if (DPSelectedItem != null)
                {
                    DPSelectedItem(this, new DPSelectedItemEventArgs() { ID = 0 });
                }
                break;
            case 4://退出帮派
                if (DPSelectedItem != null)
                {
                    DPSelectedItem(this, new DPSelectedItemEventArgs() { ID = 4 });
                }
                break;
            case 5://解散帮派
                if (DPSelectedItem != null)
                {
                    DPSelectedItem(this, new DPSelectedItemEventArgs() { ID = 5 });
                }
                break;

        }

    }
}
