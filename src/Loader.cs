using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Loads one URL with WWW and calls back with an Event when it is in.
/// </summary>
public class Loader
{
    public WWW www;

    public void Load(string url, Action<UnityEngine.Event> complete)
    {
        MainGame._current.StartCoroutine(Loading(url, complete));
    }

    private IEnumerator Loading(string url, Action<UnityEngine.Event> complete)
    {
        www = new WWW(url);
        yield return www;
        complete(new UnityEngine.Event());
    }
}
