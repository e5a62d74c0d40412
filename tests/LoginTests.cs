using System;
using System.Collections;
using System.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Network.Protocol;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using UnityEngine;
using Xunit;

public class LoginTests
{
    /// <summary>The login window with the platform's answer to the account login already in.</summary>
    class LoggedInWindow : UserLogin
    {
        /// <summary>
        /// Fills jsonData as the platform's answer would, so ConnectToLoginServer can run with no
        /// platform request; the uid and token become the second and third fields of the line sent.
        /// </summary>
        public void PlatformAnswered(string uid, string token) { jsonData = new Hashtable { ["uid"] = uid, ["token"] = token }; }
    }

    /// <summary>The texts of the open message boxes (the game's own may be among them).</summary>
    static string[] MessageTexts()
    {
        // Each message box is a GChildWindow whose child named Text carries the message; boxes
        // from earlier tests are found too, hence CloseMessages.
        return UnityEngine.Object.FindObjectsOfType<GChildWindow>().Select(w => w.transform.Find("Text").GetComponent<UILabel>().text).ToArray();
    }

    static void CloseMessages()
    {
        // DestroyImmediate removes the boxes at once, so a later FindObjectsOfType no longer sees
        // them.
        foreach (var w in UnityEngine.Object.FindObjectsOfType<GChildWindow>()) UnityEngine.Object.DestroyImmediate(w.gameObject);
    }

    [Theory]
    [InlineData("-1", "Wrong account or password.")]
    [InlineData("-2", "This client is too old.")]
    [InlineData("-3:Account closed", "Account closed")]
    public void TheLoginServerRefusalShowsItsMessage(string reply, string message)
    {
        Loopback.Pump(() => true);
        // A box left by an earlier test with the same text would otherwise end the wait below too
        // soon.
        CloseMessages();
        using var server = new Loopback();
        var login = U3DUtils.NEW<LoggedInWindow>();
        Global.Data.ServerData = new XuanFuServerData();
        // Points the window at this test's Loopback port on the local host.
        login.SetCurServerInfo(new ServerInfoVO { strServerName = "Dawn", nServerID = 1, strURL = "127.0.0.1", nServerPort = server.Port });
        GameInstance.Game.CurrentSession.GameServerID = "1";
        login.PlatformAnswered("1001", "tok");
        login.ConnectToLoginServer();
        Loopback.Pump(() => server.Received.Count > 0);
        // The uid and token given to PlatformAnswered are the second and third fields of the login
        // line.
        Assert.Equal("1:1001:tok:APP_ID_PLACEHOLDER:tw:unity:unity", server.Next().text);
        // The login server answers with command 1; a reply of a code and a text after a colon
        // shows that text as the message, as the last case checks.
        server.Reply((TCPGameServerCmds)1, reply);
        Loopback.Pump(() => MessageTexts().Contains(message));
        login.Destroy();
    }

    [Fact]
    public void TheLoginServerAcceptanceFillsTheSessionAndCarriesOnAndASecondLoginCanStart()
    {
        Loopback.Pump(() => true);
        using var server = new Loopback();
        var login = U3DUtils.NEW<LoggedInWindow>();
        Global.Data.ServerData = new XuanFuServerData();
        login.SetCurServerInfo(new ServerInfoVO { strServerName = "Dawn", nServerID = 1, strURL = "127.0.0.1", nServerPort = server.Port });
        bool carriedOn = false;
        login.LoginGameToLineServer += (s, e) => carriedOn = true;
        login.PlatformAnswered("1001", "tok");
        login.ConnectToLoginServer();
        Loopback.Pump(() => server.Received.Count > 0);
        server.Next();
        // The accepted reply is user ID, user name and token, in the order the session fields are
        // checked below.
        server.Reply((TCPGameServerCmds)1, "1001:alice:tok2");
        // Waits until the window raises LoginGameToLineServer.
        Loopback.Pump(() => carriedOn);
        var session = GameInstance.Game.CurrentSession;
        Assert.Equal(("1001", "alice", "tok2"), (session.UserID, session.UserName, session.UserToken));
        using var second = new Loopback();
        login.SetCurServerInfo(new ServerInfoVO { strServerName = "Dawn", nServerID = 1, strURL = "127.0.0.1", nServerPort = second.Port });
        // A second connect to a new server sends the same line as the first, with the platform's
        // token, not the one the login server returned.
        login.ConnectToLoginServer();
        Loopback.Pump(() => second.Received.Count > 0);
        Assert.Equal("1:1001:tok:APP_ID_PLACEHOLDER:tw:unity:unity", second.Next().text);
        login.Destroy();
    }

    [Fact]
    public void TheServerListOffersTheRecommendedServerAndShowsMaintenance()
    {
        Loopback.Pump(() => true);
        // The last chosen server is kept in PlayerPrefs as LastServerInfoID, so prefs are cleared
        // to start with no choice.
        PlayerPrefs.DeleteAll();
        using var platform = new Platform();
        // Of these four servers only three end up in ServerInfos, as the count below checks.
        platform.Answers["/ServerList.xml"] = "<List>" +
            "<Server nServerOrder='1' nServerID='1' nOnlineNum='0' strServerName='Dawn' strStartTime='' nStatus='2' strURL='127.0.0.1' nServerPort='1' strMaintainTxt='' chargeUrl='0' strMaintainStarTime='' strMaintainTerminalTime='' />" +
            "<Server nServerOrder='3' nServerID='2' nOnlineNum='0' strServerName='Dusk' strStartTime='' nStatus='4' strURL='127.0.0.1' nServerPort='2' strMaintainTxt='Back soon' chargeUrl='0' strMaintainStarTime='' strMaintainTerminalTime='' />" +
            "<Server nServerOrder='2' nServerID='3' nOnlineNum='0' strServerName='Noon' strStartTime='' nStatus='2' strURL='127.0.0.1' nServerPort='3' strMaintainTxt='' chargeUrl='0' strMaintainStarTime='' strMaintainTerminalTime='' />" +
            "<Server nServerOrder='4' nServerID='4' nOnlineNum='0' strServerName='Hidden' strStartTime='' nStatus='6' strURL='127.0.0.1' nServerPort='4' strMaintainTxt='' chargeUrl='0' strMaintainStarTime='' strMaintainTerminalTime='' />" +
            "</List>";
        var login = U3DUtils.NEW<UserLogin>();
        Loopback.Pump(() => login.TextServerName.text != "");
        // With no remembered server Noon is offered, not Dawn, which has the lower nServerOrder.
        Assert.Equal("Noon", login.TextServerName.text);
        Assert.Equal(3, Global.Data.ServerData.ServerInfos.Count);

        // Remembering server 2 and rerunning GetData shows Dusk; its nStatus of 4 brings up
        // WeiHuContainer with its strMaintainTxt.
        PlayerPrefs.SetInt("LastServerInfoID", 2);
        login.StartCoroutine(login.GetData());
        Loopback.Pump(() => login.TextServerName.text == "Dusk");
        Assert.True(login.WeiHuContainer.activeSelf);
        Assert.Equal("Back soon", login.TextMaintain.text);
        login.Destroy();
        // Cleared again so the remembered ID does not reach later tests.
        PlayerPrefs.DeleteAll();
    }

    [Fact]
    public void TheAccountLoginPostsTheAccountToThePlatformAndKeepsOnlyTheNameOnTheDevice()
    {
        Loopback.Pump(() => true);
        PlayerPrefs.DeleteAll();
        // A stored password from before, which the login must remove.
        PlayerPrefs.SetString("USERPWD", "old123");
        using var platform = new Platform();
        using var loginServer = new Loopback();
        // The single server's port is the login Loopback's, so the platform login carries on to it
        // and the wait below ends when the login server gets its first line.
        platform.Answers["/ServerList.xml"] = "<List><Server nServerOrder='1' nServerID='1' nOnlineNum='0' strServerName='Dawn' strStartTime='' nStatus='1' strURL='127.0.0.1' nServerPort='" +
            loginServer.Port + "' strMaintainTxt='' chargeUrl='0' strMaintainStarTime='' strMaintainTerminalTime='' /></List>";
        platform.Answers["/GameLogin/login.jsp"] = "{\"result\":\"ok\",\"uid\":\"1001\",\"token\":\"tok\"}";
        var login = U3DUtils.NEW<UserLogin>();
        Loopback.Pump(() => login.TextServerName.text == "Dawn");
        login.LoginPlatName.text = "alice";
        login.LoginPlayPwd.text = "abc123";
        UICamera.Notify(login.LoginPlatBtn.gameObject, "OnClick", null);
        Loopback.Pump(() => loginServer.Received.Count > 0);
        // Platform records a post as path, a space and the form body; exactly one request went to
        // /GameLogin/.
        Assert.Equal(new[] { "/GameLogin/login.jsp accName=alice&password=abc123" }, platform.Requests.Where(r => r.StartsWith("/GameLogin/")));
        // Only the account name stays on the device; the older USERPWD key is gone.
        Assert.Equal(("alice", false), (PlayerPrefs.GetString("USERNAME"), PlayerPrefs.HasKey("USERPWD")));
        login.Destroy();
        PlayerPrefs.DeleteAll();
    }

    /// <summary>The register window, opened from a login window by its register link.</summary>
    static Register OpenRegister(out UserLogin login)
    {
        Loopback.Pump(() => true);
        // Clears earlier boxes so the refusal check sees only this test's message.
        CloseMessages();
        login = U3DUtils.NEW<UserLogin>();
        Super.AppLoginWnd = login;
        // Clicking label1 opens the register window, which is then found by type in the scene.
        UICamera.Notify(login.label1.gameObject, "OnClick", null);
        return UnityEngine.Object.FindObjectOfType<Register>();
    }

    /// <summary>
    /// Cases: agreement unchecked, an account of letters only, an account with an underscore, and a
    /// password of letters only; each refusal is already shown when the click returns, since no
    /// pump runs before the check.
    /// </summary>
    [Theory]
    [InlineData(false, "abc123", "abc123", "请先同意新动用户协议")]
    [InlineData(true, "abcdef", "abc123", "The account must be letters and digits, with at least one of each.")]
    [InlineData(true, "ab_12", "abc123", "The account must be letters and digits, with at least one of each.")]
    [InlineData(true, "abc123", "abcdef", "The password must be letters and digits, with at least one of each.")]
    public void RegisterRefusesWhatBreaksItsRules(bool agreed, string name, string password, string message)
    {
        var register = OpenRegister(out var login);
        register.ProtoSelect.isChecked = agreed;
        register.UserName.text = name;
        register.UserPassword.text = password;
        UICamera.Notify(register.RegisterBtn.gameObject, "OnClick", null);
        Assert.Contains(message, MessageTexts());
        register.Destroy();
        login.Destroy();
    }

    [Fact]
    public void RegisterSendsTheAccountToThePlatformAndReportsSuccess()
    {
        using var platform = new Platform();
        platform.Answers["/GameLogin/register.jsp"] = "{\"result\":\"ok\"}";
        var register = OpenRegister(out var login);
        // The login window is hidden while the register window is open.
        Assert.False(login.gameObject.activeSelf);
        register.ProtoSelect.isChecked = true;
        register.UserName.text = "abc123";
        register.UserPassword.text = "pass99";
        UICamera.Notify(register.RegisterBtn.gameObject, "OnClick", null);
        // Waits until the success brings the login window back.
        Loopback.Pump(() => login.gameObject.activeSelf);
        Assert.Contains("/GameLogin/register.jsp userId=abc123&pwd=pass99", platform.Requests);
        // The login fields are filled with the new account.
        Assert.Equal(("abc123", "pass99"), (login.LoginPlatName.text, login.LoginPlayPwd.text));
        // The register window has been destroyed, so it compares equal to null through the
        // engine's object comparison.
        Assert.True(register == null);
        login.Destroy();
    }
}
