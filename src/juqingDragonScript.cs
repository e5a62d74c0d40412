/*
 * Runs a scripted dragon sequence in which the camera rides a path and is moved between three
 * parent transforms. Awake attaches the camera to the first parent, turns off path autoplay and
 * loads the decoration from config 197 at a fixed position, rotating it 90 degrees once it loads.
 * Start calls Play, which starts a half-speed walk and the camera path. Follow moves the camera
 * behind the dragon and replaces the story manager's path-finished handler with a landing routine.
 * That routine shakes the camera, spawns effect 9004, calls allDie after 0.2 s and calls back
 * after 3 s. back clears the effect and hands control to the story manager's finished handler.
 */
using System;
using UnityEngine;
using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.Drawing;
using AldaRix.GameEngine.Decoration;
using AldaRix.GameFramework.Story;
using AldaRix.Tools.AssetLoader;
public class juqingDragonScript : MonoBehaviour
{
    public CameraPathAnimator pathAnimtor;

    public Camera cam;

    public Transform _parent;

    public Transform _parent0;

    public Transform _parent1;

    public float FuchongSpeed = 2f;

    private GameObject chuansongmen;

    private Animation _anim;

    private GDecoration tempeffect;

    private static  AssetbundleLoaderComplete dlj;
     private void  Awake()
    {
        // Autoplay is off because Start begins playback through Play.
        this.pathAnimtor.playOnStart = false;
        this.cam.transform.parent = this._parent;
        this.cam.transform.localPosition = Vector3.zero;
        this.cam.transform.localRotation = Quaternion.Euler(Vector3.zero);
        this._anim = base.gameObject.GetComponent<Animation>();
        // If config 197 is missing or the load throws, the error is swallowed and chuansongmen
        // stays null.
        try
        {
            CachingDecoConfig _temp= CachingDecoConfigMgr.FindConfig(197);
            string prefabId2 = _temp.ResName;
            this.chuansongmen = U3DUtils.LoadDecoration(prefabId2, prefabId2, 119.80f, 84.60f, 241.60f, string.Empty, 0, new AssetbundleLoaderComplete((AssetbundleLoader l, GameObject g) =>
            {
                g.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
            }), base.gameObject.layer, false, false);
        }
        catch
        {
        }
    }

    private void  Start()
    {
        this.Play();
    }

    private void  closeChuansongmen()
    {
        // Needs a loaded decoration with at least two children: it hides the first and shows the
        // second.
        this.chuansongmen.transform.GetChild(0).gameObject.SetActive(false);
        this.chuansongmen.transform.GetChild(1).gameObject.SetActive(true);
    }

    private void  RealStart()
    {
        this._anim.Play("Attack");
        // Play is scheduled after one Attack clip length, so the walk resumes as the attack ends.
        base.Invoke("Play", this._anim["Attack"].length);
    }

    public void  Play()
    {
        // The walk runs at half speed while the camera follows the path; Follow sets it to 1 and
        // FuChong to FuchongSpeed.
        this._anim["Walk 1"].speed = 0.5f;
        this._anim.Play("Walk 1");
        if (this.cam != null && this.cam.GetComponent<MotionBlur>() != null)
        {
            this.cam.GetComponent<MotionBlur>().enabled = true;
        }
        this.pathAnimtor.Play();
    }

    public void  Follow()
    {
        if (this.cam != null && this.cam.GetComponent<MotionBlur>() != null)
        {
            this.cam.GetComponent<MotionBlur>().enabled = false;
        }
        this._anim["Walk 1"].speed = 1f;
        this.cam.transform.parent = this._parent0;
        // This offset puts the camera 4.66 units above and 5.77 units behind the second parent.
        this.cam.transform.localPosition = new Vector3(0f, 4.66f, -5.77f);
        this.cam.transform.localRotation = Quaternion.Euler(Vector3.zero);
        this.cam.transform.localScale = Vector3.one;
        // The story manager's handler is detached so that the end of the path runs the landing
        // routine instead; back calls that handler itself 3 seconds later.
        this.pathAnimtor.AnimationFinishedEvent -= new CameraPathAnimator.AnimationFinishedEventHandler(StoryController.storyManager.AnimationFinishedEvent);
        this.pathAnimtor.AnimationFinishedEvent += delegate()
        {
            base.transform.localPosition = new Vector3(0f, 0.56f, 0.66f);
            base.transform.localEulerAngles = new Vector3(306.38f, 0.015f, 0.03f);
            this._anim["Stand"].speed = 1f;
            this._anim["Stand"].wrapMode = WrapMode.Loop;
            this._anim.Play("Stand2");
            // On landing the camera moves to the third parent with a zeroed local transform.
            this.cam.transform.parent = this._parent1;
            this.cam.transform.localPosition = Vector3.zero;
            this.cam.transform.localRotation = Quaternion.Euler(Vector3.zero);
            
            this.cam.GetComponent<CameraShakeEx>().ShakeForSeconds(2f, 0.3f, 0.01f, 0.02f);
            // allDie fires at 0.2 s, during the 2 s shake, and back fires at 3 s, after the shake
            // ends.
            base.Invoke("allDie", 0.2f);
            base.Invoke("back", 3f);
         
             // Each coordinate is cast to int before it is multiplied by 100, so x 3.7 gives 300.
             tempeffect = Global.GetDecoration(9004, GDecorationTypes.AutoRemove, new Point((int)base.transform.position.x * 100, (int)base.transform.position.z * 100), false,null, -1, -1, true, false);

        };
    }

    public void  FuChong()
    {
        if (this.cam != null && this.cam.GetComponent<MotionBlur>() != null)
        {
            this.cam.GetComponent<MotionBlur>().enabled = true;
        }
        // The path keeps running; only the walk clip speeds up, to 2 by default.
        this._anim["Walk 1"].speed = this.FuchongSpeed;
    }

    private void  back()
    {
        if (this.cam != null && this.cam.GetComponent<MotionBlur>() != null)
        {
            this.cam.GetComponent<MotionBlur>().enabled = false;
        }
        // Removes the landing effect's 3D object, if one was spawned, before the story continues.
        if (this.tempeffect != null)
        {
            UnityEngine.Object.Destroy(this.tempeffect.The3DGameObject);
            this.tempeffect = null;
        }
        PlayZone.GlobalPlayZone.ShowOrHideStoryBlack(true, 1f);
        StoryController.storyManager.AnimationFinishedEvent();
    }

    private void  allDie()
    {
        // allDie passes 2 to KillAllInbridge, and juqingYunshiEvent passes 1.
        ModelCtrlWrapper.Instance.KillAllInbridge(2);
    }

    public juqingDragonScript()
    {
    }

}
