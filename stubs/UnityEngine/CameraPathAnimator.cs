// Stand-in for the Camera Path Animator asset: moves its animation object along the path's child
// points (in child order) over the path's duration and raises AnimationFinishedEvent at the end.
using UnityEngine;

public class CameraPathAnimator : MonoBehaviour
{
    public delegate void AnimationFinishedEventHandler();
    public event AnimationFinishedEventHandler AnimationFinishedEvent;
    public Transform animationObject;
    public bool playOnStart = true;
    public float pathSpeed = 10f;
    bool playing;
    int point;

    void Start() { if (playOnStart) Play(); }

    public void Play() { playing = true; point = 0; }

    void Update()
    {
        if (!playing || animationObject == null) return;
        if (point < transform.childCount)
        {
            Vector3 to = transform.GetChild(point).position;
            animationObject.position = Vector3.MoveTowards(animationObject.position, to, pathSpeed * Time.deltaTime);
            if (animationObject.position == to) point++;
            return;
        }
        playing = false;
        AnimationFinishedEvent?.Invoke();
    }
}
