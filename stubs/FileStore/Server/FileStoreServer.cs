// Stand-in for the installer's web file store (the vendor's download site that 007's WebObject reads): a plain static
// HTTP server on 127.0.0.1 serving a folder, by default the Store folder beside the program (stubs/FileStore/Store).
// GET only; 404 for anything missing. A request for X.zip, where the folder has no such file but a folder X, gets a zip
// of folder X; a package folder with a setup.ini also gets the setup stand-in (Setup.exe beside this program) as
// setup.exe. Start: FileStoreServer.exe [port (8077)] [folder]; tests create it in-process with port 0 (a free port).
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Torlafen.Stubs
{
    public sealed class FileStoreServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public FileStoreServer(int port = 0, string folder = null)
        {
            Folder = folder ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Store");
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }

            Root = $"http://127.0.0.1:{port}/";
            _listener.Prefixes.Add(Root);
            _listener.Start();
            Task.Run(Serve);
        }

        public string Folder { get; }
        public string Root { get; }

        public static void Main(string[] args)
        {
            using var server = new FileStoreServer(args.Length > 0 ? int.Parse(args[0]) : 8077, args.Length > 1 ? args[1] : null);
            Console.WriteLine($"Serving {server.Folder} at {server.Root} (stop with Ctrl+C)");
            Thread.Sleep(Timeout.Infinite);
        }

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                var body = context.Request.HttpMethod == "GET" ? Read(Uri.UnescapeDataString(context.Request.Url.AbsolutePath)) : null;
                context.Response.StatusCode = body == null ? 404 : 200;
                if (body != null)
                {
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }

                context.Response.Close();
            }
        }

        /// <summary>The file at the path, or the zip of the folder the path names without ".zip"; null when neither exists.</summary>
        private byte[] Read(string path)
        {
            var local = Path.Combine(Folder, path.TrimStart('/'));
            if (File.Exists(local)) return File.ReadAllBytes(local);
            var package = local.EndsWith(".zip") ? local.Substring(0, local.Length - 4) : null;
            if (!Directory.Exists(package)) return null;

            using var stream = new MemoryStream();
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create))
            {
                foreach (var file in Directory.GetFiles(package, "*", SearchOption.AllDirectories))
                {
                    zip.CreateEntryFromFile(file, file.Substring(package.Length + 1).Replace('\\', '/'));
                }

                if (File.Exists(Path.Combine(package, "setup.ini")))
                {
                    zip.CreateEntryFromFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Setup.exe"), "setup.exe");
                }
            }

            return stream.ToArray();
        }

        public void Dispose() => _listener.Close();
    }
}
