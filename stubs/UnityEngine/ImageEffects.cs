// Stand-in for the standard image effects (blur, motion blur): they only mark the camera as
// blurred while enabled; no image is drawn here.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
    public Shader blurShader;
}

public class MotionBlur : MonoBehaviour
{
}
