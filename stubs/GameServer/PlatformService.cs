// Stand-in for the platform web service on 127.0.0.1: the server list, account login, register and
// the notice, over HTTP, answered from the data file.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

namespace GameServer
{
    public class PlatformService
    {
        readonly ServerData data;

        public PlatformService(ServerData data) { this.data = data; }

        public void Start()
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + data.httpPort + "/");
            listener.Start();
            Console.WriteLine("platform on http://127.0.0.1:" + data.httpPort + "/");
            new Thread(() =>
            {
                while (true)
                {
                    var ctx = listener.GetContext();
                    try { Answer(ctx); }
                    catch (Exception e) { Console.WriteLine("platform error " + e.Message); ctx.Response.StatusCode = 500; }
                    ctx.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }

        void Answer(HttpListenerContext ctx)
        {
            // The account's fields come in a posted form; the others in the address.
            var q = ctx.Request.HasEntityBody ? HttpUtility.ParseQueryString(new StreamReader(ctx.Request.InputStream).ReadToEnd()) : ctx.Request.QueryString;
            string path = ctx.Request.Url.AbsolutePath;
            Console.WriteLine("platform " + path + " " + ctx.Request.Url.Query);
            string body;
            string type = "application/json";
            switch (path)
            {
                case "/ServerList.xml":
                    type = "text/xml";
                    body = "<ServerList>" + string.Concat(data.servers.Select(s =>
                        $"<Server nServerOrder=\"{s.order}\" nServerID=\"{s.id}\" nOnlineNum=\"0\" strServerName=\"{SecurityElement.Escape(s.name)}\" " +
                        $"strStartTime=\"\" nStatus=\"{s.status}\" strURL=\"127.0.0.1\" nServerPort=\"{s.port}\" strMaintainTxt=\"{SecurityElement.Escape(s.maintainText)}\" " +
                        "chargeUrl=\"0\" strMaintainStarTime=\"\" strMaintainTerminalTime=\"\" />")) + "</ServerList>";
                    break;
                case "/GameLogin/login.jsp":
                    var account = data.accounts.FirstOrDefault(a => a.name == q["accName"] && a.password == q["password"]);
                    if (account == null) { body = JsonSerializer.Serialize(new { result = "fail" }); break; }
                    string token = Guid.NewGuid().ToString("N");
                    GameTcpServer.Tokens[token] = account.uid;
                    body = JsonSerializer.Serialize(new { result = "ok", uid = account.uid, token });
                    break;
                case "/GameLogin/register.jsp":
                    string name = q["userId"] ?? "", pwd = q["pwd"] ?? "";
                    lock (data)
                    {
                        if (name.Length == 0 || pwd.Length == 0 || data.accounts.Any(a => a.name == name))
                        {
                            body = JsonSerializer.Serialize(new { result = "exists" });
                            break;
                        }
                        string uid = (data.accounts.Select(a => long.TryParse(a.uid, out var n) ? n : 0).DefaultIfEmpty(1000).Max() + 1).ToString();
                        data.accounts.Add(new Account { name = name, password = pwd, uid = uid });
                        body = JsonSerializer.Serialize(new { result = "ok", uid });
                    }
                    break;
                case "/GameBackend/notice":
                    body = JsonSerializer.Serialize(data.notices);
                    break;
                default:
                    ctx.Response.StatusCode = 404;
                    body = "";
                    break;
            }
            var bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.ContentType = type;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
