// Stand-in for the site's API server, which is not here: answers GET /api/{section}/?PageSize=&PageIndex=
// from feed.json, that page's slice in the node the section has there (Articles, Posts, Videos), and 404
// for a section it does not have. It listens at the Url of the site list that CoreLib ships.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using CoreLib.Services;
using Newtonsoft.Json.Linq;

namespace SiteApi
{
    public static class Server
    {
        static HttpListener listener;

        public static void Main()
        {
            Start();
            Console.WriteLine("Site API stand-in listening on " + listener.Prefixes.First());
            Thread.Sleep(Timeout.Infinite);
        }

        public static void Start()
        {
            if (listener != null)
                return;
            var feed = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "feed.json")));
            listener = new HttpListener();
            listener.Prefixes.Add(new CydavikService().GetSite("talviren").Url + "/");
            listener.Start();
            new Thread(() => { while (true) Answer(listener.GetContext(), feed); }) { IsBackground = true }.Start();
        }

        static void Answer(HttpListenerContext context, JObject feed)
        {
            var path = context.Request.Url.AbsolutePath.Trim('/').Split('/');
            var node = path.Length == 2 && path[0] == "api" ? (feed[path[1]] as JObject)?.Properties().First() : null;
            if (node == null) {
                context.Response.StatusCode = 404;
            }
            else {
                int pageSize = int.Parse(context.Request.QueryString["PageSize"] ?? "15");
                int pageIndex = int.Parse(context.Request.QueryString["PageIndex"] ?? "1");
                var page = new JObject(new JProperty(node.Name, new JArray(node.Value.Skip((pageIndex - 1) * pageSize).Take(pageSize))));
                var body = Encoding.UTF8.GetBytes(page.ToString());
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
            }
            context.Response.Close();
        }
    }
}
