// Stand-in for the iTween tweening script: MoveTo moves a transform over time in Update and sends
// "oncomplete" by name at the end; the camera fade is a full-screen fade level.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 fromPos, toPos;
    Quaternion fromRot, toRot;
    bool rotate, local;
    float time, elapsed;
    string oncomplete;
    GameObject target;

    /// <summary>The camera fade's cover, 0 (clear) to 1 (black).</summary>
    public static float CameraFadeLevel;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    /// <summary>
    /// Movement is linear and any easetype is ignored, unlike iTween's default ease-out.
    /// </summary>
    public static void MoveTo(GameObject go, Hashtable args)
    {
        var t = go.AddComponent<iTween>();
        t.local = args["islocal"] is bool b && b;
        t.fromPos = t.local ? go.transform.localPosition : go.transform.position;
        t.toPos = (Vector3)args["position"];
        t.fromRot = t.local ? go.transform.localRotation : go.transform.rotation;
        t.rotate = args.ContainsKey("rotation");
        if (t.rotate) t.toRot = Quaternion.Euler((Vector3)args["rotation"]);
        t.time = args["time"] is float f ? f : 1f;
        t.oncomplete = args["oncomplete"] as string;
        t.target = args["oncompletetarget"] as GameObject ?? go;
    }

    public static void CameraFadeAdd() { CameraFadeLevel = 0f; }
    /// <summary>
    /// Sets the level at once and ignores time, unlike iTween, which fades over that time.
    /// </summary>
    public static void CameraFadeTo(float amount, float time) { CameraFadeLevel = amount; }

    void Update()
    {
        elapsed += Time.deltaTime;
        float k = time > 0 ? Mathf.Clamp01(elapsed / time) : 1f;
        var tr = transform;
        if (local) { tr.localPosition = Vector3.Lerp(fromPos, toPos, k); if (rotate) tr.localRotation = Quaternion.Slerp(fromRot, toRot, k); }
        else { tr.position = Vector3.Lerp(fromPos, toPos, k); if (rotate) tr.rotation = Quaternion.Slerp(fromRot, toRot, k); }
        if (k < 1f) return;
        Destroy(this);
        if (oncomplete != null) target.SendMessage(oncomplete, SendMessageOptions.DontRequireReceiver);
    }
}
