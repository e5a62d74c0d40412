using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// Whether an activity has something waiting for the player (its red dot).
    /// </summary>
    public class ActivityTipItem
    {
        public int ID;
        public bool IsActive;
    }

    public delegate void ActivityTipEventHandler(int id, ActivityTipItem item);

    /// <summary>
    /// The red dots of the activities: one handler per activity ID is told when its state changes.
    /// </summary>
    public static partial class ActivityTipManager
    {
        private static readonly Dictionary<int, ActivityTipItem> items = new Dictionary<int, ActivityTipItem>();
        private static readonly Dictionary<int, ActivityTipEventHandler> handlers = new Dictionary<int, ActivityTipEventHandler>();

        /// <summary>
        /// Sets the handler of the activity (null removes it); it is told the known state at once.
        /// </summary>
        public static void RegActivityTipItem(int id, ActivityTipEventHandler handler)
        {
            handlers.Remove(id);
            if (null == handler)
            {
                return;
            }
            handlers[id] = handler;
            ActivityTipItem item;
            if (items.TryGetValue(id, out item))
            {
                handler(id, item);
            }
        }

        /// <summary>
        /// The server told the state of an activity's tip.
        /// </summary>
        public static void UpdateActivityTip(int id, bool isActive)
        {
            ActivityTipItem item;
            if (!items.TryGetValue(id, out item))
            {
                items[id] = item = new ActivityTipItem { ID = id };
            }
            item.IsActive = isActive;
            ActivityTipEventHandler handler;
            if (handlers.TryGetValue(id, out handler))
            {
                handler(id, item);
            }
        }
    }
}
