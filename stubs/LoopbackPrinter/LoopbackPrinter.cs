// Stand-in for a network printer of the SDK, on 127.0.0.1: HTTP pages on port 80 (/info, /status,
// /Flash{n:X}) and raw commands on port 9100, as the model it is started as. The status frame is
// built in the layout of that model's status struct and keeps the pages a flash store sends.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Torlafen.Print;
using Torlafen.Print.OEM;
using Torlafen.Print.OEM.DrariLio;
using Torlafen.Print.OEM.ElveLix;
using Torlafen.Print.OEM.Sakura;
using Torlafen.Print.OEM.Syranex;
using Torlafen.Print.OEM.Welvilin;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Registration.DeviceFactory;
using Torlafen.Print.StatusParsing;
using Torlafen.Print.Utilities;

namespace Torlafen.Stubs
{
    public sealed class LoopbackPrinter
    {
        private readonly TcpListener _http = new TcpListener(IPAddress.Loopback, 80);
        private readonly TcpListener _raw = new TcpListener(IPAddress.Loopback, 9100);
        private readonly Dictionary<byte, byte[]> _pages = new Dictionary<byte, byte[]>();
        private readonly object _contract;
        private readonly byte[] _image;
        private readonly bool _legacy;

        /// <param name="model">A model name of one of the OEM sets (LX500, SignatureSlideEVO, J2000...).</param>
        /// <param name="infoPage">The flash page that holds serial, network and description (4 on the Cassette and Slide models, EVO or not).</param>
        public LoopbackPrinter(string model, byte infoPage = 2)
        {
            Model = model;
            InfoPage = infoPage;
            var id = Find<TorlafenDevices>(model) ?? Find<SakuraDevices>(model) ?? Find<SyranexDevices>(model)
                ?? Find<DrariLioDevices>(model) ?? Find<ElveLixDevices>(model) ?? Find<WelvilinDevices>(model)
                ?? throw new ArgumentException($"No model {model} is registered.");
            Usb = RegisteredSwitches.Instance.PlugAndPlayIds.GetModelValue(id) ?? throw new ArgumentException($"{model} has no VID/PID.");

            object factory = RegisteredSwitches.Instance.Factories.GetModelValue(id);
            if (factory is SubTypedDeviceFactory<LX500Printer> subTyped) factory = subTyped.BaseFactory;
            var type = factory?.GetType();
            if (type == null || !type.IsGenericType || type.GetGenericTypeDefinition() != typeof(StructStatusPrinterFactory<,,,>))
                throw new ArgumentException($"{model} does not read a status struct.");
            var parser = type.GetProperty("PacketParser").GetValue(factory);
            _legacy = parser is LegacyStatusPacket.Parser;
            if (parser != null && !_legacy) throw new ArgumentException($"{model} reads status frames this stand-in does not make.");

            StatusType = type.GetGenericArguments()[1];
            _contract = Activator.CreateInstance(type.GetGenericArguments()[3]);
            _image = new byte[Marshal.SizeOf(StatusType)];
            // An idle printer with firmware, each in the field the model's contract reads it from.
            SetRead("SystemState", "I");
            SetRead("Hc11VersionNumberAndDate", "1.00 01/15/2024");
            SetRead("Hc11Checksum", "1A2B");

            var page = new byte[256];
            Encoding.ASCII.GetBytes("LOOPBACK01").CopyTo(page, 0);
            page[10] = 2; // the page's address mode: 2 = DHCP, 1 = static, 0 = disabled
            new byte[] { 127, 0, 0, 1 }.CopyTo(page, 11);
            Encoding.ASCII.GetBytes($"{model} on loopback").CopyTo(page, 55);
            _pages[infoPage] = page;
        }

        public string Model { get; }
        public byte InfoPage { get; }
        public UsbDeviceIdentifier Usb { get; }
        public Type StatusType { get; }

        /// <summary>Each connection's bytes on port 9100, with the time they arrived.</summary>
        public List<(DateTime Time, byte[] Bytes)> Commands { get; } = new List<(DateTime, byte[])>();

        /// <summary>The path of each page asked for on port 80.</summary>
        public List<string> Requests { get; } = new List<string>();

        public string Description => Text(Page(InfoPage), 55, 64);

        public byte[] Page(byte number)
        {
            lock (_pages) return _pages.TryGetValue(number, out var page) ? (byte[])page.Clone() : new byte[256];
        }

        /// <summary>Sets a status field by name: a number (in the byte order its struct declares with [Endian]) or, for char fields, text.</summary>
        public LoopbackPrinter Set(string field, string value)
        {
            var info = StatusType.GetField(field) ?? throw new ArgumentException($"{StatusType.Name} has no field {field}.");
            var size = FieldSize(info);
            byte[] bytes;
            if (info.FieldType == typeof(char) || info.FieldType == typeof(char[]))
                bytes = Encoding.ASCII.GetBytes(value);
            else
            {
                var number = value.StartsWith("0x") ? Convert.ToUInt64(value.Substring(2), 16) : ulong.Parse(value);
                // An array in the order typed; a number little-endian as the struct lies in memory, then turned as the parser turns it.
                var image = new byte[_image.Length];
                Enumerable.Range(0, size).Select(i => (byte)(number >> (8 * (info.FieldType.IsArray ? size - 1 - i : i)))).ToArray().CopyTo(image, Offset(info));
                StatusType.GetCustomAttribute<EndianAttribute>()?.RespectEndianness(StatusType, image);
                bytes = image.Skip(Offset(info)).Take(size).ToArray();
            }
            lock (_image) Array.Copy(bytes, 0, _image, Offset(info), Math.Min(bytes.Length, size));
            return this;
        }

        /// <summary>The status as the device sends it: 01 N ... CHK 04, or 1B 04 S ... for the legacy frame.</summary>
        public byte[] StatusFrame()
        {
            // The image changes only through Set, so the status does not follow commands or time
            // passing as a working printer's status would.
            lock (_image) return Frame((byte[])_image.Clone(), _legacy);
        }

        /// <summary>Frames a status image in place, over its first bytes (and, for the standard frame, its last two).</summary>
        public static byte[] Frame(byte[] frame, bool legacy)
        {
            if (legacy)
            {
                frame[0] = 0x1B;
                frame[1] = 0x04;
                frame[2] = (byte)(frame.Length - 3);
                return frame;
            }
            frame[0] = 0x01;
            frame[1] = (byte)(frame.Length - 2);
            frame[frame.Length - 2] = ByteSequence.SimpleAdditionChecksum(frame, 1, frame.Length - 3);
            frame[frame.Length - 1] = 0x04;
            return frame;
        }

        public void Start()
        {
            _http.Start();
            _raw.Start();
            Task.Run(() => Accept(_http, Answer));
            Task.Run(() => Accept(_raw, Receive));
        }

        public void Stop()
        {
            _http.Stop();
            _raw.Stop();
        }

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("Usage: LoopbackPrinter <model> [info-page=<n>] [<status field>=<value> ...]");
                return 2;
            }
            var options = args.Skip(1).Select(a => a.Split(new[] { '=' }, 2)).ToList();
            var infoPage = options.Where(o => o[0] == "info-page").Select(o => byte.Parse(o[1])).DefaultIfEmpty((byte)2).First();
            var printer = new LoopbackPrinter(args[0], infoPage);
            foreach (var option in options.Where(o => o[0] != "info-page")) printer.Set(option[0], option[1]);
            printer.Start();
            Console.WriteLine($"{printer.Model} ({printer.Usb.Vid.StringValue}:{printer.Usb.Pid.StringValue}, {printer.StatusType.Name}) on 127.0.0.1 ports 80 and 9100.");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        private static IDeviceId Find<TEnum>(string name) where TEnum : struct, Enum =>
            Enum.GetNames(typeof(TEnum)).Contains(name) ? ((TEnum)Enum.Parse(typeof(TEnum), name)).WrapId() : null;

        private static string Text(byte[] bytes, int offset, int length) =>
            Encoding.ASCII.GetString(bytes, offset, length).Split('\0')[0];

        private int Offset(FieldInfo field) => (int)Marshal.OffsetOf(StatusType, field.Name);

        private int FieldSize(FieldInfo field) =>
            StatusType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Select(Offset).Where(o => o > Offset(field)).DefaultIfEmpty(_image.Length).Min() - Offset(field);

        /// <summary>Writes the value into the field that the contract's reader of that name gives back.</summary>
        private void SetRead(string reader, string value)
        {
            var read = _contract.GetType().GetMethod(reader, new[] { StatusType });
            if (read == null) return;
            var bytes = Encoding.ASCII.GetBytes(value);
            string Read(byte[] image)
            {
                var handle = GCHandle.Alloc(image, GCHandleType.Pinned);
                try
                {
                    var result = read.Invoke(_contract, new[] { Marshal.PtrToStructure(handle.AddrOfPinnedObject(), StatusType) });
                    return result is char[] chars ? new string(chars) : Convert.ToString(result);
                }
                catch (TargetInvocationException) { return null; }
                finally { handle.Free(); }
            }
            var empty = Read(new byte[_image.Length]);
            var field = StatusType.GetFields().FirstOrDefault(f =>
            {
                var probe = new byte[_image.Length];
                if (FieldSize(f) < bytes.Length) return false;
                bytes.CopyTo(probe, Offset(f));
                return Read(probe) != empty;
            });
            if (field != null) bytes.CopyTo(_image, Offset(field));
        }

        private static async Task Accept(TcpListener listener, Func<NetworkStream, Task> serve)
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(async () =>
                {
                    using (client)
                    using (var stream = client.GetStream())
                    {
                        try { await serve(stream); }
                        catch (Exception e) { Console.WriteLine($"Connection dropped: {e.Message}"); }
                    }
                });
            }
        }

        private async Task Answer(NetworkStream stream)
        {
            var request = "";
            var buffer = new byte[1024];
            int read;
            while (!request.Contains("\r\n\r\n") && (read = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                request += Encoding.ASCII.GetString(buffer, 0, read);
            var path = request.Split(' ').ElementAtOrDefault(1) ?? "";
            Console.WriteLine($"{DateTime.Now:HH:mm:ss.fff} GET {path}");
            lock (Requests) Requests.Add(path);

            var info = Page(InfoPage);
            string body = null;
            if (path == "/info")
                body = $"Description: {Description}<br>Hostname: {Model}-{Text(info, 0, 10)}<br>MAC: ac:8b:9c:00:00:01<br>" +
                       $"VID: 0x{Usb.Vid.StringValue} / 0x{Usb.Pid.StringValue}<br>Serial Num: {Text(info, 0, 10)}<br>" +
                       (info[10] == 1
                           ? $"Static IP: {new IPAddress(info.Skip(11).Take(4).ToArray())}<br>Subnet Mask: {new IPAddress(info.Skip(15).Take(4).ToArray())}<br>Gateway IP: {new IPAddress(info.Skip(19).Take(4).ToArray())}<br>"
                           : "Static IP: <br>Dynamic IP: 127.0.0.1<br>");
            else if (path == "/status")
                body = $"<RawStatus>{BitConverter.ToString(StatusFrame()).Replace('-', ' ')}</RawStatus>";
            else if (path.StartsWith("/Flash") && byte.TryParse(path.Substring(6), System.Globalization.NumberStyles.HexNumber, null, out var number))
                // 270 bytes as a flash read answers them, the page at offset 12, after 9 characters the host skips.
                body = $"<FlashData>Page {number:X2}: {BitConverter.ToString(new byte[12].Concat(Page(number)).Concat(new byte[2]).ToArray()).Replace("-", "")}</FlashData>";

            var html = body == null ? "" : $"<html><body>{body}</body></html>";
            var reply = Encoding.ASCII.GetBytes((body == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") +
                $"\r\nContent-Type: text/html\r\nContent-Length: {html.Length}\r\nConnection: close\r\n\r\n{html}");
            await stream.WriteAsync(reply, 0, reply.Length);
        }

        private async Task Receive(NetworkStream stream)
        {
            var received = new List<byte>();
            var buffer = new byte[4096];
            int read;
            // Bytes are acted on only after the sender closes its side, and nothing is ever
            // written back on this port, whereas a printer's raw port works on the stream as it
            // arrives.
            while ((read = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                received.AddRange(buffer.Take(read));
            // Only the flash store below changes any state. Other commands, print jobs included,
            // are kept in Commands but print nothing and leave the status frame as it was.
            var bytes = received.ToArray();
            var time = DateTime.Now;
            lock (Commands) Commands.Add((time, bytes));
            Console.WriteLine($"{time:HH:mm:ss.fff} 9100: {BitConverter.ToString(bytes.Take(16).ToArray())}{(bytes.Length > 16 ? $"... ({bytes.Length} bytes)" : "")}");

            // Flash store: 1B 04 11 PG 00 00 00 CHK, then 01, 01 05 43 PG <256 bytes> CHK, 04.
            if (bytes.Length >= 13 + 256 && bytes[0] == 0x1B && bytes[2] == 0x11 && bytes[8] == 0x01 && bytes[11] == 0x43)
                lock (_pages) _pages[bytes[3]] = bytes.Skip(13).Take(256).ToArray();
        }
    }
}
