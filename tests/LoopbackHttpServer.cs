using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Torlafen.Tests
{
    /// <summary>An HTTP server on 127.0.0.1 that answers each request through a handler.</summary>
    public sealed class LoopbackHttpServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Func<HttpListenerRequest, (int status, byte[] body)> _handler;

        public LoopbackHttpServer(Func<HttpListenerRequest, (int status, byte[] body)> handler)
        {
            _handler = handler;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
            _listener.Start();
            Task.Run(Serve);
        }

        public int Port { get; }
        public string Root => $"http://127.0.0.1:{Port}/";
        public List<string> Requests { get; } = new List<string>();

        public static (int, byte[]) Text(string text) => (200, Encoding.UTF8.GetBytes(text));

        /// <summary>An HttpClient that sends every request to this server, keeping path and query.</summary>
        public HttpClient NewClient() => new HttpClient(new ToLoopback(Port));

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                lock (Requests) Requests.Add(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery);
                var (status, body) = _handler(context.Request);
                context.Response.StatusCode = status;
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public void Dispose() => _listener.Close();

        private sealed class ToLoopback : DelegatingHandler
        {
            private readonly int _port;
            public ToLoopback(int port) : base(new HttpClientHandler()) => _port = port;

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken token)
            {
                request.RequestUri = new UriBuilder(request.RequestUri) { Scheme = "http", Host = "127.0.0.1", Port = _port }.Uri;
                return base.SendAsync(request, token);
            }
        }
    }
}
