using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// Hands the game's events out. No part of the game listens to the ones dispatched here, so an
    /// event made for the dispatch (a part object) goes once it has been dispatched.
    /// </summary>
    public class EventDispatcher
    {
        public void dispatchEvent(object evt)
        {
            Component component = evt as Component;
            if (null != component)
            {
                Object.Destroy(component.gameObject);
            }
        }
    }
}
