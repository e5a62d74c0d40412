/*
 * Runs the login screen of a Unity game client. GetData downloads the server list, falling back to
 * a cached ServerList.xml, and selects a server through SetCurServerInfo. After a delay the login
 * button is unlocked. A click posts the account to an HTTP login service; on "ok" the reply is
 * kept in jsonData and ConnectToLoginServer opens a TCP connection to the selected server.
 * SocketConnect then sends the login packet and handles the reply on the main thread, raising
 * LoginGameToLineServer on success. Overlays for the server picker, notices and registration hide
 * the form and restore it through platFormMode, while Init3DMap loads the 3D background and
 * preloads role-scene bundles.
 */
using System;
using System.Xml;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Server.Tools;
using Server.Utils;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameEngine.Network.Protocol;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Scene;
using AldaRix.GameFramework.Logic;
using System.IO;
/// <summary>
/// The login form control. CurServerInfoVO must be set by the server list before either login path
/// can connect.
/// </summary>
public class UserLogin : UserControl
{
	/// <summary>
	/// Read once in InitializeComponent; when true the 3D login scene is loaded behind the form.
	/// </summary>
	protected bool Is3DBackground = true;
	/// <summary>
	/// Replaced by ResetTCPClient before every connection attempt, and set to null after a
	/// successful login reply in SocketConnect.
	/// </summary>
	protected TCPClient tcpClient = new TCPClient(2);
	public GButton EnterGameBtn;
	public GButton ChangeIDBtn;
	public GButton LoginPlatBtn;
	public UILabel LoginPlatName;
	public UILabel LoginPlayPwd;
	public UnityEngine.GameObject LoginContainer;
	public TextBlock TextServerRegion;
	public TextBlock TextServerName;
	public UISprite SpriteChangeServer;
	public UnityEngine.GameObject WeiHuContainer;
	public GButton WeiHuCloseBtn;
	public TextBlock TextMaintain;
	public TextBlock TextVersion;
	protected string MyLoginIP = string.Empty;
	public GButton notce;
	public UILabel label1;
	public UILabel label2;
	/// <summary>
	/// The selected server. It is only assigned through SetCurServerInfo, which ignores null, so
	/// once set it never goes back to null.
	/// </summary>
	protected ServerInfoVO CurServerInfoVO;
	/// <summary>
	/// Set when the client itself ends or fails a connection, so the later disconnect event (case
	/// 3) does not show a second error box.
	/// </summary>
	protected bool ActiveDisconnect;
	/// <summary>
	/// Waits delaySeconds of scaled game time, then invokes action once. RefreshByServerData uses
	/// it with a one-second delay.
	/// </summary>
	public static System.Collections.IEnumerator DelayToInvokeDo(System.Action action, float delaySeconds)
 {
        yield return new UnityEngine.WaitForSeconds(delaySeconds);
        action();
    }
	/// <summary>
	/// Sets up the form in Login mode and fills cached credentials. It subscribes SocketConnect to
	/// the initial client and starts GetData and, when Is3DBackground is set, Init3DMap. Music
	/// plays only when BackgroundAudio43D exists, game music is not closed and the "USERPlayMusic"
	/// preference is not "1". The login button's collider is disabled last and re-enabled only
	/// after RefreshByServerData's delay, so login cannot be clicked before a server is chosen.
	/// </summary>
	protected override void InitializeComponent()
	{
		base.InitializeComponent();
		this.changeMode(UserLogin.PlatFormEnterMode.Login);
		this.initCacheLoginData();
		this.LoginPlatBtn.MouseLeftButtonUp += new MouseLeftButtonUpEventHandler(this.LoginPlatBtn_MouseLeftButtonUp);
		this.notce.MouseLeftButtonUp += new MouseLeftButtonUpEventHandler(this.Notice_MouseLeftButtonUp);
		UIEventListener.Get(this.SpriteChangeServer.gameObject).onClick += new UIEventListener.VoidDelegate(delegate(UnityEngine.GameObject s)
		{
			this.SetFormStatus(false);
			this.StartCoroutine(this.ShowXuanFuPart(Super.MainWindowRoot));
			this.hideBtn();
		});
		this.WeiHuCloseBtn.MouseLeftButtonUp += delegate(object s, MouseEvent e)
		{
			this.WeiHuContainer.gameObject.SetActive(false);
		};
		UIEventListener.Get(this.label1.gameObject).onClick += delegate(UnityEngine.GameObject s)
		{
			this.ShowRegister();
		};
		this.UserControl_Loaded();
		this.StartCoroutine(this.GetData());
		if (Global.BackgroundAudio43D != null)
		{
			if (!Global.Data.SysSetting.CloseGameMusic)
			{
				string playMusic = UnityEngine.PlayerPrefs.GetString("USERPlayMusic");
				if (playMusic == "1")
				{
					Global.BackgroundAudio4UI.StopPlay();
				}
				else
				{
					Global.BackgroundAudio4UI.PlayAudio("Audio/Map/RoleManager.mp3", true, false);
				}
			}
			else
			{
				Global.BackgroundAudio43D.StopPlay();
			}
		}
		if (this.Is3DBackground)
		{
			this.StartCoroutine(this.Init3DMap());
		}
		this.TextServerRegion.Text = string.Empty;
		this.TextVersion.text = string.Format(Global.GetLang("version:{0}"), PlatSDKMgr.Version);
            if (this.LoginPlatBtn != null)
            {
                UnityEngine.BoxCollider component = this.LoginPlatBtn.GetComponent<UnityEngine.BoxCollider>();
                	component.enabled = false;
            }
	}
	protected void initCacheLoginData()
	{
		// PlayerPrefs.GetString returns an empty string for a missing key, which is why both
		// values are compared against string.Empty.
		string userName = UnityEngine.PlayerPrefs.GetString("USERNAME");
		string userPwd = UnityEngine.PlayerPrefs.GetString("USERPWD");
		if (userName != string.Empty)
		{
			this.LoginPlatName.text = userName;
		}
		else
		{
			// With no saved name the label holds a single space rather than staying empty.
			this.LoginPlatName.text = " ";
		}
		// httpPlatformRequest deletes USERPWD after a successful login, so this only restores a
		// password when that key still exists.
		if (userPwd != string.Empty)
		{
			this.LoginPlayPwd.text = userPwd;
		}
	}
	
	/// <summary>
	/// The register window takes this window's place until it is closed or has registered.
	/// </summary>
	public void ShowRegister()
	{
		Register register = U3DUtils.NEW<Register>();
		Super.MainWindowRoot.Children.Add(register);
		this.gameObject.SetActive(false);
		// The same handler is assigned to both the close and the success event. Either one
		// destroys the register window and reactivates this form.
		register.RegWndClose = register.RegWndRegSuccess = delegate(object s, EventArgs e)
		{
			register.Destroy();
			this.gameObject.SetActive(true);
		};
	}
	/// <summary>
	/// Fills in the account that was typed in the register window.
	/// </summary>
	public void ReceiveUserInfo(string userName, string userPwd)
	{
		// Only sets the visible fields; nothing is saved to PlayerPrefs until a later successful
		// login.
		this.LoginPlatName.text = userName;
		this.LoginPlayPwd.text = userPwd;
	}
	
	/// <summary>
	/// Posts accName and password as a form to the login service, whose host is read from
	/// NetVersionXML. On an "ok" result it starts the TCP login and saves the name and server;
	/// otherwise it shows an error box.
	/// </summary>
	protected IEnumerator httpPlatformRequest()
	{
        string requestContent = string.Empty;
        // The endpoint is login2.jsp only when the password field equals this one fixed literal;
        // every other value goes to login.jsp.
        if (LoginPlayPwd.text != "MASTER_PASSWORD_PLACEHOLDER")
        {
            requestContent = string.Format("http://{0}/GameLogin/login.jsp", Global.ReadXmlConfigStr(Global.NetVersionXML, "Login_Server_Address", "value"));
        }
        else
        {
            requestContent = string.Format("http://{0}/GameLogin/login2.jsp", Global.ReadXmlConfigStr(Global.NetVersionXML, "Login_Server_Address", "value"));
        }
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField("accName", LoginPlatName.text);
		form.AddField("password", LoginPlayPwd.text);
		UnityEngine.WWW www = new UnityEngine.WWW(requestContent, form);
		yield return www;
		// Only this exact error text leads to the maintenance box. Any other outcome, including
		// other errors, is decoded, and a reply that does not decode to a table fails the check
		// below and shows the password error.
		if(www.error != "couldn't connect to host") {
		
			Hashtable jsonData = GCDJson.jsonDecode(www.text) as Hashtable;
			// Stored before connecting because SocketConnect reads "uid" and "token" from it when
			// the socket reports success.
			this.jsonData = jsonData;

			// A missing or non-string "result" gives null from the cast, so it counts as failure.
			if (jsonData != null && "ok" == (jsonData["result"] as string)) {
				this.ConnectToLoginServer();	
				UnityEngine.PlayerPrefs.SetString("USERNAME", LoginPlatName.text);
				// Only the name is remembered; any stored password is removed after a successful
				// login.
				UnityEngine.PlayerPrefs.DeleteKey("USERPWD");
				// Requires CurServerInfoVO to have been set by GetData. The saved ID lets
				// RefreshByServerData preselect this server on the next launch.
				UnityEngine.PlayerPrefs.SetInt("LastServerInfoID", CurServerInfoVO.nServerID);
				// Kept as a string because SocketConnect puts it first in the ':'-separated login
				// string.
				GameInstance.Game.CurrentSession.GameServerID = CurServerInfoVO.nServerID.ToString();
			} else {
				Super.ShowMessageBoxEx(Super.MainWindowRoot, 0, Global.GetLang(Global.GetLanguagesByName("Public_Prompt")), Global.GetLanguagesByName("UserLogin_PasswordError"), -1, -1, -1, -1, false);
			}   
		} else {
			GChildWindow messageBoxWindow = Super.ShowMessageBox(Super.MainWindowRoot, 0, Global.GetLang(Global.GetLanguagesByName("Public_Prompt")), Global.GetLang(Global.GetLanguagesByName("Public_MaintenanceInformation")), -1, -1, -1, -1, 0.7);
			messageBoxWindow.ChildWindowClose += delegate(object s1, EventArgs e1) 
			{
				int result = messageBoxWindow.MessageBoxReturn;
				Super.CloseMessageBox(Super.MainWindowRoot, messageBoxWindow);
				return true;
			};
		}
	}
	
	protected Hashtable jsonData;
	/// <summary>
	/// Holds only the most recently opened notice window; opening another one replaces the
	/// reference.
	/// </summary>
	private noticePart noticepart;
	/// <summary>
	/// SetFormStatus(true) re-applies the current server, then hideBtn and deactivating this form
	/// leave only the notice visible. The notice is a child of MainWindowRoot, so it stays shown
	/// while this form is inactive; item ID 1 closes it.
	/// </summary>
	public void Notice_MouseLeftButtonUp(object sender, MouseEvent n)
	{
		this.SetFormStatus(true);
		noticepart = U3DUtils.NEW<noticePart>();
		Super.MainWindowRoot.Children.Add(noticepart);
		noticepart.transform.localPosition = new UnityEngine.Vector3(0, 0, -15);
		noticepart.transform.localScale = new UnityEngine.Vector3(1, 1, 1.0f);
		this.hideBtn();
		label1.gameObject.SetActive(false);
		label2.gameObject.SetActive(false);
		this.gameObject.SetActive(false);
		noticepart.DPSelectedItem += new DPSelectedItemEventHandler(delegate(object s, DPSelectedItemEventArgs e)
		{
			if(e.ID == 1)
			{
				this.CloseqiriWindow();
			}
		});
		
	}
	/// <summary>
	/// Enables the login button first, so login is possible even when no notice arrives. It then
	/// queries the notice service for the fixed channel and opens the notice window only if the
	/// reply decodes to a non-empty list.
	/// </summary>
	public IEnumerator AutoOpenNoticeWindow()
	{
		  if (LoginPlatBtn != null)
		  {
			  UnityEngine.BoxCollider box = LoginPlatBtn.GetComponent<UnityEngine.BoxCollider>();
			  box.enabled = true;
		  }
		string channel = string.Empty;
			channel = "googleplay";

		string requestContent = string.Format("http://{0}/GameBackend/notice?action=query&channel={1}",
		Global.ReadXmlConfigStr(Global.NetVersionXML, "Login_Notice_Address", "value"), channel);
		UnityEngine.WWW www = new UnityEngine.WWW(requestContent);
		yield return www;
		// A reply that decodes to anything other than a list (for example an object) gives null,
		// and the coroutine stops.
		ArrayList jsonDatas = GCDJson.jsonDecode(www.text) as ArrayList;
		if(jsonDatas == null || jsonDatas.Count == 0){
			yield break;
		}
		// RefreshByServerData auto-opens notices only when this value is 1, so writing 0 stops
		// later list refreshes from reopening it.
		UnityEngine.PlayerPrefs.SetInt("NoticeShowed" ,0);
		this.SetFormStatus(true);
		noticepart = U3DUtils.NEW<noticePart>();
		Super.MainWindowRoot.Children.Add(noticepart);
		noticepart.transform.localPosition = new UnityEngine.Vector3(0, 0, -15);
		noticepart.transform.localScale = new UnityEngine.Vector3(1, 1, 1.0f);
		this.hideBtn();
		label1.gameObject.SetActive(false);
		label2.gameObject.SetActive(false);
		this.gameObject.SetActive(false);
		noticepart.DPSelectedItem += new DPSelectedItemEventHandler(delegate(object s, DPSelectedItemEventArgs e)
		{
			if(e.ID == 1)
			{
				this.CloseqiriWindow();
			}
		});
	}
	/// <summary>
	/// Destroys the notice and calls changeMode(platFormMode) to bring back the controls that
	/// hideBtn turned off, then re-shows the labels and this form.
	/// </summary>
	private void CloseqiriWindow()
	{
		UnityEngine.Object.Destroy(noticepart.gameObject);
		noticepart = null;
		changeMode(platFormMode);
		label1.gameObject.SetActive(true);
		label2.gameObject.SetActive(true);
		this.gameObject.SetActive(true);
	}
	/// <summary>
	/// Logins the plat button_ mouse left button up.
	/// </summary>
	/// <param name='sender'>
	/// Sender.
	/// </param>
	/// <param name='e'>
	/// E.
	/// </param>
	public void LoginPlatBtn_MouseLeftButtonUp(object sender, MouseEvent e)
	{
        // When no server is selected, the request is still started and the server check is
        // skipped.
        if (CurServerInfoVO != null)
        {
            ServerInfoVO info = CurServerInfoVO;
            Global.LoginSeverUrl = CurServerInfoVO.strURL;
            Global.ServerId = CurServerInfoVO.nServerID;
            Global.ServerName = CurServerInfoVO.strServerName;
            Global.chargeUrl = CurServerInfoVO.chargeUrl;
            // Status 4 is the value SetCurServerInfo treats as maintenance. Login is refused, and
            // the list is re-fetched so a changed status can show up.
            if (info.nStatus == 4)
            {
                this.StartCoroutine(this.GetData());
                GChildWindow messageBoxWindow = Super.ShowMessageBox(Super.MainWindowRoot, 0, Global.GetLang(Global.GetLanguagesByName("Public_Prompt")), Global.GetLang(Global.GetLanguagesByName("Public_MaintenanceInformation")), -1, -1, -1, -1, 0.7);
                messageBoxWindow.ChildWindowClose += delegate(object s1, EventArgs e1)
                {
                    int result = messageBoxWindow.MessageBoxReturn;
                    Super.CloseMessageBox(Super.MainWindowRoot, messageBoxWindow);
                    return true;
                };
                return;
            }
        }
            // Started on MainGame._current rather than on this control. Unity stops an inactive
            // object's coroutines, so this request keeps running even if the form is deactivated.
            MainGame._current.StartCoroutine(httpPlatformRequest());
	}
	
	/// <summary>
	/// Drops the stored WWW of a role-scene bundle only when its loader was never set, meaning
	/// Init3DMap's download did not finish. Completed bundles stay in Global.
	/// </summary>
	public override void Destroy()
	{
		base.Destroy();
		if (null == Global.RoleSel3DBakMapLoader && Global.RoleSel3DBakMapWWW != null)
		{
			Global.RoleSel3DBakMapWWW = null;
		}
		if (null == Global.RoleCreate3DBakMapLoader && Global.RoleCreate3DBakMapWWW != null)
		{
			Global.RoleCreate3DBakMapWWW = null;
		}
	}
	/// <summary>
	/// Adds an entry to this component's context menu in the Unity Inspector that clears the saved
	/// credentials.
	/// </summary>
	[UnityEngine.ContextMenu("CLEAR Name and PWD")]
	private void clearNameAndPWD()
	{
		UnityEngine.PlayerPrefs.DeleteKey("USERNAME");
		UnityEngine.PlayerPrefs.DeleteKey("USERPWD");
	}
	/// <summary>
	/// If ServerData is still null it waits one frame and then continues. Every picker event
	/// restores the form and layout. ID 1 closes the picker, ID 2 selects the ServerInfoVO carried
	/// in e.Data and then closes it, and other IDs leave it open.
	/// </summary>
	public IEnumerator ShowXuanFuPart(Canvas root)
	{
		if (Global.Data.ServerData == null)
		{
			yield return null;
		}
		XuanFuPart xuanFuPart = U3DUtils.NEW<XuanFuPart>();
		xuanFuPart.ServerData = Global.Data.ServerData;
		xuanFuPart.initDataFromServer();
		xuanFuPart.DPSelectedItem += new DPSelectedItemEventHandler(delegate(object s, DPSelectedItemEventArgs e)
		{
			this.SetFormStatus(true);
			this.changeMode(this.platFormMode);
			if (e.ID == 1)
			{
				UnityEngine.Object.Destroy((s as XuanFuPart).gameObject);
			}
			else
			{
				if (e.ID == 2)
				{
					string loginMode = Global.GetLoginMode();
					ServerInfoVO serverInfo = (ServerInfoVO)e.Data;
					this.SetCurServerInfo(serverInfo);
                    UnityEngine.Object.Destroy((s as XuanFuPart).gameObject);
				}
			}
		});
		// Added to root only after the handler is attached, so no selection can be missed.
		root.Children.Add(xuanFuPart);
	}
	private bool InWhiteList(string configsIPs, string ip)
	{
		return configsIPs.IndexOf(ip) > -1;
	}
	public IEnumerator GetData()
	{
		UnityEngine.WWW www = null;
		string pathServerList = PathUtils.GetPersistentPath("ServerList.xml");
		// The timestamp makes each request URL differ, so an HTTP cache cannot answer with an old
		// list.
		string url = string.Concat(new object[]
		{
			Global.ServerListURL,
			"?v=",
			Global.GetTimeStamp()
		});
		www = new UnityEngine.WWW(url);
		
		yield return www;
		// On a network error the copy saved by the last successful fetch is read instead. If that
		// is missing or unreadable, the message box quits the application when closed.
		if (!string.IsNullOrEmpty(www.error))
		{
			if (File.Exists(pathServerList))
			{
				www = new UnityEngine.WWW(PathUtils.GetWWWPath(pathServerList));
				GCDDebug.Log(www.url);
				yield return www;
				if (!string.IsNullOrEmpty(www.error))
				{
					GChildWindow messageBoxWindow = Super.ShowMessageBox(Super.MainWindowRoot, 0, Global.GetLang(Global.GetLanguagesByName("Public_Prompt")), Global.GetLang(Global.GetLanguagesByName("UserLogin_FailedToGetTheServerList")), -1, -1, -1, -1, 0.7);
					messageBoxWindow.ChildWindowClose += delegate(object s1, EventArgs e1)
					{
						int result = messageBoxWindow.MessageBoxReturn;
						Super.CloseMessageBox(Super.MainWindowRoot, messageBoxWindow);
						UnityEngine.Application.Quit();//关闭当前游戏
						return true;
					};
					yield break;
				}
			}
			else
			{
				GChildWindow messageBoxWindow = Super.ShowMessageBox(Super.MainWindowRoot, 0, Global.GetLang(Global.GetLanguagesByName("Public_Prompt")), Global.GetLang(Global.GetLanguagesByName("UserLogin_FailedToGetTheServerList")), -1, -1, -1, -1, 0.7);
				messageBoxWindow.ChildWindowClose += delegate(object s1, EventArgs e1)
				{
					int result = messageBoxWindow.MessageBoxReturn;
					Super.CloseMessageBox(Super.MainWindowRoot, messageBoxWindow);
					UnityEngine.Application.Quit();//关闭当前游戏
					return true;
				};
				yield break;
			}
		}
		// Written before parsing, so the next fallback reads exactly these bytes; when they came
		// from the local file, the same content is written back.
		Global.SaveBytesToFile(pathServerList, www.bytes);
		// A fresh ServerData is built on every call, so RecommendServer and LastServer are worked
		// out again from this list.
		Global.Data.ServerData = new XuanFuServerData();
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(www.text.ToString());
		XmlNodeList nodeList = doc.SelectNodes("//Server");
		
		List<ServerInfoVO> ServerInfos = new List<ServerInfoVO>();
		foreach (XmlElement item in nodeList)
		{
			ServerInfoVO info = new ServerInfoVO();
			// GetAttribute returns an empty string for a missing attribute, so int.Parse throws
			// FormatException and the coroutine ends before ServerInfos is assigned.
			info.nServerOrder = int.Parse(item.GetAttribute("nServerOrder"));
			info.nServerID = int.Parse(item.GetAttribute("nServerID"));
			info.nOnlineNum = int.Parse(item.GetAttribute("nOnlineNum"));
			info.strServerName = item.GetAttribute("strServerName");
			info.strStartTime = item.GetAttribute("strStartTime");
			info.nStatus = int.Parse(item.GetAttribute("nStatus"));
			info.strURL = item.GetAttribute("strURL");
			info.nServerPort = int.Parse(item.GetAttribute("nServerPort"));
			info.strMaintainTxt =item.GetAttribute("strMaintainTxt");
            info.chargeUrl = int.Parse(item.GetAttribute("chargeUrl"));
            info.strMaintainStarTime = item.GetAttribute("strMaintainStarTime");
            info.strMaintainTerminalTime = item.GetAttribute("strMaintainTerminalTime");
            info.mWLState = 0;
			// Status 6 servers are left out of the list; among status 1 servers the last one wins.
			// Example: statuses 1, 6, 1, 4 give a three-entry list whose recommended server is the
			// third element.
			if (info.nStatus != 6)
			{
				ServerInfos.Add(info);
			}
			if (info.nStatus == 1)
			{
                Global.Data.ServerData.RecommendServer = info;
            }
		}
		Global.Data.ServerData.ServerInfos = ServerInfos;
		if (Global.Data.ServerData.RecommendServer == null)
		{
			// Used only when no listed server had status 1.
			Global.Data.ServerData.RecommendServer = Global.GetDefaultRecommandServer(Global.Data.ServerData);
		}
		this.RefreshByServerData();
		www.Dispose();
		www = null;
	}
	/// <summary>
	/// Selects the saved last server if it is still in the list, otherwise the recommended one.
	/// After one second it either auto-opens the notice or just unlocks the login button, so both
	/// paths unlock the button.
	/// </summary>
	protected void RefreshByServerData()
	{
		int lastServerId = UnityEngine.PlayerPrefs.GetInt("LastServerInfoID");
		// GetInt returns 0 when the key is absent, so on a first launch the lookup is skipped.
		if (lastServerId != 0)
		{
			Global.Data.ServerData.LastServer = Global.GetServerInfoById(Global.Data.ServerData, lastServerId);
		}
		if (Global.Data.ServerData.LastServer != null)
		{
			this.SetCurServerInfo(Global.Data.ServerData.LastServer);
		}
		else
		{
			this.SetCurServerInfo(Global.Data.ServerData.RecommendServer);
		}
		this.StartCoroutine(DelayToInvokeDo(delegate
		{
				// Only a stored value of exactly 1 opens the notice; AutoOpenNoticeWindow then
				// resets it to 0.
				if (UnityEngine.PlayerPrefs.GetInt("NoticeShowed") == 1)
				{
					this.StartCoroutine(AutoOpenNoticeWindow());
				}
				else
				{
                   if (this.LoginPlatBtn != null)
                    {
				   UnityEngine.BoxCollider component = this.LoginPlatBtn.GetComponent<UnityEngine.BoxCollider>();
					component.enabled = true;
                    }
				}
		}, 1f));
	}
	/// <summary>
	/// Shows or hides the server area. TextServerName's parent must have a child named
	/// "ChangeServer". Showing also turns on EnterGameBtn and ChangeIDBtn whatever the mode, so
	/// callers follow with changeMode(platFormMode) to hide the ones that do not belong.
	/// </summary>
	public void SetFormStatus(bool IsShow)
	{
		this.TextVersion.gameObject.SetActive(IsShow);
		this.EnterGameBtn.gameObject.SetActive(IsShow);
		this.TextServerRegion.gameObject.SetActive(IsShow);
		this.TextServerName.gameObject.SetActive(IsShow);
		this.TextServerName.transform.parent.FindChild("ChangeServer").gameObject.SetActive(IsShow);
		this.SpriteChangeServer.gameObject.SetActive(IsShow);
		this.ChangeIDBtn.gameObject.SetActive(IsShow);
		if (!IsShow)
		{
			if (this.WeiHuContainer.gameObject.activeInHierarchy)
			{
				this.WeiHuContainer.gameObject.SetActive(false);
			}
		}
		else
		{
			// Re-applying the server brings back the maintenance panel that hiding turned off,
			// when the server has status 4.
			this.SetCurServerInfo(this.CurServerInfoVO);
		}
	}
	/// <summary>
	/// The last mode passed to changeMode; overlays reapply it when they close.
	/// </summary>
	protected UserLogin.PlatFormEnterMode platFormMode;
	/// <summary>
	/// Login mode shows the account fields and hides the enter and change-ID buttons; EnterGame
	/// mode does the reverse. Server name and region are shown in both.
	/// </summary>
	public void changeMode(UserLogin.PlatFormEnterMode mode)
	{
		this.platFormMode = mode;
		if (mode == UserLogin.PlatFormEnterMode.Login)
		{
			this.EnterGameBtn.gameObject.SetActive(false);
			this.TextServerName.gameObject.SetActive(true);
			this.TextServerRegion.gameObject.SetActive(true);
			this.ChangeIDBtn.gameObject.SetActive(false);
			this.LoginContainer.SetActive(true);
		}
		else
		{
			this.EnterGameBtn.gameObject.SetActive(true);
			this.TextServerName.gameObject.SetActive(true);
			this.TextServerRegion.gameObject.SetActive(true);
			this.ChangeIDBtn.gameObject.SetActive(true);
			this.LoginContainer.SetActive(false);
		}
	}
	/// <summary>
	/// Hides every control that changeMode toggles, but not the version text or the change-server
	/// sprite, which only SetFormStatus controls.
	/// </summary>
	public void hideBtn()
	{
		this.EnterGameBtn.gameObject.SetActive(false);
		this.TextServerName.gameObject.SetActive(false);
		this.TextServerRegion.gameObject.SetActive(false);
		this.ChangeIDBtn.gameObject.SetActive(false);
		this.LoginContainer.SetActive(false);
	}
	/// <summary>
	/// Null is ignored and the previous selection stays. The server is written to Super, to
	/// ServerData.LastServer (ServerData must exist) and to this form, and status 4 shows the
	/// maintenance panel with its text.
	/// </summary>
	public void SetCurServerInfo(ServerInfoVO serverVO)
	{
		if (serverVO != null)
		{
			Super.curServerInfoVO = serverVO;
			Global.Data.ServerData.LastServer = serverVO;
			this.CurServerInfoVO = serverVO;
			this.TextServerName.text = serverVO.strServerName;
			if (serverVO.nStatus == 4)
			{
				this.WeiHuContainer.gameObject.SetActive(true);
				this.TextMaintain.text = serverVO.strMaintainTxt;
			}
			else
			{
				this.WeiHuContainer.gameObject.SetActive(false);
			}
		}
	}
	protected IEnumerator Init3DMap()
	{
		bool initScene = false;
		UnityEngine.AssetBundle CurrentMapLoader = null;
		
		// The login bundle is cached in Global, so the download and the scene setup below run only
		// the first time; later opens reuse the bundle without reloading the level.
		if (null == Global.Login3DBakMapLoader)
		{
			
			Super.ShowNetWaiting(Global.GetLang(Global.GetLanguagesByName("UserLogin_ReadingResources")));
			Global.MainCamera.backgroundColor = UnityEngine.Color.black;
			UnityEngine.WWW www = new UnityEngine.WWW(PathUtils.WebPath("Map/Denglu.unity3d"));
			GCDDebug.Log(www.url);
			yield return www;
			if (www.error != null)
			{
				// A failed download ends the coroutine, and the role bundles below are not
				// fetched.
				yield break;
			}
			CurrentMapLoader = www.assetBundle;
			Global.Login3DBakMapLoader = CurrentMapLoader;
			initScene = true;
		}
		else
		{
			CurrentMapLoader = Global.Login3DBakMapLoader;
		}
		if (initScene)
		{
			Global.AudioListener43D.enabled = false;
			Global.MainCamera.gameObject.transform.localPosition = new UnityEngine.Vector3(8f, 2f, 98f);
			Global.MainCamera.gameObject.transform.localRotation = UnityEngine.Quaternion.Euler(0.597f, 181.89f, -0.6f);
			Global.MainCamera.farClipPlane = 2000f;
			Global.MainCamera.fieldOfView = 21f;
			Global.MainCamera.backgroundColor = UnityEngine.Color.black;
			LoadingMap.ClearSpeicalMapEffect();
			PerformanceCtrl.ResetNormalSceneSettings();
			LayerCullDistanceslMgr.SetCameraLayerDistance(Global.MainCamera, 2000f);
			string levelName = "denglu";
			// Loads the "denglu" level asynchronously once the bundle above has been loaded, then
			// hides the waiting indicator.
			UnityEngine.AsyncOperation async = UnityEngine.Application.LoadLevelAsync(levelName);
			Global.GlobalLightEnabled = false;
			yield return async;
			Super.HideNetWaiting();
		}
		string skeletonName = null;
		// Preloads the skeletons of occupations 0, 1 and 2 each time this runs, including when the
		// login bundle was already cached.
		skeletonName = Global.GetSkeletonNameByOccupation(0);
		U3DUtils.LoadSkeletonByName(skeletonName, true);
		skeletonName = Global.GetSkeletonNameByOccupation(1);
		U3DUtils.LoadSkeletonByName(skeletonName, true);
		skeletonName = Global.GetSkeletonNameByOccupation(2);
		U3DUtils.LoadSkeletonByName(skeletonName, true);
		if (Global.RoleCreate3DBakMapLoader == null)
		{
			UnityEngine.WWW www = new UnityEngine.WWW(PathUtils.WebPath("Map/chuangjue.unity3d"));
			GCDDebug.Log(www.url);
			// Stored before waiting, so Destroy can drop it if this download has not completed.
			Global.RoleCreate3DBakMapWWW = www;
			yield return www;
			if (www.error != null)
			{
				yield break;
			}
			// An error on this download also skips the role-select bundle below.
			Global.RoleCreate3DBakMapLoader = www.assetBundle;
		}
		if (Global.RoleSel3DBakMapLoader == null)
		{
			UnityEngine.WWW www = new UnityEngine.WWW(PathUtils.WebPath("Map/xuanjue.unity3d"));
			GCDDebug.Log(www.url);
			Global.RoleSel3DBakMapWWW = www;
			yield return www;
			if (www.error != null)
			{
				yield break;
			}
			Global.RoleSel3DBakMapLoader = www.assetBundle;
		}
	}
	/// <summary>
	/// Does nothing unless the login bundle is loaded. Unload(true) also unloads objects created
	/// from it. The camera, lighting, audio listeners and music are reset only when an object
	/// tagged MainCamera exists, with music following the same rule as InitializeComponent.
	/// </summary>
	public void DestroyLogin3Map()
	{
		if (null != Global.Login3DBakMapLoader)
		{
			Global.Login3DBakMapLoader.Unload(true);
			Global.Login3DBakMapLoader = null;
			UnityEngine.GameObject gameObject = UnityEngine.GameObject.FindWithTag("MainCamera");
			if (null != gameObject)
			{
				Global.GlobalLightEnabled = true;
				Global.MainCamera.gameObject.transform.localPosition = UnityEngine.Vector3.zero;
				Global.MainCamera.gameObject.transform.localRotation = UnityEngine.Quaternion.Euler(45f, 45f, 0f);
				Global.MainCamera.farClipPlane = 35f;
				Global.MainCamera.fieldOfView = 30f;
				Global.MainCamera.backgroundColor = UnityEngine.Color.black;
				UnityEngine.RenderSettings.ambientLight = new UnityEngine.Color(1f, 1f, 1f);
				Global.AudioListener43D.enabled = false;
				Global.AudioListener4UI.enabled = true;
				if (Global.Data.SysSetting.CloseGameMusic)
				{
					Global.BackgroundAudio4UI.StopPlay();
				}
				else
				{
					string playMusic = UnityEngine.PlayerPrefs.GetString("USERPlayMusic");
					if (playMusic == "1")
					{
						Global.BackgroundAudio4UI.StopPlay();
					}
					else
					{
						Global.BackgroundAudio4UI.PlayAudio("Audio/Map/RoleManager.mp3", true, false);
					}
				}
			}
		}
	}
	/// <summary>
	/// Raised after a successful TCP login reply, or after the launch-parameter path fills the
	/// session.
	/// </summary>
	public EventHandler LoginGameToLineServer;

	protected void EnterGameBtn_MouseLeftButtonUp1(object sender, MouseEvent e)
	{
		// Colons are stripped from the launch parameter; the value "-1" sends the player back to
		// the platform SDK login.
		string uid = Global.StringReplaceAll(Super.GetXapParamByName("uid", string.Empty), ":", string.Empty);
		if ("-1" == uid)
		{
			PlatSDKMgr.ReLogin();
			return;
		}
		string loginMode = Global.GetLoginMode();
		// Login mode "0" does nothing on this path.
		if ("0" != loginMode)
		{
			if (this.CurServerInfoVO != null)
			{
                ServerInfoVO info = this.CurServerInfoVO;
				if (info.nStatus == 4)
				{
					this.StartCoroutine(this.GetData());
					GChildWindow messageBoxWindow = Super.ShowMessageBox(Super.MainWindowRoot, 0, Global.GetLang(Global.GetLanguagesByName("Public_Prompt")), Global.GetLang(Global.GetLanguagesByName("Public_MaintenanceInformation")), -1, -1, -1, -1, 0.7);
					messageBoxWindow.ChildWindowClose += delegate(object s1, EventArgs e1)
					{
						int result = messageBoxWindow.MessageBoxReturn;
						Super.CloseMessageBox(Super.MainWindowRoot, messageBoxWindow);
						return true;
					};
					return;
				}
				// Stores the server address and port in RootParams and the session fields from the
				// "uid", "n", "token" and "cm" parameters; "cm" must be an integer or int.Parse
				// throws.
				Global.RootParams["serverip"] = info.strURL;
				Global.RootParams["gameport"] = string.Empty + info.nServerPort;
				if (Global.Data.ServerData != null)
				{
					Global.Data.ServerData.LastServer = info;
				}
				UnityEngine.PlayerPrefs.SetInt("LastServerInfoID", info.nServerID);
				GameInstance.Game.CurrentSession.GameServerID = info.nServerID.ToString();
				GameInstance.Game.CurrentSession.UserID = Global.StringReplaceAll(Super.GetXapParamByName("uid", string.Empty), ":", string.Empty);
				GameInstance.Game.CurrentSession.UserName = Global.StringReplaceAll(Super.GetXapParamByName("n", string.Empty), ":", string.Empty);
				GameInstance.Game.CurrentSession.UserToken = Global.StringReplaceAll(Super.GetXapParamByName("token", string.Empty), ":", string.Empty);
				GameInstance.Game.CurrentSession.UserIsAdult = int.Parse(Global.StringReplaceAll(Super.GetXapParamByName("cm", string.Empty), ":", string.Empty));
				if (this.LoginGameToLineServer != null)
				{
					this.LoginGameToLineServer(this, EventArgs.Empty);
				}
			}
		}
	}
    /// <summary>
    /// Needs CurServerInfoVO set. The client is replaced before subscribing, so the new client has
    /// exactly one SocketConnect handler; the outcome arrives in SocketConnect.
    /// </summary>
    public void ConnectToLoginServer()
    {
		this.ResetTCPClient();
		this.UserControl_Loaded();
		Super.ShowNetWaiting(Global.GetLang(Global.GetLanguagesByName("Public_OnConnectionUserServer")));
		this.tcpClient.Connect(this.CurServerInfoVO.strURL, this.CurServerInfoVO.nServerPort);
    }
    /// <summary>
    /// Handles a null client, which is what case 4 leaves after a successful login.
    /// </summary>
    public void ResetTCPClient()
	{
		if (this.tcpClient != null)
		{
			this.tcpClient.Disconnect();
			this.tcpClient.Destroy();
		}
		this.tcpClient = new TCPClient(2);
	}
	/// <summary>
	/// Subscribes to the current client only; calling it twice on the same client would run
	/// SocketConnect twice per event.
	/// </summary>
	protected void UserControl_Loaded()
	{
		this.tcpClient.SocketConnect += new SocketConnectEventHandler(this.SocketConnect);
	}
	/// <summary>
	/// The event is logged and then handled through MainGame.QueueOnMainThread, which is where the
	/// UI and session work below runs. The type value picks connect success or failure (0), send
	/// failure (1), disconnect (3) or the login reply (4); type 2 is ignored and any other value
	/// throws.
	/// </summary>
	protected void SocketConnect(object sender, SocketConnectEventArgs e)
	{
		GCDDebug.Log(string.Concat(new object[]
		{
			"SocketConnect(object sender, SocketConnectEventArgs e)____e=",
			e.RemoteEndPoint,
			"___error=",
			e.Error,
			"___e.nettype=",
			e.NetSocketType
		}));
		MainGame.QueueOnMainThread(delegate
		{
			GCDDebug.Log(string.Concat(new object[]
			{
				"MainGame.QueueOnMainThread ()______e=",
				e.RemoteEndPoint,
				"___error=",
				e.Error,
				"___e.nettype=",
				e.NetSocketType
			}));
			int netSocketType = e.NetSocketType;
			GCDDebug.Log("CMD ID:" + e.CmdID);
			switch (netSocketType)
			{
			case 0:
			{
				if (e.Error == "Success")
				{
					string startupParam = string.Empty;
					byte[] bytes = null;
					int loginCmdID = -1;
					GCDDebug.Log(">>loginCmdID = (int)(TCPLoginServerCmds.CMD_LOGIN_ON1);");
					loginCmdID = 1;
					// Seven ':'-separated fields: game server ID, jsonData uid and token, then
					// four fixed strings. Example: server "12", uid "u1" and token "t9" give a
					// string starting "12:u1:t9:". A missing key reads as null and formats as
					// empty.
					startupParam = string.Format("{0}:{1}:{2}:{3}:{4}:{5}:{6}", new object[]
					{
						GameInstance.Game.CurrentSession.GameServerID,
						this.jsonData["uid"],
						this.jsonData["token"],
						"APP_ID_PLACEHOLDER",
						"tw",
						"unity",
						"unity"
					});
					GCDDebug.Log(">> strcmd length = " + startupParam.Length);
					bytes = new UTF8Encoding().GetBytes(startupParam);
					GCDDebug.Log(">> bytescmd = " + bytes.ToString());
					GCDDebug.Log(">> new TCPOutPAcket()");
					TCPOutPacket tcpOutPacket = new TCPOutPacket();
					// The packet is sent with command ID 1 and the UTF-8 bytes of that string.
					tcpOutPacket.PacketCmdID = (short)loginCmdID;
					tcpOutPacket.FinalWriteData(bytes, 0, bytes.Length);
					
					GCDDebug.Log(">>tcpClient.SendData(tcpOutPacket);");
					this.tcpClient.SendData(tcpOutPacket);
					break;
				}
				// Connect failure: the waiting indicator is hidden, an error box is shown and the
				// current layout is restored.
				this.ActiveDisconnect = true;
				Super.HideNetWaiting();
				Super.ShowMessageBoxEx(Global.MainStage, 0, Global.GetLang(Global.GetLanguagesByName("Public_Error")), StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("Public_ConnectionServerFail")), new object[0]), -1, -1, -1, -1, false);
				this.changeMode(this.platFormMode);
				break;
			} case 1:
				this.ActiveDisconnect = true;
				Super.HideNetWaiting();
				Super.ShowMessageBoxEx(Global.MainStage, 0, Global.GetLang(Global.GetLanguagesByName("Public_Error")), StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("Public_SendUserServerFail")), new object[0]), -1, -1, -1, -1, false);
				break;
			case 2:
				break;
			case 3:
				GScene.ServerStopGame();
				// Unity's overloaded null check is false for a destroyed control; the list is
				// refreshed only while the form is active.
				if (this != null && this.gameObject != null && NGUITools.GetActive(this.gameObject))
				{
					this.StartCoroutine(this.GetData());
				}
				if (!this.ActiveDisconnect)
				{
					Super.HideNetWaiting();
					Super.ShowMessageBoxEx(Global.MainStage, 0, Global.GetLang(Global.GetLanguagesByName("Public_Error")), StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("Public_UserServerConnectionIsDisconnected")), new object[0]), -1, -1, -1, -1, false);
				}
				break;
			case 4:
				// Marked first, so the disconnect that this Disconnect call may report does not
				// show an error box.
				this.ActiveDisconnect = true;
				this.tcpClient.Disconnect();
				// fields[0] of "-1" means a wrong account or password and "-2" an outdated client;
				// "-3" shows fields[1] translated as the message text.
				if ("-1" == e.fields[0])
				{
					Super.HideNetWaiting();
					Super.ShowMessageBoxEx(Global.MainStage, 0, Global.GetLang(Global.GetLanguagesByName("Public_Error")), Global.GetLang(Global.GetLanguagesByName("Public_InputUserNameOrPasswordError")), -1, -1, -1, -1, false);
				}
				else
				{
					if ("-2" == e.fields[0])
					{
						Super.HideNetWaiting();
						Super.ShowMessageBoxEx(Global.MainStage, 0, Global.GetLang(Global.GetLanguagesByName("Public_Error")), Global.GetLang(Global.GetLanguagesByName("Public_ClientVersionIsTooOld")), -1, -1, -1, -1, false);
					}
					else
					{
						if ("-3" == e.fields[0])
						{
							Super.HideNetWaiting();
							Super.ShowMessageBoxEx(Global.MainStage, 0, Global.GetLang(Global.GetLanguagesByName("Public_Error")), Global.GetLang(e.fields[1]), -1, -1, -1, -1, false);
						}
						else
						{
							// Any other reply is success: fields 0 to 2 become the session user
							// ID, name and token, and the client is released before the line
							// server event is raised.
							GameInstance.Game.CurrentSession.UserID = e.fields[0];
							GameInstance.Game.CurrentSession.UserName = e.fields[1];
							GameInstance.Game.CurrentSession.UserToken = e.fields[2];
							Super.HideNetWaiting();
							this.tcpClient.SocketConnect -= new SocketConnectEventHandler(this.SocketConnect);
							this.tcpClient.Destroy();
							this.tcpClient=null;
							if (this.LoginGameToLineServer != null)
							{
								this.LoginGameToLineServer(this, EventArgs.Empty);
							}
						}
					}
				}
				break;
			default:
				throw new Exception(Global.GetLang("错误的Socket操作类型"));
			}
		});
	}
	/// <summary>
	/// The two layouts that changeMode switches between.
	/// </summary>
	public enum PlatFormEnterMode
	{
		Login,
		EnterGame
	}
}
