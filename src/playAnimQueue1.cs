/*
 * After a random delay, collects each clip on the Animation component and then queues all of them
 * repeatedly. The three public lists are parallel: entry i pairs a clip name with a prefab and the
 * fraction of that clip at which addEffect spawns the prefab. An animation event carries index i
 * to addEffect, which instantiates the prefab as a child.
 */
using System; 
using System.Collections.Generic;
 using AldaRix.GameEngine.Logic;
using UnityEngine;
 

public class playAnimQueue1 : MonoBehaviour
{
    private Animation anim;

    private AnimationClip[] clips;

    private float totalTime;

    public List<GameObject> attackPrefab;

    public List<string> attackAnimName;

    public List<float> scaleTime;

    private void  Start()
    {
        // The start delay falls between 0 and 1 second, so separate instances begin out of step.
        base.Invoke("RealStart", UnityEngine.Random.Range(0f, 1f));
    }

    private void  RealStart()
    {
        this.anim = base.gameObject.GetComponent<Animation>();
        if (this.anim == null)
        {
            GCDDebug.Log("this is no animation component !");
            base.enabled = false;
            return;
        }
        this.clips = new AnimationClip[this.anim.GetClipCount()];
        int i = 0;
        foreach (AnimationState state in this.anim)
        {
            this.clips[i++] = state.clip;
            // The repeat period is the sum of all clip lengths, for example 1.5 + 2 = 3.5 seconds.
            this.totalTime += state.length;
            if (this.attackAnimName.Contains(state.clip.name))
            {
                int index = this.attackAnimName.IndexOf(state.clip.name);
                AnimationEvent evt = new AnimationEvent();
                evt.functionName = "addEffect";
                // Event time is the fraction times the clip length, so scaleTime 0.5 on a 2 s clip
                // fires at 1 s.
                evt.time = this.scaleTime[index] * state.clip.length;
                evt.intParameter = index;
                bool exists = false;
                // The clip may already carry this event from an earlier instance. A match on
                // function, index and approximately equal time skips adding it again.
                foreach (AnimationEvent existing in state.clip.events)
                {
                    if (existing.functionName == evt.functionName && existing.intParameter == evt.intParameter && Mathf.Approximately(existing.time, evt.time))
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    state.clip.AddEvent(evt);
                }
            }
        }
        // play runs at once and then every totalTime seconds, which is one full pass through all
        // the clips.
        base.InvokeRepeating("play", 0, this.totalTime);
    }

    private void  play()
    {
        for (var j = 0; j < this.clips.Length; j++)
        {
            try
            {
                this.anim.PlayQueued(this.clips[j].name);
            }
            catch
            {
                GCDDebug.Log(this.clips[j]);
            }
        }
    }

    private void  addEffect(int i)
    {
        // The prefab is parented with a zeroed local transform, so the effect moves with this
        // object.
        GameObject go = UnityEngine.Object.Instantiate(this.attackPrefab[i]) as GameObject;
        go.transform.parent = base.gameObject.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.localEulerAngles = Vector3.zero;
    }

}
