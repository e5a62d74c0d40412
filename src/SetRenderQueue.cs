/*
 * While enabled, once per second sets this renderer's material render queue from its depth in
 * front of the main camera, and logs it.
 */
using AldaRix.GameEngine.Logic;
using UnityEngine;
using System.Collections;

public class SetRenderQueue : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(SetQueue());
    }
    IEnumerator SetQueue()
    {
        while (enabled)
        {
            // The cast truncates z before doubling: z = 10.7 gives 3000 - 20 = 2980, so nearer
            // objects get higher queues.
            GetComponent<Renderer>().material.renderQueue = 3000 - (int)Camera.main.transform.InverseTransformPoint(transform.position).z * 2;
            GCDDebug.Log(name + " : " + GetComponent<Renderer>().material.renderQueue);
            yield return new WaitForSeconds(1);
        }
    }
}
