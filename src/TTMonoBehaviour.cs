using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A MonoBehaviour whose coroutines report an exception to a callback instead of only logging it.
/// </summary>
public class TTMonoBehaviour : MonoBehaviour
{
    /// <summary>
    /// Runs the routine; when a step throws, the exception is logged, the routine ends and onException is called.
    /// </summary>
    public Coroutine StartCoroutine(IEnumerator routine, Action onException)
    {
        return StartCoroutine(Guard(routine, onException));
    }

    private static IEnumerator Guard(IEnumerator routine, Action onException)
    {
        while (true)
        {
            try
            {
                if (!routine.MoveNext())
                {
                    yield break;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                if (onException != null)
                {
                    onException();
                }
                yield break;
            }
            yield return routine.Current;
        }
    }
}
