// Stand-in for xsp4's front end: Debian's xsp4 4.2 refers to Mono.Security's old TLS types, which
// Mono 6.8 no longer ships, and stops at start. This serves a site as xsp4 would, with the runtime's
// own ASP.NET hosting (System.Web.Hosting) behind an HttpListener. The site's domain loads this
// assembly, so its folder goes in MONO_PATH:
//   MONO_PATH=<this folder> mono XspHost.exe --address 127.0.0.1 --port 18040 --root <site>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace XspHost
{
    public class Host : MarshalByRefObject
    {
        public static void Main(string[] args)
        {
            Dictionary<string, string> options = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                options[args[i]] = args[i + 1];
            }
            string root = Path.GetFullPath(options["--root"]);
            Host host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", root);
            string prefix = "http://" + options["--address"] + ":" + options["--port"] + "/";
            Console.WriteLine("Serving " + root + " at " + prefix);
            host.Listen(prefix);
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

        public override string GetHttpVerbName()
        {
            return context.Request.HttpMethod;
        }

        public override string GetKnownRequestHeader(int index)
        {
            return context.Request.Headers[GetKnownRequestHeaderName(index)];
        }

        public override string GetUnknownRequestHeader(string name)
        {
            return context.Request.Headers[name];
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

        // HttpListener sets the framing headers (Content-Length, Transfer-Encoding) itself.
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

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            context.Response.OutputStream.Write(File.ReadAllBytes(filename), (int)offset, (int)length);
        }

        public override void FlushResponse(bool finalFlush)
        {
        }

        public override void EndOfRequest()
        {
            context.Response.Close();
        }
    }
}
