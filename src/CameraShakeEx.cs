using UnityEngine;

/// <summary>
/// Shakes its camera about its place for a time: every interval seconds a random offset of up
/// to amount, easing back by decay each frame.
/// </summary>
public class CameraShakeEx : MonoBehaviour
{
    private float left, amount, interval, decay, next;
    private Vector3 home, offset;

    public void ShakeForSeconds(float seconds, float amount, float interval, float decay)
    {
        home = transform.localPosition;
        left = seconds;
        this.amount = amount;
        this.interval = interval;
        this.decay = decay;
        next = 0;
    }

    private void Update()
    {
        if (left <= 0)
        {
            return;
        }
        left -= Time.deltaTime;
        next -= Time.deltaTime;
        if (next <= 0)
        {
            offset = Random.insideUnitSphere * amount;
            next = interval;
        }
        offset = Vector3.MoveTowards(offset, Vector3.zero, decay);
        transform.localPosition = left > 0 ? home + offset : home;
    }
}
