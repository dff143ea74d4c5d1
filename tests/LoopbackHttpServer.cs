using System;
using System.Net;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// A small HTTP server on this machine for the tests, each request answered by the handler
    /// </summary>
    internal sealed class LoopbackHttpServer : IDisposable
    {
        private readonly HttpListener gListener = new HttpListener();
        private readonly Action<HttpListenerContext> gHandler;

        public LoopbackHttpServer(Action<HttpListenerContext> Handler)
        {
            gHandler = Handler;
            Port = DataTransferTests.FreePort();
            // HttpListener prefixes must end with a slash, so the Path given to Url should start
            // with one.
            gListener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            gListener.Start();
            // This is a background thread, so a thread left blocked in GetContext does not keep
            // the test process alive.
            Thread lThread = new Thread(Serve) { IsBackground = true };
            lThread.Start();
        }

        public int Port { get; private set; }

        public string Url(string Path)
        {
            return "http://127.0.0.1:" + Port + Path;
        }

        public static void Answer(HttpListenerContext Context, string Text)
        {
            byte[] lBytes = System.Text.Encoding.UTF8.GetBytes(Text);
            Context.Response.OutputStream.Write(lBytes, 0, lBytes.Length);
            // Closing the response ends the request, so the client sees the end of the body.
            Context.Response.Close();
        }

        private void Serve()
        {
            while (gListener.IsListening)
            {
                HttpListenerContext lContext;
                try
                {
                    lContext = gListener.GetContext();
                }
                catch (Exception)
                {
                    // GetContext throws once Dispose has closed the listener, and returning here
                    // is what ends the thread.
                    return;
                }
                // Each request runs on its own pool thread, so a handler that streams for seconds
                // does not hold up the next request. Handler exceptions are caught because an
                // unhandled one on a pool thread ends the process.
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    try { gHandler(lContext); }
                    catch (Exception) { }
                });
            }
        }

        public void Dispose()
        {
            gListener.Close();
        }
    }
}
