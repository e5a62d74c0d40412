/*
 * Builds, shows, hides and tears down the faction-related child windows of the play zone, each
 * held in a window field paired with the part placed inside it. A Show method builds its window
 * lazily: it creates a GChildWindow, adds it to the visual tree, creates the part, wires the
 * part's callbacks and sets the part as the window's content. Most Show methods called again on an
 * existing window toggle it, hiding a visible one or re-showing a hidden one. Most Close methods
 * hide the window, close it and null both fields so the next Show rebuilds it, but the two
 * 648-wide windows that have Close methods only hide, so their window and part are reused and
 * their data refetched. Part callbacks pass control between windows, for example from the faction
 * window to the list, rule, chat or create windows, and back through ProcessFactionEvent.
 */
using System;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameEngine.Network;


public partial class PlayZone : BasePlayZone, ISystemHelpPart
	{
		#region FactionPart

		/// <summary>
		/// The two mini windows are non-modal and built at most once while open; null means not
		/// open, because their Close methods null the field again.
		/// </summary>
		protected GChildWindow FamilyActiveCityWarBoxMiniWindow = null;
		protected GChildWindow FamilyActiveNewCityWarBoxMiniWindow = null;


		/// <summary>
		/// A null window field means not built; a non-null one may still be hidden, and the Show
		/// methods branch on which of these holds.
		/// </summary>
		protected GChildWindow FamilyWindow = null;
		protected GChildWindow FamilyRedPacketGetWindow = null;
		protected GChildWindow LianluWindow = null;
		protected GChildWindow FamilyListWindow = null;
		protected GChildWindow FamilyCreateWindow = null;
		protected GChildWindow FamilyLingDiWindow = null;
		protected GChildWindow ZhengDuoGuizeWindow = null;
		protected GChildWindow FamilyHangChengWindow = null;

		/// <summary>
		/// Parts are nulled together with their windows in the Close methods, so a non-null part
		/// normally means its window is also built.
		/// </summary>
		protected FamilyPart familyPart = null;
		protected FamilyNewPart familyNewPart = null;
		protected FamilyRedPacketGetPart familyRedPacketGetPart = null;

		protected LianluPart lianluPart = null;
		
		protected GChildWindow familyRequestWindow = null;
		protected FamilyRequestPart family_Part_Request = null;
		protected FamilyListPart familylistPart = null;
		protected CreatFamilyPart familyCreatePart = null;
		protected FamilyLingdiPart familyLingdiPart = null;
		protected ZhengDuoGuizePart zhengDuoGuizePart = null;
		protected FamilyHangChengPart familyHangChengPart = null;
        /// <summary>
        /// Left without an initializer, but as fields they still start as null, the same as the
        /// ones above.
        /// </summary>
        protected FamilyActiveCityWarBoxMini familyActiveCityWarBoxMini;
        protected FamilyActiveNewCityWarBoxMini familyActiveNewCityWarBoxMini;

		/// <summary>
		/// Toggles the window when it already exists; pageID is passed to InitPartData both on
		/// first build and on re-show, so calling with pageID 2 on a hidden window shows it on page
		/// 2.
		/// </summary>
		public void ShowLianluWindow(int pageID = 0)
		{
			// Runs on every call, including calls that end up closing the window.
			CloseSkipUI();

			if (LianluWindow != null && lianluPart != null)
			{
				if (LianluWindow.Visibility)
				{
					CloseLianluWindow();
				}
				else
				{
					// Re-showing resumes the part's effects before reloading its data for the
					// requested page.
					LianluWindow.Visibility = true;

					lianluPart.PauseAllEffect(false);
					lianluPart.InitPartData(pageID);
				}

				// Returning here keeps a second window from being built over the existing one.
				return;
			}

			LianluWindow = U3DUtils.NEW<GChildWindow>();
			LianluWindow.Modal = true;
			LianluWindow.IsWindow = true;

			InitChildWindow(LianluWindow, Global.GetLang("炼炉"));
			LianluWindow.ChildWindowClose = delegate(object s, EventArgs e)
			{
                CloseLianluWindow();

				return true;
			};

			Root.Children.Add(LianluWindow);

			lianluPart = U3DUtils.NEW<LianluPart>();
			// Only the pair IDType 0 and ID 0 closes the window; the main panel is brought back
			// only when the recorded open panel type is LianluPart.
			lianluPart.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
			{
                if (e.IDType == 0 && e.ID == 0)
                {
                    CloseLianluWindow();

                    if (GameMainMenuMediator.openPanelType == typeof(LianluPart))
                    {
					    GameMainMenuMediator mainMenumediator = (GameMainMenuMediator)Facade.GetInstance().getMediatorByType(typeof(GameMainMenuMediator));
                        mainMenumediator.showGameMainPanel();
                    }
                }
            };
			lianluPart.CloseCallBack = delegate(object s, DPSelectedItemEventArgs e)
			{
                CloseLianluWindow();
			};

			// The part is sized and loaded before it is set as content, with the same page as the
			// re-show path.
			lianluPart.InitPartSize(0, 0);
			lianluPart.InitPartData(pageID);

			LianluWindow.SetContent(LianluWindow.BodyPresenter, lianluPart, 0, 0, true);
		}


		/// <summary>
		/// True only when the window is built and currently visible; a cached, hidden window counts
		/// as not shown.
		/// </summary>
		protected bool IsShowFamilyWindow()
		{
			return (null != FamilyWindow && FamilyWindow.Visibility == true);
		}

		/// <summary>
		/// Hides the window, hands it to CloseChildWindow and drops both part references, so the
		/// next ShowFamilyWindow rebuilds it; a second call finds a null field and does nothing.
		/// </summary>
		public void CloseFamilyWindow()
		{
			if (null != FamilyWindow)
			{
				FamilyWindow.Visibility = false;
				CloseChildWindow(FamilyWindow);

				FamilyWindow = null;
				familyPart = null;
                familyNewPart = null;
			}
		}

		/// <summary>
		/// Unlike most Show methods this does not toggle: an existing window makes the call return
		/// at once, and no ChildWindowClose handler is set, so it is closed through
		/// CloseRedPacketGetWindow.
		/// </summary>
		protected void ShowRedPacketGetWindow()
		{
			if (FamilyRedPacketGetWindow != null)
			{
				return;
			}

			FamilyRedPacketGetWindow = U3DUtils.NEW<GChildWindow>();
			// Non-modal with modal type None, so the window does not block the rest of the screen.
			FamilyRedPacketGetWindow.Modal = false;
			FamilyRedPacketGetWindow.ModalType = ChildWindowModalType.None;

			InitChildWindow(FamilyRedPacketGetWindow, Global.GetLang("RedPacketGet"));
			Root.Children.Add(FamilyRedPacketGetWindow);

			this.familyRedPacketGetPart = U3DUtils.NEW<FamilyRedPacketGetPart>();

			FamilyRedPacketGetWindow.SetContent(FamilyRedPacketGetWindow.BodyPresenter, this.familyRedPacketGetPart, 0, 0, true);
		}

		public void CloseRedPacketGetWindow()
		{
			if (null != FamilyRedPacketGetWindow)
			{
				FamilyRedPacketGetWindow.Visibility = false;
				CloseChildWindow(FamilyRedPacketGetWindow);

				FamilyRedPacketGetWindow = null;
				this.familyRedPacketGetPart = null;
			}
		}


		/// <summary>
		/// A second call while the window exists does nothing; the window is closed only through
		/// its close handler or CloseFamilyActiveCityWarBoxMiniWindow.
		/// </summary>
		protected void ShowFamilyActiveCityWarBoxMiniWindow()
		{
			if (FamilyActiveCityWarBoxMiniWindow != null)
			{
				return;
			}

			FamilyActiveCityWarBoxMiniWindow = U3DUtils.NEW<GChildWindow>();
			FamilyActiveCityWarBoxMiniWindow.Modal = false;

			InitChildWindow(FamilyActiveCityWarBoxMiniWindow, Global.GetLang("战盟城战信息"));
			FamilyActiveCityWarBoxMiniWindow.ChildWindowClose = delegate(object s, EventArgs e)
			{
                CloseFamilyActiveCityWarBoxMiniWindow();

				return true;
			};
			// The window is given z index 0 before it is added to Root.
			FamilyActiveCityWarBoxMiniWindow.ZIndex = 0;

			Root.Children.Add(FamilyActiveCityWarBoxMiniWindow);

			familyActiveCityWarBoxMini = U3DUtils.NEW<FamilyActiveCityWarBoxMini>();
			FamilyActiveCityWarBoxMiniWindow.SetContent(FamilyActiveCityWarBoxMiniWindow.BodyPresenter, familyActiveCityWarBoxMini, 9, 0, true);
		}

        protected void CloseFamilyActiveCityWarBoxMiniWindow()
        {
            if (null != FamilyActiveCityWarBoxMiniWindow)
            {
                FamilyActiveCityWarBoxMiniWindow.Visibility = false;
                CloseChildWindow(FamilyActiveCityWarBoxMiniWindow);

                FamilyActiveCityWarBoxMiniWindow = null;
                familyActiveCityWarBoxMini = null;
            }
        }


        /// <summary>
        /// Same build as the window above, with its own fields and part type, so both mini windows
        /// can be open at once under the same title.
        /// </summary>
        protected void ShowFamilyActiveNewCityWarBoxMiniWindow()
        {
            if (FamilyActiveNewCityWarBoxMiniWindow != null)
            {
                return;
            }

            FamilyActiveNewCityWarBoxMiniWindow = U3DUtils.NEW<GChildWindow>();
            FamilyActiveNewCityWarBoxMiniWindow.Modal = false;

            InitChildWindow(FamilyActiveNewCityWarBoxMiniWindow, Global.GetLang("战盟城战信息"));
            FamilyActiveNewCityWarBoxMiniWindow.ChildWindowClose = delegate(object s, EventArgs e)
            {
                CloseFamilyActiveNewCityWarBoxMiniWindow();

                return true;
            };
            FamilyActiveNewCityWarBoxMiniWindow.ZIndex = 0;

            Root.Children.Add(FamilyActiveNewCityWarBoxMiniWindow);

            familyActiveNewCityWarBoxMini = U3DUtils.NEW<FamilyActiveNewCityWarBoxMini>();
            FamilyActiveNewCityWarBoxMiniWindow.SetContent(FamilyActiveNewCityWarBoxMiniWindow.BodyPresenter, familyActiveNewCityWarBoxMini, 9, 0, true);
        }

        protected void CloseFamilyActiveNewCityWarBoxMiniWindow()
        {
            if (null != FamilyActiveNewCityWarBoxMiniWindow)
            {
                FamilyActiveNewCityWarBoxMiniWindow.Visibility = false;
                CloseChildWindow(FamilyActiveNewCityWarBoxMiniWindow);

                FamilyActiveNewCityWarBoxMiniWindow = null;
                familyActiveNewCityWarBoxMini = null;
            }
        }

		/// <summary>
		/// 战盟界面
		/// </summary>
		protected void ShowFamilyWindow(int bhid, bool caching = false, OpenFamilyNewPartType type = OpenFamilyNewPartType.Info)
		{
			// Toggles an existing window: visible means it is closed and rebuilt on the next call,
			// hidden means it is shown again with its current part.
			if (null != FamilyWindow)
			{
				if (FamilyWindow.Visibility)
				{
					CloseFamilyWindow();
				}
				else
				{
					FamilyWindow.Visibility = true;
				}

				return;
			}

			FamilyWindow = U3DUtils.NEW<GChildWindow>();
			FamilyWindow.Modal = true;
			FamilyWindow.IsWindow = true;

			InitChildWindow(FamilyWindow, Global.GetLang("战盟"));
			FamilyWindow.ChildWindowClose = delegate(object s, EventArgs e)
			{
                CloseFamilyWindow();

				return true;
			};

			Root.Children.Add(FamilyWindow);

            // The static open type is set before the part is created, so it is already in place
            // while the part is constructed; it is not applied to an already built window.
            FamilyNewPart.Default_OpenUI = type;

			familyNewPart = U3DUtils.NEW<FamilyNewPart>();
			// Dispatches on e.ID, and the CloseFamilyWindow call at the end runs after every
			// branch, so opening the list, rule, chat, king city or create window also closes this
			// one; branches that already closed it hit the null check the second time.
			familyNewPart.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
			{
                //战盟列表
                if (e.ID == 0)
                {
                    ShowFamilyListWindow(false);
                }
                //战旗战显示
                else if (e.ID == 1)
                {
                    ShowZhengDuoGuizeWindow(e.IDType);

                    // The flag is set only when the territory part already exists; without it the
                    // request is dropped.
                    if (e.ShowFlagUpdate && null != familyLingdiPart)
                    {
                        familyLingdiPart.DelayShowFlagUpdateWindow = true;
                    }
                }
                //战聊
                else if (e.ID == 2)
                {
                    CloseFamilyWindow();

                    ShowGameChatBoxWindow(4, e.Title);
                }
                //皇城
                else if (e.ID == 3)
                {
                    ShowFamilyHuangChengWindow(false);
                }
                //创建战盟
                else if (e.ID == -1)
                {
                    CloseFamilyWindow();

                    ShowFamilyCreateWindow(false);
                }

                // Checked separately from the ID chain; -10 brings back the main panel only when
                // the recorded open panel type is CreatFamilyPart.
                if (e.ID == -10 && GameMainMenuMediator.openPanelType == typeof(CreatFamilyPart))
                {
                    GameMainMenuMediator mainMenumediator = (GameMainMenuMediator)Facade.GetInstance().getMediatorByType(typeof(GameMainMenuMediator));
                    mainMenumediator.showGameMainPanel();
                }

                CloseFamilyWindow();
			};
			FamilyWindow.SetContent(FamilyWindow.BodyPresenter, familyNewPart, 9, 0, true);

			// Caching builds the window hidden, so a later ShowFamilyWindow call takes the re-show
			// path instead of rebuilding.
			if (caching == true)
			{
				FamilyWindow.Visibility = false;
			}
		}

		/// <summary>
		/// 关闭战盟加入申请（邀请界面）
		/// </summary>
		protected void CloseFamilyRequestWindow()
		{
			if (null != familyRequestWindow)
			{
				familyRequestWindow.Visibility = false;
				CloseChildWindow(familyRequestWindow);

				familyRequestWindow = null;
				family_Part_Request = null;
			}
		}

		/// <summary>
		/// 显示战盟加入申请界面
		/// </summary>
		protected void ShowFamilyRequestWindow()
		{
			// Toggles an existing window; the title and list header are chosen from
			// Global.IsHavingBangHui only when the window is built, so re-showing a hidden window
			// keeps the header it was built with.
			if (null != familyRequestWindow)
			{
				if (familyRequestWindow.Visibility)
				{
					CloseFamilyRequestWindow();
				}
				else
				{
					familyRequestWindow.Visibility = true;
				}

				return;
			}

			familyRequestWindow = U3DUtils.NEW<GChildWindow>();
			familyRequestWindow.Modal = true;

			Root.Children.Add(familyRequestWindow);

			family_Part_Request = U3DUtils.NEW<FamilyRequestPart>();

			if (Global.IsHavingBangHui())
			{
				InitChildWindow1(familyRequestWindow, Global.GetLang("加入战盟申请"));
				// The header image and label are set only when the part exposes them; the two
				// headers use different images and widths, 892 versus 924.
				if (family_Part_Request.head != null)
				{
					family_Part_Request.head.URL = "NetImages/GameRes/Images/Plate/familyShenqingListHead.jpg";
					family_Part_Request.head.transform.localScale = new UnityEngine.Vector3(892, 29, 1);
				}
				if (family_Part_Request.lab_head != null)
				{
					family_Part_Request.lab_head.text = Global.GetLanguagesByName("PlayZone_GameCtrl_ApplicationList");
				}
			}
			else
			{
				InitChildWindow1(familyRequestWindow, Global.GetLang("加入战盟邀请"));
				if (family_Part_Request.head != null)
				{
					family_Part_Request.head.URL = "NetImages/GameRes/Images/Plate/familyyaoqingListHead.png"; 
					family_Part_Request.head.transform.localScale = new UnityEngine.Vector3(924, 29, 1);
				}
				if (family_Part_Request.lab_head != null)
				{
					family_Part_Request.lab_head.text = Global.GetLanguagesByName("PlayZone_GameCtrl_InvitationList");
				}
			}
			
			// The part is inset 18 wide and 9 high from the window body, the same inset used by
			// the list, territory, rule and king city parts.
			family_Part_Request.InitPartSize((int)familyRequestWindow.BodyWidth - 18, (int)familyRequestWindow.BodyHeight - 9);
			family_Part_Request.InitPartData();

            // For IDType 1, BangHuiCmd 1 calls SpriteAddBHMember and any other value calls
            // SpriteAgreeToBHMember with 1; for IDType 2, BangHuiCmd 1 refuses the application and
            // any other value calls SpriteAgreeToBHMember with 0.
            family_Part_Request.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
			{
				BangHuiUIItem bhUIItem = e.Tag as BangHuiUIItem;
				if (e.IDType == 1)
				{
					if (bhUIItem.BangHuiCmd == 1)
					{
                        GameInstance.Game.SpriteAddBHMember(bhUIItem.BHID, bhUIItem.OtherRoleID, bhUIItem.OtherRoleName, 0);
					}
					else
					{
                        GameInstance.Game.SpriteAgreeToBHMember(bhUIItem.OtherRoleID, bhUIItem.BHID, bhUIItem.BHName, 1);
					}
				}
				// This test runs after the IDType 1 block, and its else branch checks for 10, so
				// IDType 1 falls through both without effect.
				if (e.IDType == 2)
				{
					if (bhUIItem.BangHuiCmd == 1)
					{
                        GameInstance.Game.SpriteRefuseApplyToBHMember(bhUIItem.BHID, bhUIItem.OtherRoleID);
					}
					else
					{
                        GameInstance.Game.SpriteAgreeToBHMember(bhUIItem.OtherRoleID, bhUIItem.BHID, bhUIItem.BHName, 0);
					}
				}
				else if (e.IDType == 10)
				{
					// This teardown differs from CloseFamilyRequestWindow: it calls Destroy on the
					// part and does not set Visibility first, then returns to the main panel
					// whenever any open panel type is recorded.
					CloseChildWindow(familyRequestWindow);
					if (familyRequestWindow != null)
					{
						familyRequestWindow = null;
					}
					if (family_Part_Request != null)
					{
						family_Part_Request.Destroy();
						family_Part_Request = null;
					}
					if (GameMainMenuMediator.openPanelType != null)
					{
						GameMainMenuMediator mainMenumediator = (GameMainMenuMediator)Facade.GetInstance().getMediatorByType(typeof(GameMainMenuMediator));
						mainMenumediator.showGameMainPanel();
					}
				}
			};
			familyRequestWindow.SetContent(familyRequestWindow.BodyPresenter, family_Part_Request, 9, 0, true);
		}

		protected void CloseFamilyListWindow()
		{
			if (null != FamilyListWindow)
			{
				FamilyListWindow.Visibility = false;
				CloseChildWindow(FamilyListWindow);

				FamilyListWindow = null;
                familylistPart = null;
			}
		}

		/// <summary>
		/// 战盟列表界面
		/// </summary>
		protected void ShowFamilyListWindow(bool caching = false)
		{
			// Re-showing a hidden list asks the part for new data, so a cached list is filled only
			// when first shown.
			if (null != FamilyListWindow)
			{
				if (FamilyListWindow.Visibility)
				{
					CloseFamilyListWindow();
				}
				else
				{
					FamilyListWindow.Visibility = true;
					familylistPart.GetNewData();
				}

				return;
			}

			FamilyListWindow = U3DUtils.NEW<GChildWindow>();
			FamilyListWindow.Modal = true;

			InitChildWindow(FamilyListWindow, Global.GetLang("战盟列表"));
            // Closing from the title bar also calls ProcessFactionEvent with Info after the list
            // is gone.
            FamilyListWindow.ChildWindowClose = delegate(object s, EventArgs e)
            {
                CloseFamilyListWindow();
                ProcessFactionEvent(OpenFamilyNewPartType.Info);
                return true;
            };

			Root.Children.Add(FamilyListWindow);

			familylistPart = U3DUtils.NEW<FamilyListPart>();
			familylistPart.InitPartSize((int)FamilyListWindow.BodyWidth - 18, (int)FamilyListWindow.BodyHeight - 9);
			familylistPart.InitPartData();

			FamilyListWindow.SetContent(FamilyListWindow.BodyPresenter, familylistPart, 9, 0, true);

            // IDs 1 and -9 close the list and call ProcessFactionEvent with Info, ID 0 closes it
            // and opens the faction window with e.IDType as bhid, -10 only closes it, and any
            // other ID does nothing.
            familylistPart.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
            {
				if (e.ID == 1)
				{
                    CloseFamilyListWindow();
                    ProcessFactionEvent(OpenFamilyNewPartType.Info);
				}
				else if (e.ID == 0)
				{
					CloseFamilyListWindow();

					// 打开战盟
					ShowFamilyWindow(e.IDType, false, OpenFamilyNewPartType.Info);
				}
                else if (e.ID == -9)
				{
					CloseFamilyListWindow();

                    ProcessFactionEvent(OpenFamilyNewPartType.Info);
				}
                else if (e.ID == -10)
                {
                    CloseFamilyListWindow();
                    return;
                }		
			};

            // Closes the faction window rather than the list, then opens the chat box with 4 and
            // the event title, the same call the faction window uses for ID 2.
            familylistPart.ShowChatBoxCallback = delegate(object s, DPSelectedItemEventArgs e)
            {
                CloseFamilyWindow();

                ShowGameChatBoxWindow(4, e.Title);
            };

			// Caching builds the list hidden and skips the fetch; otherwise data is requested
			// right after building.
			if (caching == true)
			{
				FamilyListWindow.Visibility = false;
			}
			else
			{
				familylistPart.GetNewData();
			}
		}

		public void CloseFamilyCreateWindow()
		{
			if (null != FamilyCreateWindow)
			{
				FamilyCreateWindow.Visibility = false;
				CloseChildWindow(FamilyCreateWindow);

				FamilyCreateWindow = null;
				familyCreatePart = null;
			}
		}

		// 创建战盟界面
		protected void ShowFamilyCreateWindow(bool caching = false)
		{
			// Toggles an existing window, hiding a visible one or re-showing a hidden one without
			// reloading its data.
			if (null != FamilyCreateWindow)
			{
				if (FamilyCreateWindow.Visibility)
				{
					CloseFamilyCreateWindow();
				}
				else
				{
					FamilyCreateWindow.Visibility = true;
				}

				return;
			}

			FamilyCreateWindow = U3DUtils.NEW<GChildWindow>();
			FamilyCreateWindow.Modal = true;

			InitChildWindow(FamilyCreateWindow, Global.GetLang("创建战盟"));

			Root.Children.Add(FamilyCreateWindow);

			familyCreatePart = U3DUtils.NEW<CreatFamilyPart>();
			// Here the data is initialized before the size, the reverse of the order used for
			// LianluPart.
			familyCreatePart.InitPartData();
			familyCreatePart.InitPartSize(0, 0);

			FamilyCreateWindow.SetContent(FamilyCreateWindow.BodyPresenter, familyCreatePart, 9, 0, true);

			// IDType 1 closes the window and calls ProcessFactionEvent with Info; -10 closes it
			// and returns to the main panel only when the recorded open panel type is
			// CreatFamilyPart.
			familyCreatePart.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
			{
				//关闭创建社团窗口
				if (e.IDType == 1)
				{
					CloseFamilyCreateWindow();

                    ProcessFactionEvent(OpenFamilyNewPartType.Info);
				}
                if (e.IDType == -10)
                {
                    CloseFamilyCreateWindow();

                    if (GameMainMenuMediator.openPanelType == typeof(CreatFamilyPart))
                    {
                        GameMainMenuMediator mainMenumediator = (GameMainMenuMediator)Facade.GetInstance().getMediatorByType(typeof(GameMainMenuMediator));
                        mainMenumediator.showGameMainPanel();
                    }
                }
			};

			if (caching == true)
			{
				FamilyCreateWindow.Visibility = false;
			}
		}

		//--------------------------------------战旗战---------------------------------------

		//显示战旗战规则
		private void ShowZhengDuoGuizeWindow(int bhid)
		{
            // Toggles by teardown rather than visibility: a call while the window exists closes
            // and nulls it and returns, so the bhid of that call is ignored; calling with 5 then 7
            // builds for 5 and then just closes.
            if (null != ZhengDuoGuizeWindow)
            {
                CloseChildWindow(ZhengDuoGuizeWindow);
                ZhengDuoGuizeWindow = null;
                zhengDuoGuizePart = null;

                return;
            }

            ZhengDuoGuizeWindow = U3DUtils.NEW<GChildWindow>();
            // Placed from the main window's actual size with a 648 by 480 box; the body starts at
            // 64, right below the 64-high head, and is 407 high.
            ZhengDuoGuizeWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 648);
            ZhengDuoGuizeWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 480);
            ZhengDuoGuizeWindow.HeadLeft = 0;
            ZhengDuoGuizeWindow.HeadTop = 0;
            ZhengDuoGuizeWindow.HeadWidth = 648;
            ZhengDuoGuizeWindow.HeadHeight = 64;
            ZhengDuoGuizeWindow.BodyLeft = 0;
            ZhengDuoGuizeWindow.BodyTop = 64;
            ZhengDuoGuizeWindow.BodyWidth = 648;
            ZhengDuoGuizeWindow.BodyHeight = 407;
            ZhengDuoGuizeWindow.ImgTitle = "NetImages/GameRes/Images/WinTitle/Bangqizhan.png";

            InitChildWindow(ZhengDuoGuizeWindow, Global.GetLang("战旗战"));
            ZhengDuoGuizeWindow.ChildWindowClose = delegate(object s, EventArgs e)
            {
                // Unlike the other close handlers, this one calls CloseChildWindow without hiding
                // the window first, then nulls both fields and calls ProcessFactionEvent with
                // Info.
                CloseChildWindow(ZhengDuoGuizeWindow);

                ZhengDuoGuizeWindow = null;
                zhengDuoGuizePart = null;
                ProcessFactionEvent(OpenFamilyNewPartType.Info);
                return true;
            };

            // Raised to z index 9001 and added to Container, while the other windows here go to
            // Root.
            Canvas.SetZIndex(ZhengDuoGuizeWindow, 9001);
            Container.Children.Add(ZhengDuoGuizeWindow);

            zhengDuoGuizePart = U3DUtils.NEW<ZhengDuoGuizePart>();
            zhengDuoGuizePart.BodyBackgroundURL = new ImageURL(Global.GetGameResImageURL("Images/Plate/bh_ldgz.png"), false, 0);
            // With the body set above, the part gets 648 - 18 = 630 by 407 - 9 = 398, and its data
            // is requested for bhid before it is set as content.
            zhengDuoGuizePart.InitPartSize((int)ZhengDuoGuizeWindow.BodyWidth - 18, (int)ZhengDuoGuizeWindow.BodyHeight - 9);
            zhengDuoGuizePart.GetNewData(bhid);

            ZhengDuoGuizeWindow.SetContent(ZhengDuoGuizeWindow.BodyPresenter, zhengDuoGuizePart, 9, 0, true);
		}

		//--------------------------------------领地争夺---------------------------------------

		//关闭领地争夺界面
		protected void CloseFamilyLingDiWindow()
		{
            // Only hides the window after clearing the part's child windows; window and part are
            // kept, so the next ShowFamilyLingDiWindow takes the re-show path, which relies on
            // familyLingdiPart being set whenever the window is.
            if (null != FamilyLingDiWindow)
            {
                familyLingdiPart.CleanUpChildWindows();
                FamilyLingDiWindow.Visibility = false;
            }
		}

		protected void ShowFamilyLingDiWindow(int bhid, bool caching = false)
		{
			if (null != FamilyLingDiWindow)
			{
				if (FamilyLingDiWindow.Visibility)
				{
					CloseFamilyLingDiWindow();
				}
				else
				{
                    // Re-showing recomputes the position from the current main window size, since
                    // the window was built against the size at that time.
                    FamilyLingDiWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 648);
                    FamilyLingDiWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 480);
					FamilyLingDiWindow.Visibility = true;
                    // The shared ZZ counter is raised on every re-show, and the window is lifted
                    // only when the new value is higher: ZZ 10 and window z 5 give ZZ 11 and z 11,
                    // while a window already at 20 stays at 20.
                    GChildWindow.ZZ = GChildWindow.ZZ + 1;
					if (GChildWindow.ZZ > Canvas.GetZIndex(FamilyLingDiWindow))
					{
						Canvas.SetZIndex(FamilyLingDiWindow, GChildWindow.ZZ);
					}
					// Data is refetched for the bhid of this call, so re-showing for another bhid
					// switches the displayed territory data.
					familyLingdiPart.GetNewData(bhid);
				}

				return;
			}

			FamilyLingDiWindow = U3DUtils.NEW<GChildWindow>();
            FamilyLingDiWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 648);
            FamilyLingDiWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 480);
			FamilyLingDiWindow.HeadLeft = 0;
			FamilyLingDiWindow.HeadTop = 0;
			FamilyLingDiWindow.HeadWidth = 648;
			FamilyLingDiWindow.HeadHeight = 64;
			FamilyLingDiWindow.BodyLeft = 0;
			FamilyLingDiWindow.BodyTop = 64;
			FamilyLingDiWindow.BodyWidth = 648;
			FamilyLingDiWindow.BodyHeight = 407;

			InitChildWindow(FamilyLingDiWindow, Global.GetLang("领地争夺"));
            FamilyLingDiWindow.ChildWindowClose = delegate(object s, EventArgs e)
            {
                CloseFamilyLingDiWindow();
                ProcessFactionEvent(OpenFamilyNewPartType.Info);
                return true;
            };

			Root.Children.Add(FamilyLingDiWindow);

			familyLingdiPart = U3DUtils.NEW<FamilyLingdiPart>();
			familyLingdiPart.BodyBackgroundURL = new ImageURL(Global.GetGameResImageURL("Images/Plate/bh_ldzdz_bak.png"), false, 0);
			familyLingdiPart.InitPartSize((int)FamilyLingDiWindow.BodyWidth - 18, (int)FamilyLingDiWindow.BodyHeight - 9);
			// Data is loaded for bhid during the build even when caching, unlike the list and king
			// city windows, which skip their fetch when built hidden.
			familyLingdiPart.InitPartData();
			familyLingdiPart.GetNewData(bhid);

			FamilyLingDiWindow.SetContent(FamilyLingDiWindow.BodyPresenter, familyLingdiPart, 9, 0, true);

			if (caching == true)
			{
				FamilyLingDiWindow.Visibility = false;
			}
		}

		//--------------------------------------皇城归属---------------------------------------

		//关闭皇城归属界面
		protected void CloseFamilyHuangChengWindow()
		{
            // Like the territory window, only clears child windows and hides, keeping the window
            // and part for reuse.
            if (null != FamilyHangChengWindow)
            {
                familyHangChengPart.CleanUpChildWindows();
                FamilyHangChengWindow.Visibility = false;
            }
		}

		protected void ShowFamilyHuangChengWindow(bool caching = false)
		{
			if (null != FamilyHangChengWindow)
			{
				if (FamilyHangChengWindow.Visibility)
				{
					CloseFamilyHuangChengWindow();
				}
				else
				{
                    // Re-show repositions, lifts the z index through the shared ZZ counter and
                    // refetches, in the same way as the territory window.
                    FamilyHangChengWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 648);
                    FamilyHangChengWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 480);
					FamilyHangChengWindow.Visibility = true;
                    GChildWindow.ZZ = GChildWindow.ZZ + 1;
					if (GChildWindow.ZZ > Canvas.GetZIndex(FamilyHangChengWindow))
						Canvas.SetZIndex(FamilyHangChengWindow, GChildWindow.ZZ);
					familyHangChengPart.GetNewData();
				}

				return;
			}

			FamilyHangChengWindow = U3DUtils.NEW<GChildWindow>();
            FamilyHangChengWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 648);
            FamilyHangChengWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 480);
			FamilyHangChengWindow.HeadLeft = 0;
			FamilyHangChengWindow.HeadTop = 0;
			FamilyHangChengWindow.HeadWidth = 648;
			FamilyHangChengWindow.HeadHeight = 64;
			FamilyHangChengWindow.BodyLeft = 0;
			FamilyHangChengWindow.BodyTop = 64;
			FamilyHangChengWindow.BodyWidth = 648;
			FamilyHangChengWindow.BodyHeight = 407;
			FamilyHangChengWindow.ImgTitle = "NetImages/GameRes/Images/WinTitle/WangchengGuishu.png";

			InitChildWindow(FamilyHangChengWindow, Global.GetLang("王城归属"));
            FamilyHangChengWindow.ChildWindowClose = delegate(object s, EventArgs e)
            {
                CloseFamilyHuangChengWindow();
                ProcessFactionEvent(OpenFamilyNewPartType.Info);
                return true;
            };

			Root.Children.Add(FamilyHangChengWindow);

			familyHangChengPart = U3DUtils.NEW<FamilyHangChengPart>();
			familyHangChengPart.BodyBackgroundURL = new ImageURL(Global.GetGameResImageURL("Images/Plate/bh_hcgs_bak.png"), false, 0);
			familyHangChengPart.InitPartSize((int)FamilyHangChengWindow.BodyWidth - 18, (int)FamilyHangChengWindow.BodyHeight - 9);
			familyHangChengPart.InitPartData();

			FamilyHangChengWindow.SetContent(FamilyHangChengWindow.BodyPresenter, familyHangChengPart, 9, 0, true);

			// When cached, the first fetch waits for the re-show path; otherwise data is requested
			// right after the part is set as content.
			if (caching == true)
			{
				FamilyHangChengWindow.Visibility = false;
			}
			else
			{
				familyHangChengPart.GetNewData();
			}
		}

        #endregion

    }
