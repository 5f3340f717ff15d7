// Stand-in for the SDK's web services (sign-in and billing) that GameData.cf's Https address names;
// not the real services. A plain HTTP server on 127.0.0.1 with one route table; the update CDN's
// paths (UpdateRoutes) are answered before it.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

public static class HttpStandIn
{
    /// <summary>Path to handler: the handler gets the query and returns the JSON answer.</summary>
    public static readonly Dictionary<string, Func<NameValueCollection, string>> Routes = new Dictionary<string, Func<NameValueCollection, string>>
    {
        { "/login", SignInStandIn.Login },
        { "/bind", SignInStandIn.Bind },
        { "/unbind", SignInStandIn.Unbind },
        { "/pay/create_order", BillingStandIn.CreateOrder },
        { "/pay/verify", BillingStandIn.Verify },
        { "/pay/product_id", BillingStandIn.ProductId },
        { "/pay/product_list", BillingStandIn.ProductList },
    };

    static HttpListener s_listener;

    /// <summary>Listens on 127.0.0.1:port (6680 by default in GameData.cf); a second call while listening does nothing.</summary>
    public static void Start(int port)
    {
        if (s_listener != null)
            return;
        s_listener = new HttpListener();
        s_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        s_listener.Start();
        new Thread(Serve) { IsBackground = true, Name = "HttpStandIn" }.Start();
        Console.WriteLine("HttpStandIn: listening on 127.0.0.1:" + port);
    }

    static void Serve()
    {
        while (true)
        {
            HttpListenerContext ctx;
            try { ctx = s_listener.GetContext(); }
            catch (Exception) { return; }
            if (UpdateRoutes.Serve(ctx))
                continue;
            Func<NameValueCollection, string> handler;
            string body;
            lock (Routes)
            {
                if (Routes.TryGetValue(ctx.Request.Url.AbsolutePath, out handler))
                    body = handler(ctx.Request.QueryString);
                else
                {
                    ctx.Response.StatusCode = 404;
                    body = Json("result", "no such service");
                }
            }
            Console.WriteLine("HttpStandIn: " + ctx.Request.Url.AbsolutePath + " -> " + body);
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.ContentType = "application/json";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }

    /// <summary>A JSON object from name/value pairs.</summary>
    public static string Json(params string[] pairs)
    {
        var map = new Dictionary<string, string>();
        for (int i = 0; i + 1 < pairs.Length; i += 2)
            map[pairs[i]] = pairs[i + 1];
        return JsonSerializer.Serialize(map);
    }
}
