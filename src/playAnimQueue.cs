 /*
  * On start, queues each clip except the default clip so they play once in sequence. Without an
  * Animation component it logs a message and disables itself.
  */
 using AldaRix.GameEngine.Logic;
using UnityEngine;

public class playAnimQueue : MonoBehaviour
{
    private Animation anim;

    private void  Start()
    {
            this.anim = base.gameObject.GetComponent<Animation>();
            if (this.anim == null)
            {
                GCDDebug.Log("this is no animation component !");
                base.enabled = false;
                return;
            }
            string animName = this.anim.clip.name;
            // The array is one shorter than the clip count because the default clip is skipped, so
            // four clips give three names.
            string[] animNames = new string[this.anim.GetClipCount() - 1];
            int i = 0;
            foreach (AnimationState state in this.anim)
            {
                if (state.name == animName)
                    continue;
                animNames[i++] = state.name;
            }
            for (var j = 0; j < animNames.Length; j++)
            {
                // A clip that fails to queue is logged by name, and the remaining clips are still
                // queued.
                try
                {
                    this.anim.PlayQueued(animNames[j]);
                }
                catch
                {
                    GCDDebug.Log(animNames[j]);
                }
            }
    }
}
