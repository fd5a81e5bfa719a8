/*
 * Replaces Zoho Creator's API (the authtoken API that 011 ZohoCreatorApi calls) for local runs: an
 * HTTP server on 127.0.0.1 that issues authentication tokens for one account, adds records to a
 * form for a valid token and lists an application's added records in its reports as XML. Records
 * are kept in memory. Start: ZohoCreator.exe PORT EMAIL PASSWORD
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace Torlafen.Stubs.ZohoCreator
{
    public sealed class ZohoCreatorService : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly HashSet<string> _tokens = new HashSet<string>();

        /// <summary>Serves on PORT (0: a free one) for the account EMAIL/PASSWORD.</summary>
        public ZohoCreatorService(int port, string email, string password)
        {
            Email = email;
            Password = password;
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }

            Port = port;
            _listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
            _listener.Start();
            Task.Run(Serve);
        }

        public int Port { get; }
        public string Root => $"http://127.0.0.1:{Port}";
        public string Email { get; }
        public string Password { get; }

        /// <summary>The added records: owner, application, form and the record's fields.</summary>
        public List<(string Owner, string App, string Form, NameValueCollection Fields)> Records { get; } =
            new List<(string, string, string, NameValueCollection)>();

        public static void Main(string[] args)
        {
            using (var service = new ZohoCreatorService(int.Parse(args[0]), args[1], args[2]))
            {
                Console.WriteLine($"Zoho Creator replacement on {service.Root} for {service.Email}; Ctrl+C stops it.");
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public void Dispose() => _listener.Close();

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                var raw = context.Request.RawUrl;
                var query = HttpUtility.ParseQueryString(raw.Contains("?") ? raw.Substring(raw.IndexOf('?') + 1) : "");
                var path = raw.Split('?')[0].Trim('/').Split('/');
                int status;
                string body;
                lock (Records) (status, body) = Answer(context.Request.HttpMethod, path, query);
                var bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private (int, string) Answer(string method, string[] path, NameValueCollection query)
        {
            var tokenValid = query["authtoken"] != null && _tokens.Contains(query["authtoken"]);

            // GET /apiauthtoken/nb/create?SCOPE=..&EMAIL_ID=..&PASSWORD=..
            if (method == "GET" && string.Join("/", path) == "apiauthtoken/nb/create")
            {
                if (!string.Equals(query["EMAIL_ID"], Email, StringComparison.OrdinalIgnoreCase) || query["PASSWORD"] != Password)
                {
                    return (200, "#\nCAUSE=INVALID_CREDENTIALS\nRESULT=FALSE\n");
                }

                var token = Guid.NewGuid().ToString("N");
                _tokens.Add(token);
                return (200, $"#\n#{DateTime.UtcNow:R}\nAUTHTOKEN={token}\nRESULT=TRUE\n");
            }

            // POST /api/<owner>/json/<app>/form/<form>/record/add?scope=creatorapi&authtoken=T&<fields>
            if (method == "POST" && path.Length == 8 && path[0] == "api" && path[2] == "json" && path[4] == "form" && path[6] == "record" && path[7] == "add")
            {
                // Any owner, application and form name is accepted, and the fields are stored as
                // sent, with no check against a defined form as the real service makes.
                var fields = new NameValueCollection();
                foreach (var key in query.AllKeys.Where(k => k != "scope" && k != "authtoken"))
                {
                    fields[key] = query[key];
                }

                if (tokenValid)
                {
                    Records.Add((path[1], path[3], path[5], fields));
                }

                var values = new JObject(fields.AllKeys.Select(k => new JProperty(k, fields[k])));
                var operation = new JObject(new JProperty("values", values), new JProperty("status", tokenValid ? "Success" : "Failure, Invalid authtoken"));
                var reply = new JObject(new JProperty("formname", new JArray(path[5], new JObject(new JProperty("operation", new JArray("add", operation))))));
                return (tokenValid ? 200 : 401, reply.ToString());
            }

            // GET /api/xml/<app>/view/<report>?scope=creatorapi&authtoken=T&zc_ownername=<owner>
            if (method == "GET" && path.Length == 5 && path[0] == "api" && path[1] == "xml" && path[3] == "view")
            {
                if (!tokenValid)
                {
                    return (401, "Invalid authtoken");
                }

                // The report name in path[4] is ignored. Every record added to the owner's
                // application is listed, whichever form it went to, whereas a report of the real
                // service shows only the records of its own form.
                var records = Records.Where(r => r.Owner == query["zc_ownername"] && r.App == path[2])
                                     .Select(r => new XElement("record", r.Fields.AllKeys.Select(k =>
                                         new XElement("field", new XAttribute("name", k), new XElement("value", r.Fields[k])))));
                return (200, new XElement("records", records).ToString());
            }

            return (404, "No such API call");
        }
    }
}
