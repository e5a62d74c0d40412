using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's start: the first scene's object carries it. It keeps the main camera, the window root
/// and the queue of work that other threads hand to the main thread.
/// </summary>
public class MainGame : MonoBehaviour
{
    public static MainGame _current;

    public Camera MainCamera;

    public GameObject WindowRoot;

    private static readonly Queue<Action> mainThreadQueue = new Queue<Action>();

    /// <summary>
    /// Runs the action on the main thread in the next frame; safe to call from any thread.
    /// </summary>
    public static void QueueOnMainThread(Action action)
    {
        lock (mainThreadQueue)
        {
            mainThreadQueue.Enqueue(action);
        }
    }

    void Awake()
    {
        _current = this;
        MainCamera.gameObject.tag = "MainCamera";
        WindowRoot.AddComponent<UIRoot>();
    }

    void Update()
    {
        while (true)
        {
            Action action;
            lock (mainThreadQueue)
            {
                if (mainThreadQueue.Count == 0) break;
                action = mainThreadQueue.Dequeue();
            }
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
