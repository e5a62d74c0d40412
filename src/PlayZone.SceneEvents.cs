/*
 * Routes the play zone's reactions to scene and UI events. An NPC click goes to a Lua dialog, a
 * task panel, the MoBai window or the generic NPC dialog, chosen from the NPC's config and the
 * player's task list. Safe-region changes update the GuajiIcon and post messages. Pathfinding and
 * auto-fight notifications show or hide animations that are built once and then reused. Repair and
 * sell-to-NPC share one pick flow: a Start method arms a cursor status, and ClickGetThingNotify
 * later acts on the picked bag icon according to that status. Other handlers deal with buy
 * results, menu hints, entering a game, closing teleport windows and the end of NPC talk, mostly
 * reading and writing Global.Data.roleData.
 */
using System;
using UnityEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using Server.Data;
using Server.Tools;
using Server.Utils;

public partial class PlayZone : BasePlayZone, AldaRix.GameFramework.Logic.ISystemHelpPart
{
    /// <summary>
    /// Picks the window for a clicked NPC. It checks, in this order, a help-system block, a visible
    /// guide, a Lua script, the player's doing tasks, new-task offers for NPCs 119 and 120, and
    /// finally whether to show the list or a doing task. It returns as soon as one of these steps
    /// handles the click.
    /// </summary>
    protected void ProcessNpcClickOnResult(Server.Data.NPCData npcData)
    {
        // When the help system blocks this ExtensionID, nothing happens, and the NPC is not even
        // stored in Global.Data.
        if (AldaRix.GameFramework.Logic.SystemHelpMgr.DisableNpcClick(npcData.ExtensionID))
        {
            return;
        }
        // Clicks are ignored while the game guide is on screen.
        if (null != PlayGameGuide.singleton && PlayGameGuide.singleton.Visibility) { return; }

        // Stored before any window opens, so windows that read Global.Data.npcData see this NPC.
        Global.Data.npcData = npcData;

        NPCInfoVO npcInfo = ConfigNPCs.GetNPCVOByID(npcData.ExtensionID);
        // A configured Lua script takes priority over all of the task handling below.
        if (null != npcInfo && !StringUtil.IsNullOrEmpty(npcInfo.LuaScriptFile))
        {
            ShowNPCLuaDialogWindow(npcData.NPCID, npcData.ExtensionID, false);
            return;
        }

        // showTaskList stays true unless a task bound for this NPC is found. isDoingTaskID holds a
        // main task, and taskID holds the task that will be shown.
        bool showTaskList = true;
        int isDoingTaskID = -1;
        int taskID = 0;

        if (null != Global.Data.roleData.TaskDataList && Global.Data.roleData.TaskDataList.Count > 0)
        {
            // For NPC 119 the scan looks for TASK_DAILY tasks. Every other NPC runs the same scan
            // with TASK_MAGIC instead.
            if (npcData.ExtensionID == 119)
            {
                for (int i = 0; i < Global.Data.roleData.TaskDataList.Count; i++)
                {
                    TaskVO taskXmlNode = ConfigTasks.GetTaskXmlNodeByID(Global.Data.roleData.TaskDataList[i].DoingTaskID);
                    if (taskXmlNode == null)
                        continue;
                    // Only tasks whose DestNPC equals this NPC's ExtensionID are considered.
                    if (npcData.ExtensionID != taskXmlNode.DestNPC)
                        continue;

                    int doingTaskClass = taskXmlNode.TaskClass;
                    // A main task ends the scan at once. Any daily task found earlier is replaced
                    // afterwards by the isDoingTaskID check.
                    if (TaskClass.TASK_MAIN == doingTaskClass)
                    {
                        isDoingTaskID = Global.Data.roleData.TaskDataList[i].DoingTaskID;
                        showTaskList = false;
                        break;
                    }

                    // A daily task is recorded but the loop keeps going, so the last match wins.
                    // For example, with daily tasks A and then B both bound here, taskID ends as
                    // B.
                    int needReput = 0, havedReput = 0;
                    if (TaskClass.TASK_DAILY == doingTaskClass && Global.CanDoPaoHuanTask(doingTaskClass, out needReput, out havedReput))
                    {
                        int doingTaskIDEx = Global.Data.roleData.TaskDataList[i].DoingTaskID;
                        taskID = doingTaskIDEx;
                        showTaskList = false;
                    }
                    else if (TaskClass.TASK_DAILY == doingTaskClass && !Global.CanDoPaoHuanTask(doingTaskClass, out needReput, out havedReput))
                    {
                        int doingTaskIDEx = Global.Data.roleData.TaskDataList[i].DoingTaskID;
                        taskID = doingTaskIDEx;
                        showTaskList = false;
                    }
                }
            }
            else
            {
                // Same scan as above, but for TASK_MAGIC tasks.
                for (int i = 0; i < Global.Data.roleData.TaskDataList.Count; i++)
                {
                    TaskVO taskXmlNode = ConfigTasks.GetTaskXmlNodeByID(Global.Data.roleData.TaskDataList[i].DoingTaskID);
                    if (taskXmlNode == null)
                        continue;
                    if (npcData.ExtensionID != taskXmlNode.DestNPC)
                        continue;

                    int doingTaskClass = taskXmlNode.TaskClass;
                    if (TaskClass.TASK_MAIN == doingTaskClass)
                    {
                        isDoingTaskID = Global.Data.roleData.TaskDataList[i].DoingTaskID;
                        showTaskList = false;
                        break;
                    }

                    int needReput = 0, havedReput = 0;
                    // As with daily tasks, the scan continues, so the last matching magic task in
                    // the list is kept.
                    if (TaskClass.TASK_MAGIC == doingTaskClass && Global.CanDoPaoHuanTask(doingTaskClass, out needReput, out havedReput))
                    {
                        int doingTaskIDEx = Global.Data.roleData.TaskDataList[i].DoingTaskID;
                        taskID = doingTaskIDEx;
                        showTaskList = false;
                    }
                    else if (TaskClass.TASK_MAGIC == doingTaskClass && !Global.CanDoPaoHuanTask(doingTaskClass, out needReput, out havedReput))
                    {
                        int doingTaskIDEx = Global.Data.roleData.TaskDataList[i].DoingTaskID;
                        taskID = doingTaskIDEx;
                        showTaskList = false;
                    }
                }
            }


            // A main task overrides any daily or magic task chosen during the scan.
            if (isDoingTaskID > 0)
            {
                taskID = isDoingTaskID;
            }
        }

        // When no main task targets NPC 119, the first TASK_DAILY offer in NewTaskIDs is reported
        // through SpriteNewTask and shown in the daily panel, and the handler returns.
        if (isDoingTaskID <= 0 && npcData.ExtensionID == 119)
        {
            if (null != npcData.NewTaskIDs && npcData.NewTaskIDs.Count > 0)
            {
                foreach (int taskId in npcData.NewTaskIDs)
                {
                    TaskVO taskXmlNode = ConfigTasks.GetTaskXmlNodeByID(taskId);
                    if (taskXmlNode != null)
                    {
                        int taskClass = taskXmlNode.TaskClass;
                        if ((int)TaskClass.TASK_DAILY == taskClass)
                        {
                            GameInstance.Game.SpriteNewTask(npcData.NPCID, taskId);
                            ShowRiChangTaskPart(npcData.NPCID, taskId, npcData.ExtensionID, npcData.MapCode, true);
                            return;
                        }
                    }
                }
            }

            // Reached when NewTaskIDs is null, empty or holds no daily task. Flow then continues
            // to the list or doing-task branch below.
            HideRiChangTaskPart();
        }


        // Same offer handling for NPC 120 with TASK_MAGIC, using panel mode 3. No panel is hidden
        // when no offer matches.
        if (isDoingTaskID <= 0 && npcData.ExtensionID == 120)
        {
            if (null != npcData.NewTaskIDs && npcData.NewTaskIDs.Count > 0)
            {
                foreach (int taskId in npcData.NewTaskIDs)
                {
                    TaskVO taskXmlNode = ConfigTasks.GetTaskXmlNodeByID(taskId);
                    if (taskXmlNode != null)
                    {
                        int taskClass = taskXmlNode.TaskClass;
                        if ((int)TaskClass.TASK_MAGIC == taskClass)
                        {
                            GameInstance.Game.SpriteNewTask(npcData.NPCID, taskId);
                            ShowTaskPart(npcData.NPCID, taskId, npcData.ExtensionID, npcData.MapCode, true, 3);
                            return;
                        }
                    }
                }
            }
        }

        // With no matching task, the generic NPC dialog opens. The exception is NPCs 130 and 131
        // on map 1.
        if (showTaskList)
        {
            if (npcData.MapCode == 1)
            {
                if (npcData.ExtensionID == 130 || npcData.ExtensionID == 131)
                {
                    // The level gate applies only while ChangeLifeCount is 0. With MoBaiLevel 40,
                    // a level 30 role with ChangeLifeCount 0 gets the prompt, but one with
                    // ChangeLifeCount 1 opens the window.
                    if (Global.Data.roleData.ChangeLifeCount == 0 && Global.Data.roleData.Level < Global.GetSystemParamIntByName("MoBaiLevel"))
                    {
                        string fmtStrGoTo = Global.GetLanguagesByName("PlayZone_GameCtrl_WorshipStatueNeedLevel");
                        string[] btnLabels = { Global.GetLang(Global.GetLanguagesByName("Public_Confirm")) };
                        string title = Global.GetLang(Global.GetLanguagesByName("Public_Prompt"));
                        string content = fmtStrGoTo;
                        // Only a one-button prompt is shown here. The MoBai window is not opened.
                        Super.ShowMessageBoxEx(title, content,
                            (s1, e1) =>
                            {
                                if (0 == e1.ID)
                                {
                                }
                            }, btnLabels);
                    }
                    else
                    {
                        ShowNPCMoBaiWindow(npcData.NPCID, npcData.ExtensionID, false, npcData.MapCode);
                    }
                    // NPCs 130 and 131 on map 1 never fall through to the generic dialog.
                    return;
                }
            }
            ShowNPCDialogWindow(npcData.NPCID, npcData.ExtensionID, false, npcData.MapCode, npcData.RoleID);
            // The clicked NPC's data is pushed into the dialog part after the dialog has been
            // shown.
            if (null != NpcDialogPart)
            {
                NpcDialogPart.RefreshData(npcData);
            }
        }
        else
        {
            // taskClass stays 0 when the task data or its config is missing. That sends the flow
            // to ShowNPCDoingTaskWindow.
            int taskClass = 0;
            bool isTriggerTaskPlot = false;
            Server.Data.TaskData taskData = Global.GetTaskDataByID(taskID);
            if(null != taskData)
            {
                TaskVO taskXmlNode = ConfigTasks.GetTaskXmlNodeByID(taskID);
                if (null != taskXmlNode)
                {
                    taskClass = taskXmlNode.TaskClass;
                    // Only a task whose completion check passes can trigger the BeforeCompTask
                    // plot. The callback given to the plot opens the doing-task window with role
                    // id 0.
                    if(Super.JugeTaskComplete(taskXmlNode, taskData.DoingTaskVal1, taskData.DoingTaskVal2))
                    {
                        isTriggerTaskPlot = TriggerTaskPlot(AldaRix.GameEngine.Logic.SystemHelpModes.BeforeCompTask, taskID, (s, e) =>
                        {
                            ShowNPCDoingTaskWindow(npcData.NPCID, taskID, npcData.ExtensionID, false, false, 0);
                        });
                    }
                }
            }
            // When a plot was triggered for a role with IsFlashPlayer above 0, no window is opened
            // here. The plot's callback is the only path that opens one.
            if (isTriggerTaskPlot && Global.Data.roleData.IsFlashPlayer > 0)
            {
            }
            else
            {
                // Otherwise the window depends on the task class: the daily panel, the magic panel
                // in mode 3, or the doing-task window.
                if (TaskClass.TASK_DAILY == taskClass)
                {
                    ShowRiChangTaskPart(npcData.NPCID, taskID, npcData.ExtensionID, npcData.MapCode, false);
                }
                else
                {
                    if (TaskClass.TASK_MAGIC == taskClass)
                    {
                        ShowTaskPart(npcData.NPCID, taskID, npcData.ExtensionID, npcData.MapCode, false, 3);
                    }
                    else
                    {
                        ShowNPCDoingTaskWindow(npcData.NPCID, taskID, npcData.ExtensionID, false, false, npcData.RoleID);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies a change of safe-region state.
    /// </summary>
    public void SafeRegionNotfiy(bool inSafeRegion)
    {
        if (null != GameChatBoxMini)
        {
            // GuajiIcon is shown only outside a safe region, and only when the GuaJi function is
            // open and the current map allows auto fight.
            bool isOpen = !inSafeRegion && GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.GuaJi);
            if (isOpen)
            {
                if(!Global.CanMapAutoFight(Global.Data.roleData.MapCode))
                {
                    isOpen = false;
                }
            }
            GameChatBoxMini.GuajiIcon.gameObject.SetActive(isOpen);
        }

        // Without GameCtrlBar the method returns here. Global.IsSafeRegion and the messages below
        // are then not updated.
        if (null == GameCtrlBar)
        {
            return;
        }

        GameCtrlBar.IsSafeRegion = inSafeRegion;

        // OnEnterGame later passes this global copy to GameTopIconBox.
        Global.IsSafeRegion = inSafeRegion;

        if ((GameTopIconBox != null) && (GameTopIconBox.Visibility))
            GameTopIconBox.updateSafeDownState(inSafeRegion);

        if (inSafeRegion)
        {
            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Hot, ShowGameInfoTypes.ErrAndBox, Global.GetLanguagesByName("PlayZone_GameCtrl_EnterSafetyZone"), 0, -1, -1, 0);
        }
        else
        {
            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Hot, ShowGameInfoTypes.ErrAndBox, Global.GetLanguagesByName("PlayZone_GameCtrl_LeaveSafetyZone"), 0, -1, -1, 0);
            // The first-leave effect applies only to IsFlashPlayer roles. With CompletedMainTaskID
            // 100 the method returns and FirstLeaveSafeArea stays set, so a later leave tries
            // again. At 101 the flag is cleared and the animation and help are shown once.
            if (Global.Data.roleData.IsFlashPlayer > 0 && FirstLeaveSafeArea)
            {
                if (Global.Data.roleData.CompletedMainTaskID < 101)
                {
                    return;
                }
                FirstLeaveSafeArea = false;
                if (null != GameCtrlBar)
                {
                    // The animation id comes from the original occupation. For example, occID 2
                    // gives 1000 + 2 * 100 = 1200.
                    int occID = Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation);
                    GongnengYugaoMgr.ReadyFlyingImgAnimation(GlobalPlayZone, 1000 + occID * 100);
                }
                AldaRix.GameFramework.Logic.SystemHelpMgr.ShowSystemHelp(AldaRix.GameEngine.Logic.SystemHelpModes.LeaveSafeArea, 1);
            }
        }
    }

    /// <summary>
    /// Shows the pathfinding decoration while the state is Running. It is created on the first
    /// Running notification and only toggled through Visibility after that.
    /// </summary>
    public void AutoFindRoadDecoNotify(object sender, AldaRix.GameEngine.Logic.StateNotifyEventArgs _e)
    {
        if (_e.state == AutoFindRoadNotifyStateTypes.Running)
        {
            if (null != autoFindRoad)
            {
                autoFindRoad.Visibility = true;
            }
            else
            {
                autoFindRoad = AldaRix.GameEngine.Logic.U3DUtils.NEW<CAnimation>("AutoFindDeco");
                Root.Children.Add(autoFindRoad);
                // Offset vertically by a quarter of the main UI height, truncated to an int. A
                // height of 720 gives y = 180.
                autoFindRoad.transform.localPosition = new Vector2(0f, (int)(AldaRix.GameFramework.Logic.Super.GetMainUISize().y / 4));

                // When g_bIsYaoQingCeShi is set, the decoration's sprite object is deactivated
                // right after creation.
                if (Global.g_bIsYaoQingCeShi)
                {
                    autoFindRoad._Sprite.gameObject.SetActive(false);
                }
                // The click handler is attached only when the decoration is created, so it is
                // registered once.
                UIEventListener.Get(autoFindRoad.gameObject).onClick = (go) =>
                {

                    // At VIP level 2 or higher, a click teleports to the map and target position
                    // of the last RoadItem in AutoRoadItemsList. Lower levels only get a hint.
                    if (Global.GetVIPLeve() >= 2)
                    {
                        if (Global.Data.AutoRoadItemsList != null)
                        {
                            RoadItem roadIT = Global.Data.AutoRoadItemsList[Global.Data.AutoRoadItemsList.Count - 1];
                            if (roadIT != null)
                            {
                                GameInstance.Game.SpriteTaskTransport(roadIT.MapID, roadIT.ToPos.X, roadIT.ToPos.Y, 0, 0);
                            }
                        }
                    }
                    else
                    {
                        Super.HintMainText(Global.GetLanguagesByName("PlayZone_GameCtrl_VipLevelLimit"), 10, (int)AldaRix.GameEngine.Logic.GameInfoTypeIndexes.Error);
                    }
                };
            }
        }
        else if (null != autoFindRoad)
        {
            // Any state other than Running hides an existing decoration.
            autoFindRoad.Visibility = false;
        }

    }

    /// <summary>
    /// Same create-once, then toggle pattern as the pathfinding decoration, but driven by the
    /// auto-fight state.
    /// </summary>
    public void AutoFightDecoNotify(object sender, object _e)
    {
        AldaRix.GameEngine.Logic.StateNotifyEventArgs e = _e as AldaRix.GameEngine.Logic.StateNotifyEventArgs;

        if (e.state == AutoFightRoadNotifyStateTypes.Running)
        {
            if (null == autoFightImg)
            {
                autoFightImg = AldaRix.GameEngine.Logic.U3DUtils.NEW<CAnimation>("AutoFightDeco");
                Root.Children.Add(autoFightImg);
                autoFightImg.transform.localPosition = new Vector2(0f, (int)(AldaRix.GameFramework.Logic.Super.GetMainUISize().y / 4));
                // Clicking the auto-fight decoration opens the auto-play window.
                UIEventListener.Get(autoFightImg.gameObject).onClick = (GameObject go) =>
                {
                    ShowAutoPlayWindow(false);
                };
            }
            else
            {
                NGUITools.SetActive(autoFightImg.gameObject, true);
            }
        }
        else if (null != autoFightImg)
        {
            NGUITools.SetActive(autoFightImg.gameObject, false);
        }

        // The state goes to autoPart and the chat box UI is reset on every notification, whatever
        // the state is.
        if (null != autoPart)
        {
            autoPart.AutoFightNotify(e.state);
        }

        if (GameChatBoxMini != null)
            GameChatBoxMini.ResetAutoFightingUI();
    }

    /// <summary>
    /// Mouse press on the auto-fight control simply runs ProcessAutoPlayEvent.
    /// </summary>
    private void mouseAutoFigLeftButtonDown(object sender, MouseEvent e)
    {
        ProcessAutoPlayEvent();
    }

    public void StartMendEquipment()
    {
        // A synthetic mouseUp event starts picking in MendEquWait mode. The picked item is handled
        // in ClickGetThingNotify.
        MouseEvent me = new MouseEvent("mouseUp", null);
        ObjectClickGetingMgr.StartClickGetThing((int)CursorStatus.MendEquWait, me);
    }

    /// <summary>
    /// Acts on an item picked after StartMendEquipment or StartSaleGoodsToNpc. Picks made in other
    /// cursor modes, and cancelled picks, are ignored.
    /// </summary>
    private void ClickGetThingNotify(AldaRix.GameFramework.Logic.ObjectClickEvent evt)
    {
        AldaRix.GameEngine.Logic.ClickGetThingEventArgs e = evt.Tag as AldaRix.GameEngine.Logic.ClickGetThingEventArgs;

        if (e.ClickGetThingType != (int)CursorStatus.MendEquWait &&
            e.ClickGetThingType != (int)CursorStatus.MendSaleWait)
        {
            return;
        }

        if (e.Cancel)
        {
            return;
        }

        object sender = e.sender;
        // Only GIcon senders continue. If the icon holds no GoodsData, or the goods have no
        // config, the method skips straight to setting NextClick.
        GIcon gic = sender as GIcon;
        if (null == gic)
        {
            return;
        }

        Server.Data.GoodsData gd = gic.ItemObject as Server.Data.GoodsData;
        if (null != gd)
        {
            Server.Data.GoodsData gd1 = gd;
            GoodVO gv = ConfigGoods.GetGoodsXmlNodeByID(gd1.GoodsID);
            if (null != gv)
            {
                int equiplv = gv.ToLevel;
                int equiptype = gv.Categoriy;
                string equipName = gv.Title;
                if (e.ClickGetThingType == (int)CursorStatus.MendEquWait)
                {
                    // A repair is requested only for Categoriy values 0 to 31. Outside that range
                    // an error message is shown and nothing is sent.
                    if (equiptype < 0 || equiptype > 31)
                    {
                        AldaRix.GameEngine.Logic.GGameInfocs.AddGameInfoMessage(AldaRix.GameEngine.Logic.GameInfoTypeIndexes.Error,
                            AldaRix.GameEngine.Logic.ShowGameInfoTypes.ErrAndBox, Global.GetLang(Global.GetLanguagesByName("PlayZone_GameCtrl_EquipNeedsRepair")), 0, -1, -1, 0);
                    }
                    else
                    {
                        GameInstance.Game.SpriteMendEquipment(gd1.Id);
                    }
                }
                else if (e.ClickGetThingType == (int)CursorStatus.MendSaleWait)
                {
                    // Selling refuses goods that are in use or not at Site 0. Both of these cases
                    // return before NextClick is set.
                    if (gd1.Using > 0)
                    {
                        AldaRix.GameEngine.Logic.GGameInfocs.AddGameInfoMessage(AldaRix.GameEngine.Logic.GameInfoTypeIndexes.Error,
                            AldaRix.GameEngine.Logic.ShowGameInfoTypes.ErrAndBox, Global.GetLang(Global.GetLanguagesByName("PlayZone_GameCtrl_EquipNoCanSell")), 0, -1, -1, 0);
                        return;
                    }

                    if (gd1.Site != 0)
                    {
                        AldaRix.GameEngine.Logic.GGameInfocs.AddGameInfoMessage(AldaRix.GameEngine.Logic.GameInfoTypeIndexes.Error,
                            AldaRix.GameEngine.Logic.ShowGameInfoTypes.ErrAndBox, Global.GetLang(Global.GetLanguagesByName("PlayZone_GameCtrl_BagGoodCanSell")), 0, -1, -1, 0);
                        return;
                    }
                    // Sellable goods either sell at once or ask for confirmation first. The
                    // confirmation text names gold, or bound gold when Binding is above 0, along
                    // with the NPC sale price.
                    if (Super.CanSaleOutGoods(gd1))
                    {
                        if (!Super.CanDirectSaleOutGoods(gd1))
                        {
                            string fmtStrGoTo0 = Global.GetLang(Global.GetLanguagesByName("Public_Gold"));
                            if (gd1.Binding > 0)
                            {
                                fmtStrGoTo0 = Global.GetLang(Global.GetLanguagesByName("Public_BindingGold"));
                            }
                            string salss = StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("PlayZone_GameCtrl_SellGoodGetGood")), gv.Title, Global.GetGoodsSaleToNpcPrice(gd1), fmtStrGoTo0);

                            // The confirmation box is hosted in parcelPart.Container, at a size of
                            // 630 by 321.
                            GChildWindow messageBoxWindow = Super.ShowMessageBox(parcelPart.Container, 1,
                                            Global.GetLang(Global.GetLanguagesByName("PlayZone_GameCtrl_GoodSellPrompt")), salss,
                                            Super.GetChildLeft(630, 316),
                                            Super.GetChildTop(321, 128),
                                            630, 321);

                            // The box's return value is read before the box is closed. Only a
                            // return of 0 sends the sale.
                            messageBoxWindow.ChildWindowClose = (s1, e1) =>
                            {
                                int ret = messageBoxWindow.MessageBoxReturn;

                                Super.CloseMessageBox(parcelPart.Container, messageBoxWindow);
                                if (ret == 0)
                                {
                                    // Sends the same Compensate-type SpriteModGoods request that
                                    // the direct-sale branch below sends.
                                    GameInstance.Game.SpriteModGoods((int)SaleGoodsOnceManager.SaleGoodsType.Compensate, gd1.Id, gd1.GoodsID, gd1.Using, gd1.Site, gd1.GCount, gd1.BagIndex);
                                }

                                return true;
                            };
                        }
                        else
                        {
                            GameInstance.Game.SpriteModGoods((int)SaleGoodsOnceManager.SaleGoodsType.Compensate, gd1.Id, gd1.GoodsID, gd1.Using, gd1.Site, gd1.GCount, gd1.BagIndex);
                        }

                    }
                    else
                    {
                        AldaRix.GameEngine.Logic.GGameInfocs.AddGameInfoMessage(AldaRix.GameEngine.Logic.GameInfoTypeIndexes.Error,
                            AldaRix.GameEngine.Logic.ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("Public_ThisGoodNotSale"))), 0, -1, -1, 0);
                    }
                }

            }

        }

        // Reached for every picked GIcon except those rejected by the in-use and Site checks.
        e.NextClick = true;
    }

    /// <summary>
    /// 到NPC商店出售
    /// </summary>
    public void StartSaleGoodsToNpc()
    {
        // Same as StartMendEquipment, but in MendSaleWait mode, so the picked item goes to the
        // sell branch.
        MouseEvent me = new MouseEvent("mouseUp", null);
        ObjectClickGetingMgr.StartClickGetThing((int)CursorStatus.MendSaleWait, me);
    }

    /// <summary>
    /// Handles the server's reply to an NPC purchase. Negative codes are failures and non-negative
    /// ones are successes.
    /// </summary>
    public void OnBuyFromNpcCompleted(int ret)
    {
        if (ret < 0)
        {
            // For NotReachLimitLevel, only the failure sound below is played.
            if (ret == RetCode.NotReachLimitLevel)
            {

            }
            else if (ret == RetCode.BoundMoneyNotEnough)
            {
                // A shortage of bound money shows a hint and also opens the NeedJinbi guide. The
                // other money shortages only open the guide.
                Super.HintMainText(Global.GetLang(Global.GetLanguagesByName("PlayZone_GameCtrl_BoundGoldNotEnoughNoBuy")), 10, (int)AldaRix.GameEngine.Logic.GameInfoTypeIndexes.Error);
                Super.ShowGuideWindow(BaodianGuidePart.GuideType.NeedJinbi, null, string.Empty, string.Empty);
            }
            else if (ret == RetCode.NotEnoughMoney)
            {
                Super.ShowGuideWindow(BaodianGuidePart.GuideType.NeedJinbi, null, string.Empty, string.Empty);
            }
            else if (ret == RetCode.MagicGoldDeficient)
            {
                Super.ShowGuideWindow(BaodianGuidePart.GuideType.NeedJinbi, null, string.Empty, string.Empty);
            }
            else if (ret == RetCode.MagicGoldPaperDeficient)
            {
                Super.ShowGuideWindow(BaodianGuidePart.GuideType.NeedJinbi, null, string.Empty, string.Empty);
            }
            else if (ret == RetCode.MoneyPointDeficient)
            {
                Super.ShowGuideWindow(BaodianGuidePart.GuideType.NeedJinbi, null, string.Empty, string.Empty);
            }
            else if (ret == RetCode.StoneDMijiDeficient)
            {
                Super.ShowGuideWindow(BaodianGuidePart.GuideType.NeedJinbi, null, string.Empty, string.Empty);
            }
            else if (ret == -90)
            {
                Super.ShowGuideWindow(BaodianGuidePart.GuideType.NeedJinbi, null, string.Empty, string.Empty);
            }
            else if (ret == RetCode.SpaceNotEnough)
            {
                Super.HintMainText(Global.GetLang(Global.GetLanguagesByName("Public_BagFullClearBagAgainBuy")), 10, (int)AldaRix.GameEngine.Logic.GameInfoTypeIndexes.Error);
            }
            else if (ret == RetCode.RoleDieNotCanBuyGoods)
            {
                Super.HintMainText(Global.GetLang(Global.GetLanguagesByName("PlayZone_GameCtrl_RoleDieNotCanBuyGood")), 10, (int)AldaRix.GameEngine.Logic.GameInfoTypeIndexes.Error);
            }
            else
            {
                Super.HintMainText(Global.GetLang(Global.GetLanguagesByName("PlayZone_GameCtrl_BuyFail")), 10, (int)AldaRix.GameEngine.Logic.GameInfoTypeIndexes.Error);
            }
            // Played for every negative code, including codes not listed above.
            Global.PlaySoundAudio("Audio/UI/buy_failed.mp3", false);
        }
        else
        {
            // On success, only the money text of the NPC sale part is refreshed.
            if (null != NpcSalePart)
            {
                NpcSalePart.UpdateMoneyText();
            }

        }
    }

    /// <summary>
    /// Puts the next-level hint on WuxueBtn when the next level can be activated, and clears it
    /// with -1 when it cannot.
    /// </summary>
    public void TryShowNextWuXueLevelGuangHuan()
    {
        if (null == BottomMenu)
        {
            return;
        }
        if (Global.CanActiveNextWuXueLevel())
        {
            U3DExt.SafeGetComponent<GIcon>(BottomMenu.FindName("WuxueBtn")).HintDecoType = (int)AldaRix.GameEngine.Logic.HintDecoEnum.NextLevelWuXue;
        }
        else
        {
            U3DExt.SafeGetComponent<GIcon>(BottomMenu.FindName("WuxueBtn")).HintDecoType = -1;
        }
    }

    /// <summary>
    /// Sets the same hint value on JingmaiBtn. There is no else branch, so when activation isn't
    /// possible, the button's existing HintDecoType is left as it is.
    /// </summary>
    public void TryShowNextJingMaiLevelGuangHuan()
    {
        if (null == BottomMenu)
        {
            return;
        }
        if (Global.CanActiveNextJingMaiLevel())
        {
            U3DExt.SafeGetComponent<GIcon>(BottomMenu.FindName("JingmaiBtn")).HintDecoType = (int)AldaRix.GameEngine.Logic.HintDecoEnum.NextLevelWuXue;
        }
    }

    /// <summary>
    /// Brings the UI in line with the new scene: menu hints, minimap teleport points, function
    /// icons, the task box and the safe-down state.
    /// </summary>
    public void OnEnterGame()
    {
        TryShowNextWuXueLevelGuangHuan();
        TryShowNextJingMaiLevelGuangHuan();

        RadarMap.InitTeleport();//初始化小地图传送点
        GongnengYugaoMgr.RefreshAllIcons(true);
        GameTaskBoxMini.RefreshTasks(-1, -1, true);
        GameTopIconBox.updateSafeDownState(Global.IsSafeRegion);
        AldaRix.GameEngine.Logic.ActivityTipManager.OnEnterGame();

        // When auto-fight was on, the Fighting flag is cleared before StartAutoFight(-1) is
        // called.
        if (Global.IsAutoFighting())
        {
            Global.Data.AutoFightData.Fighting = false;
            scene.StartAutoFight(-1);
        }
        // A meditation stop is sent to the server and the local state is set to match. The award
        // bar is then closed.
        GameInstance.Game.SpriteStartMeditateCmd(GlobalDefine.MEDITATE_STATUS_STOP);
        Global.Data.MeditateState = GlobalDefine.MEDITATE_STATUS_STOP;
        CloseMingXiangAwardBar();
        Super.DestroyLoadingMap();
        AldaRix.GameFramework.Logic.SceneUIClasses mapUIClass = Global.GetMapSceneUIClass();
        if (AldaRix.GameFramework.Logic.SceneUIClasses.ZhanMengCityWar == mapUIClass)
        {
            GameInstance.Game.SpriteNewUnionBattleQueryCmd();
        }

        CloseArenaResultWindow();
        // The flag is cleared so this runs once after leaving the arena. The arena window reopens,
        // the task and top boxes are shown, and the fuben box is hidden with its timer stopped.
        if (ArenaPart.isLeaveArena)
        {
            ArenaPart.isLeaveArena = false;
            ShowArenaWindow();
            //重新显示
            GameTaskBoxMini.Visibility = true;
            GameTopIconBox.Visibility = true;
            GameFubenBoxMini.Visibility = false;
            GameFubenBoxMini.TimerEnabled = false;
        }
    }

    /// <summary>
    /// 打断传送石和定位符
    /// </summary>    
    public bool InterceptChuangSongShiAndDingWeiFu(int goodsID)
    {
        // Goods 32030 and 32031 both close the DingWei window.
        if (goodsID == 32030 || goodsID == 32031)
        {
            if (IsShowDingWeiWindow())
            {
                CloseDingWeiWindow();
                return true;
            }
        }

        // Goods 32000 first checks the Lua dialog for 1000005, then the chuanSongShi window.
        if (goodsID == 32000)
        {
            if (IsShowNPCLuaDialogWindowEx(1000005))
            {
                CloseNPCLuaDialogWindow();
                return true;
            }
            else if (IsShowchuanSongShiWindow())
            {
                ClosechuanSongShiWindow();
                return true;
            }
        }

        // Goods 32003 does the same, but checks the Lua dialog for 1000004 first.
        if (goodsID == 32003)
        {
            if (IsShowNPCLuaDialogWindowEx(1000004))
            {
                CloseNPCLuaDialogWindow();
                return true;
            }
            else if (IsShowchuanSongShiWindow())
            {
                ClosechuanSongShiWindow();
                return true;
            }
        }
        return false;
    }

    private Loader initNuZhanLogLoader()
    {
        Loader loader = new Loader();
        return loader;
    }

    private void OnNuZhanLogLoaded(UnityEngine.Event e)
    {
    }

    public void ShowLogo()
    {
        // A non-positive MouseLeaveTicks hides the logo.
        if (MouseLeaveTicks <= 0)
        {
            HideLogo();
            return;
        }
        //回城卷15秒无操作后才出现
        if (AldaRix.GameEngine.Logic.U3DUtils.GetTimer() - MouseLeaveTicks < 15000)
        {
            return;
        }

        if (NuZhanLogo == null)
        {
        }
    }

    public void HideLogo()
    {
        // Only the NuZhanLogo reference is cleared.
        if (NuZhanLogo != null)
        {
            NuZhanLogo = null;
        }
    }

    protected override void StartTalk(object sender, EventArgs e)
    {
        // The base handler is called with null arguments, and then both task windows are hidden
        // for the talk.
        base.StartTalk(null, null);
        if (null != NPCDoingTaskWindow)
        {
            NPCDoingTaskWindow.Visibility = false;
        }

        if (null != NPCNewTaskWindow)
        {
            NPCNewTaskWindow.Visibility = false;
        }
    }
    /// <summary>
    /// After the talk, looks at the first main task in the list and may show a new-task wizard for
    /// it.
    /// </summary>
    protected override void CompleteTalk(object sender, EventArgs e)
    {
        base.CompleteTalk(null, null);

        int doingTaskID = -1;
        bool isTriggerTaskPlot = false;
        if (null != Global.Data.roleData.TaskDataList)
        {
            for (int i = 0; i < Global.Data.roleData.TaskDataList.Count; i++)
            {
                int doingTaskIDEx = Global.Data.roleData.TaskDataList[i].DoingTaskID;
                TaskVO taskXmlNode = ConfigTasks.GetTaskXmlNodeByID(doingTaskIDEx);
                if (taskXmlNode == null)
                {
                    continue;
                }

                int doingTaskClass = taskXmlNode.TaskClass;

                // The loop stops at the first main task even when the level check fails. For
                // example, with LimitLevel 30 at level 25, doingTaskID stays -1 and nothing is
                // shown.
                if (TaskClass.TASK_MAIN == doingTaskClass)
                {
                    int limitLevel = taskXmlNode.LimitLevel;
                    if (limitLevel <= 0 || Global.Data.roleData.Level >= limitLevel)
                    {
                        doingTaskID = doingTaskIDEx;
                        // isTriggerTaskPlot holds the task's completion result here. A completed
                        // main task therefore gets no wizard.
                        isTriggerTaskPlot = Super.JugeTaskComplete(taskXmlNode, Global.Data.roleData.TaskDataList[i].DoingTaskVal1, Global.Data.roleData.TaskDataList[i].DoingTaskVal2);
                    }

                    break;
                }
            }
        }

        if (doingTaskID != -1)
        {
            // The main task set by FirstMainTaskID never gets the wizard.
            if (doingTaskID == Global.GetSystemParamIntByName("FirstMainTaskID"))
            {
                return;
            }
            if (!isTriggerTaskPlot)
            {
                ShowNewTaskWizard(doingTaskID);
            }
            return;
        }
    }
}
