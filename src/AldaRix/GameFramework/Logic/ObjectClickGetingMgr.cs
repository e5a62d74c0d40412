using System;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;

namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// The cursor modes that pick a thing on the screen (an item to repair or to sell): the mode
    /// waits until a click on a thing is reported to ClickGetThing.
    /// </summary>
    public static class ObjectClickGetingMgr
    {
        /// <summary>
        /// The mode that waits (CursorStatus as int); -1 when none.
        /// </summary>
        public static int ClickGetThingType = -1;

        public static event Action<ObjectClickEvent> ClickGetThing;

        public static void StartClickGetThing(int clickGetThingType, MouseEvent e)
        {
            ClickGetThingType = clickGetThingType;
        }

        /// <summary>
        /// A click on sender while a mode waits (cancel: the click was elsewhere): reported; the mode
        /// stays only when the handler asks for a next click.
        /// </summary>
        public static void ClickThing(object sender, bool cancel)
        {
            if (ClickGetThingType < 0)
            {
                return;
            }
            ClickGetThingEventArgs e = new ClickGetThingEventArgs { ClickGetThingType = ClickGetThingType, sender = sender, Cancel = cancel };
            if (null != ClickGetThing)
            {
                ClickGetThing(new ObjectClickEvent { Tag = e });
            }
            if (cancel || !e.NextClick)
            {
                ClickGetThingType = -1;
            }
        }
    }
}
