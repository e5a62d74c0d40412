using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

/// <summary>
/// The platform's web address of the settings (127.0.0.1:8880) for a test: answers each path with
/// the body given and keeps the requests it got (a posted form after the address).
/// </summary>
sealed class Platform : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    public readonly Dictionary<string, string> Answers = new Dictionary<string, string>();
    public readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();

    public Platform()
    {
        listener.Prefixes.Add("http://127.0.0.1:8880/");
        listener.Start();
        new Thread(() =>
        {
            try
            {
                while (true)
                {
                    var ctx = listener.GetContext();
                    Requests.Enqueue(ctx.Request.Url.PathAndQuery + (ctx.Request.HasEntityBody ? " " + new StreamReader(ctx.Request.InputStream).ReadToEnd() : ""));
                    Answers.TryGetValue(ctx.Request.Url.AbsolutePath, out var body);
                    if (body == null) ctx.Response.StatusCode = 404;
                    var bytes = Encoding.UTF8.GetBytes(body ?? "");
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                }
            }
            catch (Exception) { }
        }) { IsBackground = true }.Start();
    }

    public void Dispose() { listener.Stop(); listener.Close(); }
}
