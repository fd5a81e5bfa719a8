// Stand-in for the installer's web file store (the vendor's download site that 007's WebObject reads): a plain static
// HTTP server on 127.0.0.1 serving a folder, by default the Store folder beside the program (stubs/FileStore/Store).
// GET only; 404 for anything missing. At its start it makes the packages: each folder without subfolders is zipped
// into <folder>.zip beside it, and a package with a setup.ini also gets the setup stand-in (Setup.exe beside this
// program) as setup.exe. Start: FileStoreServer.exe [port (8077)] [folder]; tests create it in-process with port 0.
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

            MakePackages();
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

        private byte[] Read(string path)
        {
            var local = Path.Combine(Folder, path.TrimStart('/'));
            return File.Exists(local) ? File.ReadAllBytes(local) : null;
        }

        /// <summary>Zips each package folder (a folder without subfolders) into the zip file the manifest's paths name.</summary>
        private void MakePackages()
        {
            foreach (var package in Directory.GetDirectories(Folder, "*", SearchOption.AllDirectories))
            {
                if (Directory.GetDirectories(package).Length > 0) continue;
                File.Delete(package + ".zip");
                using var zip = ZipFile.Open(package + ".zip", ZipArchiveMode.Create);
                foreach (var file in Directory.GetFiles(package, "*", SearchOption.AllDirectories))
                {
                    zip.CreateEntryFromFile(file, file.Substring(package.Length + 1).Replace('\\', '/'));
                }

                if (File.Exists(Path.Combine(package, "setup.ini")))
                {
                    zip.CreateEntryFromFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Setup.exe"), "setup.exe");
                }
            }
        }

        public void Dispose() => _listener.Close();
    }
}
