using UnityEngine;

/// <summary>
/// The leader's camera control: while IsRefreshCameraPos the camera keeps to the leader; a story
/// step that places the camera itself turns it off.
/// </summary>
public class CameraController : MonoBehaviour
{
    public bool IsRefreshCameraPos = true;
}
