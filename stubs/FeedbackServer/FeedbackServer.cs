// Stand-in for the feedback server: a small HTTP listener on 127.0.0.1 that prints each form posted
// to it, one field a line, and answers 200. Usage: FeedbackServer <port>
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace FeedbackServer
{
    public static class FeedbackServer
    {
        public static void Main(string[] args)
        {
            string url = "http://127.0.0.1:" + (args.Length > 0 ? args[0] : "8765") + "/";
            Start(url, Console.Out);
            Console.WriteLine("Feedback server listening on " + url);
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(string url, TextWriter output)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            new Thread(() => Serve(listener, output)) { IsBackground = true }.Start();
            return listener;
        }

        private static void Serve(HttpListener listener, TextWriter output)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                lock (output)
                {
                    output.WriteLine("Feedback server: form received");
                    foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] kv = pair.Split('=', 2);
                        output.WriteLine("  " + WebUtility.UrlDecode(kv[0]) + ": " + WebUtility.UrlDecode(kv.Length > 1 ? kv[1] : "").Replace("\n", "\n    "));
                    }
                    output.Flush();
                }
                context.Response.StatusCode = 200;
                context.Response.Close();
            }
        }
    }
}
