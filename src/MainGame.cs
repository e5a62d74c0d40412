using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using UnityEngine;

/// <summary>
/// The game's start: the first scene's object carries it. It keeps the main camera, the window root
/// and the queue of work that other threads hand to the main thread, opens the login and carries the
/// logged-in player to the game server.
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

    private UserLogin userLogin;

    void Awake()
    {
        _current = this;
        MainCamera.gameObject.tag = "MainCamera";
        Global.MainCamera = MainCamera;
        Global.AudioListener43D = MainCamera.gameObject.AddComponent<AudioListener>();
        Global.BackgroundAudio43D = MainCamera.gameObject.AddComponent<BackgroundAudio>();
        WindowRoot.AddComponent<UIRoot>();
        Global.AudioListener4UI = WindowRoot.AddComponent<AudioListener>();
        Global.BackgroundAudio4UI = WindowRoot.AddComponent<BackgroundAudio>();
        Super.MainWindowRoot = WindowRoot.AddComponent<Canvas>();
        Global.MainStage = Super.MainWindowRoot;
    }

    void Start()
    {
        userLogin = U3DUtils.NEW<UserLogin>();
        Super.MainWindowRoot.Children.Add(userLogin);
        Super.AppLoginWnd = userLogin;
        userLogin.LoginGameToLineServer += LoginGameToLineServer;
    }

    /// <summary>
    /// The login server has taken the account: on to the chosen server's game, which enters with the
    /// account's role by itself.
    /// </summary>
    private void LoginGameToLineServer(object sender, EventArgs e)
    {
        GameInstance.Game.Connect(Super.curServerInfoVO.strURL, Super.curServerInfoVO.nServerPort);
    }

    void Update()
    {
        if (Global.Data.PlayGame && userLogin != null)
        {
            userLogin.Destroy();
            userLogin = null;
            Super.AppLoginWnd = null;
        }
        if (Global.Data.PlayGame && Global.Data.GameScene != null)
        {
            Global.Data.GameScene.Tick(Time.deltaTime);
        }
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
