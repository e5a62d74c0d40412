/*
 * Runs a sign-up form. A checkbox toggles password masking, and the protocol link swaps this form
 * for a protocol window until that window closes. The register button requires the agreement box
 * to be checked and both fields to hold only ASCII letters and digits, with at least one of each.
 * Any failed check shows a prompt and stops. A coroutine then posts the pair to the login server
 * and raises RegWndRegSuccess on an "ok" result. Closing only raises RegWndClose, leaving the
 * response to its subscriber.
 */
using UnityEngine;
using System.Security.Cryptography;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;
using LitJson;
using U3D = AldaRix.GameEngine.Logic.U3DUtils;
using AldaRix.GameEngine.Logic;

public class Register : UserControl {
	public UIInput UserName;
	public UIInput UserPassword;
	public GButton RegisterBtn;
	public GButton CloseBtn;
	public UICheckbox SelectTag;
	public UICheckbox ProtoSelect;
	public global::System.EventHandler RegWndClose;
	public global::System.EventHandler RegWndRegSuccess;
	public GameObject ShowProto;
	
	public Register()
	{
	}
	
	public string RegUserName
	{
		get{
			return this.UserName.text;
		}
	}
	public string RegPwd
	{
		get{
			return this.UserPassword.text;
		}
	}
	/// <summary>
	/// Button handlers are assigned rather than added, so each replaces any earlier handler.
	/// </summary>
	protected override void InitializeComponent()
	{
		base.InitializeComponent();
		SelectTag.onStateChange += OnStateChange;
		RegisterBtn.MouseLeftButtonUp = RegisterBtn_Click;
		CloseBtn.MouseLeftButtonUp = RegistClose;
		UIEventListener.Get(ShowProto).onClick += showProto;
	}
	public override void Destroy ()
	{
		base.Destroy ();
	}
	public void OnStateChange(bool state)
	{
		// Checked masks the password; unchecked shows it plainly.
		UserPassword.label.password = state;
	}
	private void showProto(GameObject go)
	{
		// This form stays hidden until the protocol window's close delegate destroys that window
		// and reactivates this form.
		gameObject.SetActive(false);
		XDProto protoWnd = U3D.NEW<XDProto>();
		
		protoWnd.RegWndClose = delegate(object s, EventArgs e1) {
			GameObject.Destroy(protoWnd.gameObject);
			gameObject.SetActive(true);
		};
		Super.MainWindowRoot.Children.Add(protoWnd);
	}
	private void RegistClose(object sender, MouseEvent e)
	{
		// With no subscriber, the close button does nothing.
		if (this.RegWndClose != null)
		{
			this.RegWndClose(this, EventArgs.Empty);
		}
	}

	private void RegisterBtn_Click(object sender, MouseEvent e)
	{
		if(!ProtoSelect.isChecked)
		{
			Super.ShowMessageBoxEx(Global.MainStage,0,Global.GetLang(Global.GetLanguagesByName("Public_Prompt")),Global.GetLang("请先同意新动用户协议"));
			return;
		}
        string userid = UserName.text;
        string userpwd = UserPassword.text;
		Super.AppLoginWnd.ReceiveUserInfo(userid,userpwd);
        bool flag = checkAccountName(userid);
		if (!flag)
		{
            Super.ShowMessageBoxEx(Global.MainStage, 0, Global.GetLang(Global.GetLanguagesByName("Public_Prompt")), Global.GetLang(Global.GetLanguagesByName("Register_ZHGSBCSZHZMZHQCXSR")));
			return;
		}
        flag = checkAccountName(userpwd);
        if (!flag)
		{
			Super.ShowMessageBoxEx(Global.MainStage, 0, Global.GetLang(Global.GetLanguagesByName("Public_Prompt")), Global.GetLang(Global.GetLanguagesByName("Register_ZHGSBDMMGSBDQCXSR")));
			return;
		}
		
		string msgstr =string.Format("userId={0}:pwd={1}",userid,userpwd);
		Dictionary<string,string> header = new Dictionary<string, string>();
        header.Add("userId", userid);
        header.Add("pwd", userpwd);
		// The dictionary only carries the two values into the coroutine, which copies them into
		// form fields.
		StartCoroutine(SendRegister(header));
	}

	/// <summary>
	/// Sends the account to the platform beside its login; RegWndRegSuccess is raised when it is taken.
	/// </summary>
	private System.Collections.IEnumerator SendRegister(Dictionary<string, string> header)
	{
		// The host comes from the Login_Server_Address entry of the network config.
		string url = string.Format("http://{0}/GameLogin/register.jsp", Global.ReadXmlConfigStr(Global.NetVersionXML, "Login_Server_Address", "value"));
		WWWForm form = new WWWForm();
		form.AddField("userId", header["userId"]);
		form.AddField("pwd", header["pwd"]);
		WWW www = new WWW(url, form);
		yield return www;
		// A transport error leaves reply null, which leads to the same failure prompt as any
		// result other than "ok".
		JsonData reply = www.error == null ? JsonMapper.ToObject(www.text) : null;
		if (reply != null && (string)reply["result"] == "ok")
		{
			if (this.RegWndRegSuccess != null)
			{
				this.RegWndRegSuccess(this, EventArgs.Empty);
			}
		}
		else
		{
			Super.ShowMessageBoxEx(Global.MainStage, 0, Global.GetLang(Global.GetLanguagesByName("Public_Prompt")), Global.GetLang(Global.GetLanguagesByName("Register_Failed")));
		}
	}
		
    private bool checkAccountName(string account)
    {
        // For example, "abc123" gives i=3, j=3 and matches the pattern, so it passes; "abcdef" has
        // j=0 and fails.
        int i = Regex.Matches(account, @"[a-zA-Z]").Count;
        int j = Regex.Matches(account, @"[0-9]").Count;

        string pattern = "^[A-Za-z0-9]+$";

        Regex rgx = new Regex(pattern);
        return rgx.IsMatch(account) && i > 0 && j > 0;
    }
    private bool checkPassWd(string pwd)
    {
        // Accepts lengths 6 through 20 inclusive, so a 5-character value fails.
        return pwd.Length >= 6 && pwd.Length <= 20;
    }

}
