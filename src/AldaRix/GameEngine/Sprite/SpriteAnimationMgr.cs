using AldaRix.GameEngine.Logic;
using UnityEngine;

namespace AldaRix.GameEngine.Sprite
{
    /// <summary>
    /// Plays a sprite's actions: standing and running loop; attacking, casting and being hit play once.
    /// </summary>
    public class SpriteAnimationMgr
    {
        /// <summary>
        /// Seconds that an action played once lasts.
        /// </summary>
        private const float OnceSeconds = 0.8f;

        private GActions playing;
        private float startTime;

        public void Play(GActions action)
        {
            playing = action;
            startTime = Time.time;
        }

        /// <summary>
        /// Whether the sprite may go on from this action to another: not when dead, nor while an action played once runs.
        /// </summary>
        public bool IsContinuePlay(GActions action)
        {
            if (action == GActions.Death)
            {
                return false;
            }
            if (action == GActions.Stand || action == GActions.Run || action != playing)
            {
                return true;
            }
            return Time.time - startTime >= OnceSeconds;
        }
    }
}
