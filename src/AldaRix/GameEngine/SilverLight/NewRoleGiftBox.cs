/*
 * Shows a gift box icon with a countdown to the role's next new-role step gift, and lets the
 * player claim the gift once the wait has passed. InitBox must run first, because it creates the
 * icon and time text that the other methods use. ProcessNewStep reads the step's wait from the
 * gift XML and hides the box when no further step exists. ProcessStepTime, called repeatedly,
 * counts down from the role's StepTime, enables the icon when the wait is over and raises
 * DPSelectedItem at that moment. A click on the enabled icon, or GetGift, sends the claim request
 * for the role's current NewStep.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;

namespace AldaRix.GameEngine.SilverLight
{
    public class NewRoleGiftBox : UserControl
    {
        GIcon GiftIcon;
        GTextBlockOutLine GiftNameHint;
        GTextBlockOutLine GiftTimeHint;

        /// <summary>
        /// Wait for the current step in seconds, set by ProcessNewStep as TimeSecs times 60.
        /// </summary>
        private int ThisStepTime = 0;
        /// <summary>
        /// Time of the last countdown refresh, which limits ProcessStepTime to one update per 1000
        /// units of GetCorrectLocalTime.
        /// </summary>
        private double LastStepTimeTicks = 0.0f;

        /// <summary>
        /// Count of child elements in the gift XML; -1 means not yet counted, so the file is
        /// counted only on the first ProcessNewStep.
        /// </summary>
        int totalStepNum = -1;

        /// <summary>
        /// Counts flashes after the gift becomes claimable: even values paint the hint green, odd
        /// values paint it red.
        /// </summary>
        private int colorIndex;

        /// <summary>
        /// Raised with ID 1 and IDType 1 on the tick when the icon first becomes claimable.
        /// </summary>
        public DPSelectedItemEventHandler DPSelectedItem;

        protected override void InitializeComponent()
        {
        }

        public void GetGift()
        {
            // Unlike the mouse-up handler, this leaves the icon enabled after sending the request.
            if (!GiftIcon.EnableIcon)
            {
                return;
            }
            GameInstance.Game.SpriteGeNewStepGift(Logic.Global.Data.roleData.NewStep);
        }

        public void InitBox()
        {
            this.heziGuan = new ImageBrush(AldaRix.GameEngine.Logic.Global.GetGameResImage("Images/Plate/lh_normal.png"));
            this.heziKai = new ImageBrush(AldaRix.GameEngine.Logic.Global.GetGameResImage("Images/Plate/lh_hover.png"));
            GIcon GiftIcon = AldaRix.GameEngine.Logic.U3DUtils.NEW<GIcon>();
            GiftIcon.Width = 48;
            GiftIcon.Height = 48;
            GiftIcon.BodySource = this.heziGuan;
            GiftIcon.DisableBodySource = this.heziGuan;
            GiftIcon.TipType = 4;
            GiftIcon.Tip = "MainMenu_JianmianYouli";
            this.Container.Children.Add(GiftIcon);
            this.GiftIcon = GiftIcon;
            GiftIcon.MouseLeftButtonDown = (sender, e) =>
            {
            };
            // The icon is disabled before the request is sent, so later clicks return early until
            // ProcessStepTime enables it again.
            GiftIcon.MouseLeftButtonUp = (s, e) =>
            {
                if (!(s as GIcon).EnableIcon)
                {
                    return;
                }
                (s as GIcon).EnableIcon = false;
                (s as GIcon).BodySource = this.heziGuan;
                GameInstance.Game.SpriteGeNewStepGift(Logic.Global.Data.roleData.NewStep);
            };
            GiftTimeHint = new GTextBlockOutLine(string.Empty, -1,-1,0, -1,-1);
            GiftTimeHint.width = 100;
            GiftTimeHint.TextColor = new SolidColorBrush(ColorSL.FromArgb(255, 0, 255, 0));
            GiftTimeHint.IsHitTestVisible = false;
            Canvas.SetLeft(GiftTimeHint, 0);
            Canvas.SetTop(GiftTimeHint, 50);
            this.Container.Children.Add(GiftTimeHint);
        }
        ImageBrush heziKai;
        ImageBrush heziGuan;

        public bool ProcessNewStep()
        {
            // Reset the icon to its unclaimable state before checking for a next step, so a hidden
            // or re-armed box never starts enabled.
            this.GiftIcon.HintDecoType = -1;
            this.GiftIcon.EnableIcon = false;
            int CurRoleNewStep = Logic.Global.Data.roleData.NewStep;
            System.Xml.Linq.XElement XNewRoleGift = AldaRix.GameEngine.Logic.Global.GetIsolateResXml("Config/Gifts/NewRoleGift.Xml");
            if (XNewRoleGift == null)
            {
                this.Visibility = false;
                return false;
            }
            if (totalStepNum == -1)
            {
                List<System.Xml.Linq.XElement> tmpList = AldaRix.GameEngine.Logic.Global.GetXElementList(XNewRoleGift, "*");
                totalStepNum = tmpList.Count;
            }
            // Each step is matched to the Item whose ID is one higher, so NewStep 2 looks up ID 3;
            // with 3 elements in the file, NewStep 3 hides the box.
            if (CurRoleNewStep + 1 > totalStepNum)
            {
                this.Visibility = false;
                return false;
            }

            System.Xml.Linq.XElement XThisStep = AldaRix.GameEngine.Logic.Global.GetXElement(XNewRoleGift, "Item","ID",(CurRoleNewStep + 1).ToString(), true);
            if (XThisStep == null)
            {
                this.Visibility = false;
                return false;
            }
            // Negative values are clamped to 0, and a wait of 0 lets ProcessStepTime enable the
            // icon on its first tick.
            ThisStepTime = AldaRix.GameEngine.Logic.Global.GMax(AldaRix.GameEngine.Logic.Global.GetXElementAttributeInt(XThisStep, "TimeSecs"),0);
            // The wait is kept in seconds so it can be compared with the elapsed seconds in
            // ProcessStepTime; for example, TimeSecs 5 gives 300.
            ThisStepTime *= 60;
            this.Visibility = true;
            this.GiftTimeHint.TextColor = new SolidColorBrush(ColorSL.FromArgb(255, 0, 255, 0));
            // Restart the flash cycle on green for the new step.
            colorIndex = 0;
            return true;
        }

        public void ProcessStepTime()
        {
            if (!this.Visibility)
            {
                return;
            }
            double curTicks = AldaRix.GameEngine.Logic.Global.GetCorrectLocalTime();
            // Refresh at most once per 1000 time units, so the text and the flash change at that
            // rate.
            if (curTicks - LastStepTimeTicks < 1000)
            {
                return ;
            }
            LastStepTimeTicks = curTicks;
            // Whole units elapsed since the role's StepTime, with the fraction truncated toward
            // zero.
            int SpanTime = (int)((curTicks - AldaRix.GameEngine.Logic.Global.Data.roleData.StepTime)/ 1000);
            if (SpanTime >= ThisStepTime)
            {
                // Only the first tick past the wait enables the icon and fires DPSelectedItem;
                // later ticks only flash the hint.
                if (!this.GiftIcon.EnableIcon)
                {
                    this.GiftIcon.HintDecoType = 4;
                    this.GiftIcon.EnableIcon = true;
                    this.GiftIcon.BodySource = this.heziKai;
                    this.GiftTimeHint.Text = Server.Tools.StringUtil.substitute(AldaRix.GameEngine.Logic.Global.GetLang(AldaRix.GameEngine.Logic.Global.GetLanguagesByName("NewRoleGiftBox_dianjilingqu")), new object[0]);
                    if (this.DPSelectedItem != null)
                    {
                        DPSelectedItemEventArgs arg = new DPSelectedItemEventArgs();
                        arg.ID = 1;
                        arg.IDType = 1;
                        arg.Tag = null;
                        this.DPSelectedItem(this,arg);
                    }
                }
                else
                {
                    if (colorIndex % 2 == 0)
                    {
                        this.GiftTimeHint.TextColor = new SolidColorBrush(ColorSL.FromArgb(255, 0, 255, 0));
                    }
                    else
                    {
                        this.GiftTimeHint.TextColor = new SolidColorBrush(ColorSL.FromArgb(255,255,0,0));
                    }
                    colorIndex++;
                }
            }
            else
            {
                // The remaining seconds are shown as minutes and seconds; for example, a wait of
                // 300 with 75 elapsed leaves 225, shown as 03 and 45.
                SpanTime = ThisStepTime - SpanTime;
                if (SpanTime >= 0)
                {
                    this.GiftTimeHint.Text = Server.Tools.StringUtil.substitute(AldaRix.GameEngine.Logic.Global.GetLang(AldaRix.GameEngine.Logic.Global.GetLanguagesByName("NewRoleGiftBox_fenmiao")),
                        new object[] {
                        AldaRix.GameEngine.Logic.Global.FormatStr("00",SpanTime / 60),
                        AldaRix.GameEngine.Logic.Global.FormatStr("00",SpanTime % 60) });
                }
            }
        }

        static MouseLeftButtonUpEventHandler bro;
    }
}
