/*
 * Handles selection, decorations and overhead display for sprites in the scene. Mouse hits pick a
 * sprite or goods pack, and that choice is remembered briefly as the last selection so later reads
 * can use it. Lock markers, click markers, hit effects and timed buff decorations are built
 * through Global.GetDecoration and attached either to a sprite's Root or to the scene. Timed
 * effects share one duration rule: seconds come from a comma-separated MagicTime list indexed by
 * skill level, and a sprite colour mask is set for the same end time. Transformed sprites are
 * reloaded at the same spot, and talk text is set per role with its time recorded in
 * Global.Data.TalkDict.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AldaRix.Drawing;
using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameEngine.Sprite;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Decoration;
using AldaRix.GameEngine.GoodsPack;
using AldaRix.GameEngine.Interface;
using AldaRix.GameFramework.Story;
using U3D = UnityEngine;

namespace AldaRix.GameEngine.Scene
{
    public partial class GScene
    {
        /// <summary>
        /// Set to true by ChangeBodyCode once the leader sprite has been reloaded with a new body.
        /// </summary>
        public bool isChangeLeader = false;

        /// <summary>
        /// HitIObject replaces this on each hit test, and its shadow is hidden when it is replaced.
        /// </summary>
        public GSprite SelectedSprite = null;//当前选中的精灵

        private GGoodsPack SelectedGoodsPack = null;//当前选中的包裹
        /// <summary>
        /// Timer value from U3DUtils.GetTimer taken when SelectedSprite was set;
        /// GetLastSelectedSprite measures the 350-unit window from here.
        /// </summary>
        protected int SelectedSpriteTicks = 0;//选中的刻度
        /// <summary>
        /// Holds the sprite that was selected before the latest hit test, so a follow-up action can
        /// still reach it for a short time.
        /// </summary>
        private GSprite LastSelectedSprite = null;//最后选中的精灵

        private int MuchClickNum = 0;//连续多少次点击

        /// <summary>
        /// Created once on the first click and then moved and reshown, so the scene never holds
        /// more than one of these markers.
        /// </summary>
        private GDecoration LeftMouseClickDeco = null;//显示左键点击时的装饰物

        /// <summary>
        /// Running key for deleteSpriteDic; it only grows, so keys are not reused within the
        /// scene's life.
        /// </summary>
        private int deleteIndex = 0;

        /// <summary>
        /// 地图数据
        /// </summary>
        public GMapData CurrentMapData = null;
        private bool IsInSafeRegion = false;
        /// <summary>
        /// 左键按下刻度时间
        /// </summary>
        private double LeftButtonClickTicks = 0.0;

        private GSprite Leader;

        private double Direction = 0.0;//记录上一次的角度作为下一个精灵出现的角度使用
            
        private int Count = 0;

        //OldSpriteList:保存场景中原本的精灵
        public List<GSprite> oldLeaderSpriteList = new List<GSprite>();
        public List<GSprite> oldOtherSpriteList = new List<GSprite>();

        /// <summary>
        /// Records sprites passed to ChangeBodyCode, keyed by deleteIndex, and is used to decide
        /// whether a transform goes ahead.
        /// </summary>
        public Dictionary<int, GSprite> deleteSpriteDic = new Dictionary<int, GSprite>();

        /// <summary>
        /// 显示所有其它玩家角色
        /// </summary>
        public void ShowAllOtherRoles()
        {
            // Shows other players, plus pets and escort carts that do not belong to the leader;
            // the leader's own pet and cart are left as they are.
            List<IObject> objectList1 = AldaRix.GameEngine.Logic.ObjectsManager.GetObjectsList();
            for (int k = 0; k < objectList1.Count; k++)
            {
                if ((objectList1[k] as IObject) is GSprite)
                {
                    GSprite sprite = (objectList1[k] as IObject) as GSprite;
                    // For Pet and BiaoChe types the ternary compares against the leader's own
                    // object; for other types it evaluates to false, so only matching types count.
                    if (sprite.SpriteType == GSpriteTypes.Other ||
                        ((sprite.SpriteType == GSpriteTypes.Pet) ? (sprite != this.Leader.Pet) : false) ||
                        ((sprite.SpriteType == GSpriteTypes.BiaoChe) ? (sprite != this.Leader.BiaoChe) : false))
                    {
                        sprite.Start();
                        sprite.ShowObject();
                    }
                }
            }
        }

        /// <summary>
        /// 得到最后选中的精灵
        /// </summary>
        /// <returns></returns>
        protected GSprite GetLastSelectedSprite()
        {
            // Returns the previous selection only within 350 timer units of the selection time,
            // and only while the leader has no lock target and no sprite is being viewed.
            if (LastSelectedSprite == null)
            {
                return null;
            }

            int curTicks = U3DUtils.GetTimer();

            if (curTicks - SelectedSpriteTicks >= 350)
            {
                // Once the window has passed, the stored sprite is cleared so later calls return
                // null without checking the time again.
                LastSelectedSprite = null;
                return null;
            }

            if (Leader.LockObject != null || Global.ViewSprite != null)
            {
                return null;
            }

            return LastSelectedSprite;
        }

        /// <summary>
        /// 点击鼠标左键点击时判断是否点击物处于精灵上面
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        protected bool HitIObject(U3D::Vector3 position)
        {
            // Any current selection is dropped before testing, and its sprite becomes
            // LastSelectedSprite so GetLastSelectedSprite can still return it.
            if (this.SelectedSprite != null)
            {
                this.SelectedSprite.ShadowVisible = false;
                this.LastSelectedSprite = this.SelectedSprite;
                this.SelectedSprite = null;
            }

            if (SelectedGoodsPack != null)
            {
                SelectedGoodsPack = null;
            }

            // Builds a bitmask with only the "Sprites" layer bit set, so the ray test ignores
            // objects on other layers.
            int layerMask = 1 << U3D::LayerMask.NameToLayer("Sprites");

            U3D::GameObject hitObject = U3DUtils.HitTest(position, layerMask);

            if (null != hitObject)
            {
                IObject iobject = U3DUtils.GetGameObjectOwnerObject(hitObject);

                if (iobject != null)
                {
                    // A goods pack takes priority and returns at once; it is never combined with a
                    // sprite selection.
                    if (iobject is GGoodsPack)
                    {
                        this.SelectedGoodsPack = iobject as GGoodsPack;
                        return true;
                    }
                    else
                    {
                        GSprite sprite = iobject as GSprite;
                        // Hitting the leader selects nothing, so a click on the player's own
                        // character returns false.
                        if (sprite != this.Leader)
                        {
                            this.SelectedSprite = sprite;
                            this.SelectedSpriteTicks = U3DUtils.GetTimer();
                        }
                    }
                }
            }

            return (this.SelectedSprite != null || null != this.SelectedGoodsPack);
        }

        //pt1表示原地图的坐标点
        //gridNum表示要移动的格子数
        private Point GetAOffsetGridPoint(Point pt1, Point pt2, int gridNum)
        {
            // Returns pt1 when gridNum is zero or negative, and also when every one of the 8
            // directions is blocked.
            if (gridNum <= 0)
            {
                return pt1;
            }

            GMapData map = CurrentMapData;

            // The direction is taken from the clicked point toward pt1, and the search starts from
            // that direction and wraps around, e.g. value 6 tries 6, 7, 0, 1, 2, 3, 4, 5.
            int value = (int)Global.GetDirectionByAspect(pt2.X, pt2.Y, pt1.X, pt1.Y);//得到单击点与点击者的方向

            for (int j = value; j < 8; ++j)//依次取有单击方向的坐标点
            {
                List<Point> gridList = ChuanQiUtils.GetGridList(pt1, j, gridNum, true, null);
                // Only the last cell of the list, the one gridNum cells away, is checked; the
                // cells in between are not tested for obstruction.
                Point point = gridList[gridList.Count - 1];

                if (!Global.OnObstructionByGrid(point, map))
                {
                    int x = point.X;
                    int y = point.Y;

                    // Turns the grid cell into the pixel centre of that cell, e.g. cell (3,4) with
                    // 64x32 cells gives (3*64+32, 4*32+16) = (224,144).
                    Point point2 = new Point(x * map.GridSizeX + map.GridSizeX / 2,
                        y * map.GridSizeY + map.GridSizeY / 2);

                    return point2;//直到取得可行走障碍点
                }
            }

            // Second half of the wraparound, covering the directions below the starting one.
            for (int j = 0; j < value; ++j)
            {
                List<Point> gridList = ChuanQiUtils.GetGridList(pt1, j, gridNum, true, null);
                Point point = gridList[gridList.Count - 1];

                if (!Global.OnObstructionByGrid(point, map))
                {
                    int x = point.X;
                    int y = point.Y;
                    Point point2 = new Point(x * map.GridSizeX + map.GridSizeX / 2, y * map.GridSizeY + map.GridSizeY / 2);

                    return point2;
                }
            }

            return pt1;
        }

        private Point GetMapCursorPoint(Point p)
        {
            return p;
        }

        /// <summary>
        /// Computes the container offset that centres value, clamped to the map edges; the result
        /// is 0 or negative, and the map is pinned at 0 when it fits inside the container.
        /// </summary>
        private int GetMapPointValue(int value, int containerSizeValue, int mapSizeValue)
        {
            if (mapSizeValue <= containerSizeValue)
            {
                return 0;
            }
            else if ((value - containerSizeValue / 2) <= 0)
            {
                return 0;
            }
            else if (value >= (mapSizeValue - containerSizeValue / 2))
            {
                return (containerSizeValue - mapSizeValue);
            }
            else
            {
                // Middle case: a value of 1000 gives 400-1000=-600, which puts the value at the
                // container centre.
                return (containerSizeValue / 2 - value);
            }
        }

        public int GetLeaderMapPointValueX(double scale, int containerSizeValue, int mapSizeValue)
        {
            // Same clamping as GetMapPointValue, but it uses the leader's x divided by scale and
            // has no check for a map smaller than the container.
            double val = Leader.cx / scale;

            if ((val - containerSizeValue / 2) <= 0)
            {
                return 0;
            }
            else if (val >= (mapSizeValue - containerSizeValue / 2))
            {
                return (int)(containerSizeValue - mapSizeValue);
            }
            else
            {
                return (int)(containerSizeValue / 2 - val);
            }
        }
        public int GetLeaderMapPointValueY(double scale, int containerSizeValue, int mapSizeValue)
        {
            // Vertical version of GetLeaderMapPointValueX, using the leader's y.
            double val = Leader.cy / scale;

            if ((val - containerSizeValue / 2) <= 0)
            {
                return 0;
            }
            else if (val >= (mapSizeValue - containerSizeValue / 2))
            {
                return (int)(containerSizeValue - mapSizeValue);
            }
            else
            {
                return (int)(containerSizeValue / 2 - val);
            }
        }

        /// <summary>
        /// True only when more than 3 clicks are counted, the last left-button press was under 350
        /// time units ago, and the click did not select a sprite or goods pack.
        /// </summary>
        public bool MuchClick()
        {
            if (this.MuchClickNum <= 3)
            {
                return false;
            }
            long currTicks =Global.GetCorrectLocalTime();

            if ((currTicks - LeftButtonClickTicks) >= 350)
            {
                return false;
            }

            return ((this.SelectedSprite == null) && (null == this.SelectedGoodsPack));
        }


        /// <summary>
        /// Adds or removes a looping marker named "lockedDeco" on a sprite's Root; the name lookup
        /// keeps the marker from being added twice.
        /// </summary>
        private void SetLockDeco(GSprite sprite, bool bLock)
        {
            if (bLock)
            {
                if (sprite != null && sprite.Root.FindName("lockedDeco") == null)
                {
                    // The decoration code depends on whether the sprite counts as hostile to the
                    // leader under the map's current PK mode.
                    int code =
                        Global.IsOpposition(this.Leader, sprite, false,
                            CurrentMapData.PKMode) ? 31 : 30;

                    GDecoration deco = Global.GetDecoration(code,
                        GDecorationTypes.Loop, new Point(0, 0), false, null, -1, -1, true, false);
                    deco.Name = "lockedDeco";

                    sprite.Root.Children.Add(deco);
                }
            }
            else
            {
                if (sprite != null)
                {
                    // Removal finds the marker by name, so only a marker attached by this method
                    // is taken off.
                    GDecoration deco = sprite.Root.FindName("lockedDeco") as GDecoration;
                    if (deco != null)
                    {
                        Global.RemoveObject(deco, true);
                    }
                }
            }
        }

        /// <summary>
        /// Like SetLockDeco, but the marker is added only for hostile sprites and only while the
        /// leader is outside a safe region; removal ignores those conditions.
        /// </summary>
        private void SetLockTargetDeco(GSprite sprite, bool bLock)
        {
            if (sprite != null)
            {
                if (bLock)
                {
                    if (sprite.Root.FindName("lockTargetDeco") == null && 
                        !Leader.IsInSafeRegion &&
                        Global.IsOpposition(this.Leader, sprite, false, CurrentMapData.PKMode))
                    {
                        GDecoration deco = Global.GetDecoration(305,
                            GDecorationTypes.Loop, new Point(0, 0), false, null, -1, -1, true, false);
                        deco.Name = "lockTargetDeco";

                        sprite.Root.Children.Add(deco);
                    }
                }
                else
                {
                    GDecoration deco = sprite.Root.FindName("lockTargetDeco") as GDecoration;
                    if (deco != null)
                    {
                        Global.RemoveObject(deco, true);
                    }
                }
            }
        }

        private void ShowMouseLeftButtonUpEffect(Point p)
        {
            GMapData map = CurrentMapData;
            // Integer division snaps the click to its grid cell, e.g. (100,50) with 64x32 cells
            // becomes cell (1,1), then centre (96,48).
            int x = p.X / map.GridSizeX;
            int y = p.Y / map.GridSizeY;
            p = new Point(x * map.GridSizeX + map.GridSizeX / 2,
                        y * map.GridSizeY + map.GridSizeY / 2);

            if (LeftMouseClickDeco == null)
            {
                // The first click creates the decoration at the snapped point and adds it to the
                // scene; later clicks reuse it.
                GDecoration deco = Global.GetDecoration(98, GDecorationTypes.Loop,
                                                        p, true, null, -1, -1,
                                                        true, false);
                this.Add(deco);
                LeftMouseClickDeco = deco;
            }
            else
            {
                LeftMouseClickDeco.ShowObject();
                LeftMouseClickDeco.cx = p.X;
                LeftMouseClickDeco.cy = p.Y;
            }
        }

        private void HideMouseLeftButtonUpEffect()
        {
            if (LeftMouseClickDeco != null)
            {
                // The decoration is only hidden, not removed, so the next click can show it again.
                LeftMouseClickDeco.HideObject();
            }
        }

        public void RefreshSpriteLife(GSprite sprite)
        {
            if (sprite.VLifeMax > 0)
            {
                // The bar width is the life ratio times the full width, floored at 0, e.g.
                // 30/100*80 = 24; it is skipped when VLifeMax is 0 to avoid dividing by zero.
                sprite.LifeWidth = Math.Max(0, (double)(sprite.VLife) / sprite.VLifeMax * sprite.LifeTotalWidth);
            }

            // The low-life window is updated only for the leader and only when VLife is between 0
            // and VLifeMax.
            if (sprite.RoleID == Leader.RoleID &&
                sprite.VLife >= 0 &&
                sprite.VLife <= sprite.VLifeMax)
            {
                float progress = (float)(sprite.VLife) / (float)(sprite.VLifeMax);
                // At or below 40% life the warning window opens; above that it closes. A 0/0 ratio
                // is NaN, fails both comparisons and closes the window.
                if (0f <= progress && progress <= 0.4f)
                {
                    PlayZone.GlobalPlayZone.OpenRoleLowLifeWindow();
                }
                else
                {
                    PlayZone.GlobalPlayZone.CloseRoleLowLifeWindow();
                }
            }
        }

        /// <summary>
        /// Reloads a sprite with its new body at the same coordinate and direction, then takes the
        /// old sprite out of the scene.
        /// </summary>
        public void ChangeBodyCode(GSprite sprite)//变身
        {
            if(sprite==null)
            {
                return;
            }
            //向精灵字典添加记录
            bool bo=false;
            // An empty dictionary always records the sprite; otherwise the sprite is recorded and
            // processed when any stored entry has a different Name.
            if(deleteSpriteDic.Count==0)
            {
                bo=true;
                deleteSpriteDic.Add(deleteIndex++,sprite);
            }
            else
            {
                foreach(KeyValuePair<int, GSprite> keyp in deleteSpriteDic)
                {
                    if(!keyp.Value.Name.Equals(sprite.Name))
                    {
                        bo=true;
                        break;
                    }
                }
                if(bo==true)
                {
                    deleteSpriteDic.Add(deleteIndex++,sprite);
                }
            }
            // If every stored entry has the same Name as this sprite, nothing is recorded and the
            // transform is skipped.
            if(bo==false)
            {
                return;
            }
             
            if(sprite.SpriteType==GSpriteTypes.Leader)
           {
                // Clears any storyboard registered under the current leader's name before the
                // leader is reloaded.
                Global.RemoveStoryboard(Leader.Name);
            }
            if (sprite.SpriteType == GSpriteTypes.Leader)
            {

                GSprite leader = this.LoadLeader(sprite.Coordinate.X, sprite.Coordinate.Y, sprite.Direction, false, true);
                // Outside story playback the old sprite is only taken out of ObjectsManager and
                // the new one is kept in oldLeaderSpriteList; during a story the old sprite is
                // fully removed.
                if (!StoryController.IsPlayStorying && StoryController.IsPlayStoryEnd)
                {
                    AldaRix.GameEngine.Logic.ObjectsManager.Remove(sprite);
                    oldLeaderSpriteList.Add(leader);
                }
                else
                {
                    AldaRix.GameEngine.Logic.Global.RemoveObject(sprite, true);
                }
                this.isChangeLeader = true;
            }
            else
            {
                // Other roles are rebuilt from their RoleData in Global.Data.OtherRoles, looked up
                // by the sprite's RoleID.
                Server.Data.RoleData role=Global.Data.OtherRoles[sprite.RoleID];
                GSprite other=LoadRole(role, sprite.Coordinate.X, sprite.Coordinate.Y, sprite.Direction, false, true, false);
                // Same split as the leader branch, but the new sprite goes into
                // oldOtherSpriteList.
                if (!StoryController.IsPlayStorying && StoryController.IsPlayStoryEnd)
                {
                    AldaRix.GameEngine.Logic.ObjectsManager.Remove(sprite);
                    oldOtherSpriteList.Add(other);
                }
                else
                {
                    AldaRix.GameEngine.Logic.Global.RemoveObject(sprite, true); 
                }
            }
        }
        /// <summary>
        /// Maps a colour name from magic config to a brush; any unknown name returns null, and that
        /// null is then stored as the sprite's MaskBrush.
        /// </summary>
        private SolidColorBrush GetSolidColorBrush(string name)
        {
            if (name == "灰色")
            {
                return new SolidColorBrush(0xFF808080);
            }
            if (name == "绿色")
            {
                return new SolidColorBrush(0xFF008000);
            }
            if (name == "红色")
            {
                return new SolidColorBrush(0xFFFF0000);
            }
            // The blue entry is matched against the localized text from GetLanguagesByName, unlike
            // the fixed names above.
            if (name == Global.GetLanguagesByName("Public_Blue"))
            {
                return new SolidColorBrush(0xFF0000FF);
            }

            return null;
        }

        /// <summary>
        /// Attaches a timed decoration for a magic to a sprite and sets the sprite's colour mask
        /// for the same end time. It returns the decoration id it added, or -1.
        /// </summary>
        private int AddDelayDeco(GSprite sprite, int magicCode, long startTicks, int slotSeconds = 0)
        {
            int result = -1;

            if (magicCode < 0)
            {
                return result;
            }

            MagicsVO magicNode = ConfigMagic.GetMagicsXmlNodeByID(magicCode);

            if (magicNode == null)
            {
                return result;
            }

            // Magics with DelayDecoToMap set are not handled here and return -1.
            if (magicNode.DelayDecoToMap > 0)
            {
                return result;
            }

            int totalSlotSeconds = slotSeconds;

            // Without an explicit slotSeconds, the duration comes from MagicTime by skill level.
            if (totalSlotSeconds <= 0)
            {
                string timeString = magicNode.MagicTime + string.Empty;

                if (string.IsNullOrEmpty(timeString))
                {
                    return result;
                }

                string[] values = timeString.Split(',');

                if (values.Length <= 0)
                {
                    return result;
                }

                Server.Data.SkillData skill = Global.GetSkillDataByID(magicCode);

                // Skill level 1 maps to index 0. Without skill data index 0 is used, and the index
                // is clamped to the list end, e.g. "5,8,10" with level 5 gives min(4,2)=2, so 10
                // seconds.
                int skillIndex = skill != null ? skill.SkillLevel - 1 : 0;

                skillIndex = Math.Min(skillIndex, values.Length - 1);

                totalSlotSeconds = Global.SafeConvertToInt32(values[skillIndex]);

                if (totalSlotSeconds <= 0)
                {
                    return result;
                }
            }

            // End time = start + seconds*1000, e.g. start 5000 with 3 seconds gives 8000; an
            // effect that has already ended adds nothing.
            long slotTicks = startTicks + totalSlotSeconds * 1000;
            if (Global.GetCorrectLocalTime() >= slotTicks)
            {
                return result;
            }

            // The decoration id is resolved per sprite, so the same magic can give different
            // decorations on different targets.
            int decoID = Global.GetMagicCode(magicCode, "DelayDecoration", sprite);

            if (decoID >= 0)
            {
                string newDecoName = string.Format("DelayDecoration_{0}", decoID);

                // Any decoration with the same name is removed from the sprite's Root and from
                // ObjectsManager first, so a sprite has at most one decoration per id.
                GDecoration oldDeco = sprite.Root.FindName(newDecoName) as GDecoration;
                if (oldDeco != null)
                {
                    Global.RemoveObject(oldDeco, true);
                    oldDeco = null;
                }

                oldDeco = ObjectsManager.FindSprite(newDecoName) as GDecoration;
                if (oldDeco != null)
                {
                    Global.RemoveObject(oldDeco, true);
                    oldDeco = null;
                }

                Point point = new Point(sprite.CenterX, sprite.CenterY);

                GDecoration deco = Global.GetDecoration(decoID, GDecorationTypes.Loop, point, false, string.Empty, magicCode, -1, true, false);

                if (deco != null)
                {
                    // LifeTicks carries the end time so the decoration ends together with the
                    // effect.
                    deco.LifeTicks = slotTicks;
                    deco.Name = newDecoName;

                    bool addNow = true;

                    // Decoration 26 is parented to the sprite model's "Buff" child with its local
                    // transform reset; if that child is missing it falls back to normal placement.
                    if (decoID == 26)
                    {
                        U3D::GameObject buff = U3DUtils.FindGameObjectByName(sprite.The3DGameObject, "Buff");

                        if (buff != null)
                        {
                            deco.The3DGameObject.transform.parent = buff.transform;
                            deco.The3DGameObject.transform.localPosition  = U3D::Vector3.zero;
                            deco.The3DGameObject.transform.localRotation = U3D::Quaternion.identity;
                            deco.The3DGameObject.transform.localScale = U3D::Vector3.one;

                            ObjectsManager.Add(deco);

                            addNow = false;
                        }
                    }

                    if (addNow)
                    {
                        // HangPos 1 attaches the decoration to the sprite so it moves with it;
                        // other values place it on the map at the sprite's current position.
                        if (deco.HangPos == 1)
                        {
                            sprite.Root.Children.Add(deco);
                        }
                        else
                        {
                            deco.cx = sprite.cx;
                            deco.cy = sprite.cy;
                            ObjectsManager.Add(deco);
                        }
                    }
                }

                result = decoID;
            }

            // The colour mask is applied even when no decoration id was found, using the same end
            // time.
            string color = magicNode.MagicColor + string.Empty;
            if (null != color && string.Empty != color)
            {
                SolidColorBrush brush = GetSolidColorBrush(color);

                sprite.MaskTicks = slotTicks;

                sprite.MaskBrush = brush;
            }

            return result;
        }

        /// <summary>
        /// Map-position version: it places a timed decoration at a point and uses the current time
        /// as the start.
        /// </summary>
        private int AddDelayDeco(int enemyX, int enemyY, int magicCode)
        {
            int result = -1;

            // Points at least a full map width or height away from the leader are rejected before
            // any config lookup.
            if (Math.Abs(enemyX - Leader.Coordinate.X) >= CurrentMapData.MapWidth)
            {
                return result;
            }

            if (Math.Abs(enemyY - Leader.Coordinate.Y) >= CurrentMapData.MapHeight)
            {
                return result;
            }

            if (magicCode < 0)
            {
                return result;
            }

            MagicsVO magicNode = ConfigMagic.GetMagicsXmlNodeByID(magicCode);

            if (magicNode == null)
            {
                return result;
            }

            if (magicNode.DelayDecoToMap > 0)
            {
                return result;
            }

            string timeString = magicNode.MagicTime + string.Empty;

            if (string.IsNullOrEmpty(timeString))
            {
                return result;
            }

            string[] values = timeString.Split(',');

            if (values.Length <= 0)
            {
                return result;
            }

            Server.Data.SkillData skill = Global.GetSkillDataByID(magicCode);

            // Same level-indexed duration rule as the sprite overload.
            int skillIndex = skill != null ? skill.SkillLevel - 1 : 0;

            skillIndex = Math.Min(skillIndex, values.Length - 1);

            int totalSlotSeconds = Global.SafeConvertToInt32(values[skillIndex]);

            if (totalSlotSeconds <= 0)
            {
                return result;
            }

            long slotTicks = Global.GetCorrectLocalTime() + totalSlotSeconds * 1000;
            // No sprite is passed, so the decoration id is resolved without a target.
            int decoID = Global.GetMagicCode(magicCode, "DelayDecoration", null);

            if (decoID >= 0)
            {
                Point point = new Point(enemyX, enemyY);

                GDecoration deco = Global.GetDecoration(decoID, GDecorationTypes.Loop,
                        point, true, null, -1, -1, true, false);

                if (deco != null)
                {
                    deco.LifeTicks = slotTicks;
                    // The decoration is added to the scene at the given point rather than attached
                    // to a sprite.
                    this.Add(deco);
                }

                result = decoID;
            }

            return result;
        }

        //添加延迟颜色
        private void AddDelayColor(GSprite sprite, int magicCode, long startTicks, int slotSeconds)
        {
            if (sprite == null)
            {
                return;
            }

            if (magicCode < 0)
            {
                return;
            }

            MagicsVO magicNode = ConfigMagic.GetMagicsXmlNodeByID(magicCode);

            if (magicNode == null)
            {
                return;
            }

            int totalSlotSeconds = slotSeconds;
            if (totalSlotSeconds <= 0)
            {
                string timeString = magicNode.MagicTime + string.Empty;

                if (string.IsNullOrEmpty(timeString))
                {
                    return;
                }

                string[] values = timeString.Split(',');

                if (values.Length <= 0)
                {
                    return;
                }

                Server.Data.SkillData skill = Global.GetSkillDataByID(magicCode);
                int skillIndex = skill != null ? skill.SkillLevel - 1 : 0;

                skillIndex = Math.Min(skillIndex, values.Length - 1);

                totalSlotSeconds = Global.SafeConvertToInt32(values[skillIndex]);

                if (totalSlotSeconds <= 0)
                {
                    return;
                }

            }

            // End time is measured from startTicks, so an effect that began earlier ends at its
            // original time.
            long slotTicks = startTicks + totalSlotSeconds * 1000;

            //设置颜色
	        string color = magicNode.MagicColor + string.Empty;
            if (null != color && string.Empty != color)
            {
                SolidColorBrush brush = GetSolidColorBrush(color);

                sprite.MaskTicks = slotTicks;

                sprite.MaskBrush = brush;
            }
        }

        /// <summary>
        /// Plays the hit effect of a magic on the target role and starts its timed decoration. An
        /// enemy of -1 means no target, and the player's own role id resolves to Leader.
        /// </summary>
        private void AddHitDecoration(int enemy, int magicCode, U3D::Quaternion rotation)
        {
            if (enemy != -1)
            {
                string targetName = null;
                GSprite targetSprite = null;

                if (enemy != Global.Data.RoleID)
                {
                    targetName = Server.Tools.StringUtil.substitute(
                        "Role_{0}", enemy);
                    targetSprite = FindSprite(targetName);
                }
                else
                {
                    targetSprite = Leader;
                }

                if (targetSprite == null)//直接return，不必执行下面接着返回
                    return;

                if (targetSprite != null)
                {
                    int code = -1;

                    // Default of 3 is kept when there is no magic; GetDecoration then receives
                    // false for its last argument, which is true only for ToOcuupation values of 2
                    // or less.
                    int toOccupation = 3;

                    if (magicCode > 0)
                    {
                        MagicsVO magicNode = ConfigMagic.GetMagicsXmlNodeByID(magicCode);

                        code = Global.GetMagicCode(magicCode, "TargetDecoration", targetSprite);

                        toOccupation = magicNode.ToOcuupation;
                    }

                    // The timed decoration is added first; when its id equals the hit decoration
                    // id, the hit decoration is skipped so the same effect is not shown twice.
                    int delayCode = AddDelayDeco(targetSprite, magicCode, Global.GetCorrectLocalTime(), 0);

                    if (code >= 0 && delayCode != code)
                    {
                        GDecoration deco = Global.GetDecoration(code,
                            GDecorationTypes.Loop, new Point(0, 0), false, null, -1, -1, true, toOccupation <= 2);

                        // A non-identity rotation has the target's own local yaw subtracted, e.g.
                        // requested yaw 90 with target yaw 30 gives a local yaw of 60 on the
                        // decoration.
                        if (U3D::Quaternion.identity != rotation &&
                            null != targetSprite.The3DGameObject)
                        {
                            U3D::Vector3 angles = rotation.eulerAngles;
                            rotation.eulerAngles = new U3D::Vector3(angles.x,
                                rotation.eulerAngles.y - targetSprite.The3DGameObject.transform.localEulerAngles.y, rotation.eulerAngles.z);

                            deco.The3DGameObject.transform.localRotation = rotation;
                        }

                        targetSprite.Root.Children.Add(deco);
                    }
                }
            }
        }

        /// <summary>
        /// Map-position hit effect: it uses the AutoRemove type and is added to the scene at the
        /// point, with the same skip when it matches the timed decoration id.
        /// </summary>
        private void AddHitDecoration(int enemyX, int enemyY, int magicCode)
        {
            MagicsVO magicNode = ConfigMagic.GetMagicsXmlNodeByID(magicCode);

            int code = Global.GetMagicCode(magicCode, "TargetDecoration", null);

            int delayCode = AddDelayDeco(enemyX, enemyY, magicCode);

            if (code >= 0 && delayCode != code)
            {
                GDecorationTypes layer = GDecorationTypes.AutoRemove;

                GDecoration deco = Global.GetDecoration(code,
                    layer, new Point(enemyX, enemyY), true, null,
                    -1, -1, true, false);
                this.Add(deco);
            }
        }

        private void AddMagic(int roldID, int currentMagic)
        {
        }

        /// <summary>
        /// Finds the sprite by the "Leader" name or "Role_{id}", stores the current time in
        /// TalkDict, and sets its overhead text; a role with no sprite is ignored.
        /// </summary>
        public void ShowRoleTalkText(int roleID, string talkText)
        {
            string spriteName = string.Empty;

            if (roleID == Global.Data.roleData.RoleID)
            {
                spriteName = "Leader";
            }
            else
            {
                spriteName = Server.Tools.StringUtil.substitute(
                    "Role_{0}", roleID);
            }

            GSprite sprite = FindSprite(spriteName);

            if (sprite != null)
            {
                Global.Data.TalkDict[sprite.RoleID] = Global.GetCorrectLocalTime();

                sprite.VTalk = talkText;
            }
        }
        public void ClearAllRoleTalkText()
        {
            // Keys are copied first because ShowRoleTalkText writes into TalkDict, and the loop
            // must not change the collection it is enumerating.
            List<int> roleIDs = new List<int>();

            foreach (int roleID in Global.Data.TalkDict.Keys)
            {
                roleIDs.Add(roleID);
            }

            for (int i = 0; i < roleIDs.Count; ++i)
            {
                // Passing an empty string clears each role's text and refreshes its TalkDict time.
                ShowRoleTalkText(roleIDs[i], string.Empty);
            }
        }
    }
}
