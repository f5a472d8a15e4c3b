// Stand-in for xsp4, whose Debian build stops at start under Mono 6.8 (it needs TLS types that
// Mono.Security dropped): the runtime's ASP.NET hosting behind an HttpListener. The site's domain
// loads this assembly, so its folder goes in MONO_PATH.
using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace XspHost
{
    public class Host : MarshalByRefObject
    {
        // XspHost.exe --address 127.0.0.1 --port 18040 --root <site>
        public static void Main(string[] args)
        {
            Host host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", System.IO.Path.GetFullPath(args[5]));
            host.Listen("http://" + args[1] + ":" + args[3] + "/");
        }

        public void Listen(string prefix)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(state => HttpRuntime.ProcessRequest(new Request(context)));
            }
        }
    }

    class Request : SimpleWorkerRequest
    {
        private readonly HttpListenerContext context;

        public Request(HttpListenerContext context)
            : base(context.Request.Url.AbsolutePath.Substring(1), context.Request.Url.Query.TrimStart('?'), null)
        {
            this.context = context;
        }

        // The file ends with the first segment holding a dot (Services/A.svc/Operation); the rest is path info.
        public override string GetFilePath()
        {
            string path = context.Request.Url.AbsolutePath;
            int end = path.IndexOf('.') < 0 ? -1 : path.IndexOf('/', path.IndexOf('.'));
            return end < 0 ? path : path.Substring(0, end);
        }

        public override string GetPathInfo()
        {
            return context.Request.Url.AbsolutePath.Substring(GetFilePath().Length);
        }

        public override string GetFilePathTranslated()
        {
            return System.IO.Path.Combine(GetAppPathTranslated(), GetFilePath().Substring(1));
        }

        public override string GetHttpVerbName()
        {
            return context.Request.HttpMethod;
        }

        public override string GetKnownRequestHeader(int index)
        {
            return context.Request.Headers[GetKnownRequestHeaderName(index)];
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            return context.Request.Headers.AllKeys.Where(name => GetKnownRequestHeaderIndex(name) < 0)
                .Select(name => new[] { name, context.Request.Headers[name] }).ToArray();
        }

        public override int ReadEntityBody(byte[] buffer, int size)
        {
            return context.Request.InputStream.Read(buffer, 0, size);
        }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            context.Response.StatusCode = statusCode;
            context.Response.StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        // HttpListener writes the framing headers (Content-Length, Transfer-Encoding) itself.
        public override void SendUnknownResponseHeader(string name, string value)
        {
            if (!WebHeaderCollection.IsRestricted(name, true))
            {
                context.Response.AppendHeader(name, value);
            }
        }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            context.Response.OutputStream.Write(data, 0, length);
        }

        public override void EndOfRequest()
        {
            context.Response.Close();
        }
    }
}
