using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using Ionic.Zip;
using Microsoft.Win32;
using Torlafen.Common.Logging;
using Torlafen.Installer;
using Torlafen.Installer.Implementations;
using Torlafen.WEB;
using Torlafen.WEB.Locations;
using Xunit;

namespace Torlafen.Tests.Installer
{
    /// <summary>Keeps every report, on the reporting thread.</summary>
    public sealed class Reports<T> : System.Collections.Generic.List<T>, IProgress<T>
    {
        public void Report(T value)
        {
            lock (this) Add(value);
        }
    }

    /// <summary>
    /// A local file store folder for the installer, and the machine paths the installer reads. Off Windows the
    /// hard-coded "C:\..." paths are relative folders in the working directory; files there are written both under
    /// the literal name (File.Exists, directory listing) and with '\' as '/' (what FileVersionInfo opens under
    /// MONO_IOMAP), by the shell since Mono's IOMAP remaps some writes. The registry is Mono's file registry, moved
    /// to a temp folder holding the USB key. The driver store under its literal name links to the one with '/'.
    /// </summary>
    public sealed class InstallerStore : IDisposable
    {
        public const string DriverStore = @"C:\Windows\System32\DriverStore\FileRepository";
        private static int _scripts;

        static InstallerStore()
        {
            var registry = Path.Combine(Path.GetTempPath(), "torlafen-tests", "registry");
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
            Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Enum\USB")?.Close();
        }

        public InstallerStore()
        {
            Sh(RemoveMachineFolders + $"mkdir -p '{DriverStore.Replace('\\', '/')}'\nln -s '{DriverStore.Replace('\\', '/')}' '{DriverStore}'\n");
        }

        public TempFolder Store { get; } = new TempFolder();
        public TempFolder Destination { get; } = new TempFolder();

        /// <summary>A PE file with a version resource, standing in for installed programs and driver DLLs.</summary>
        public static string VersionedFile => typeof(Newtonsoft.Json.JsonConvert).Assembly.Location;
        public static FileVersionInfo VersionedFileInfo => FileVersionInfo.GetVersionInfo(VersionedFile);
        public static Version ProductVersion => new Version(VersionedFileInfo.ProductMajorPart, VersionedFileInfo.ProductMinorPart, VersionedFileInfo.ProductBuildPart, VersionedFileInfo.ProductPrivatePart);
        public static Version FileVersion => new Version(VersionedFileInfo.FileVersion);

        /// <summary>The installed PrintHub as the installer looks for it.</summary>
        public static InstalledSoftwareInfo PrintHubInstallation() =>
            new InstalledSoftwareInfo(true, "Torlafen Technology", "Torlafen PrintHub", "TorlafenPrintHub.exe", FileVersionParsingMethod.ProductVersion, new NullTracer());

        public FileStore NewFileStore() =>
            new FileStore(new TorlafenFileStoreLocations { NetworkLocation = Store.Path }, new NullTracer(), FileStoreTransferMode.LocalNetwork)
            {
                CustomDestination = Destination.Path
            };

        /// <summary>A manifest with LX500 (driver at driverVersion) and PrintHub (at softwareVersion), plus names the installer does not know.</summary>
        public static string Manifest(Version driverVersion, Version softwareVersion) =>
            "{\"Printers\":{\"PrinterEntries\":[" +
            "{\"CodeName\":\"LX500\",\"HardwareID\":\"USB\\\\VID_0F25&PID_0021\",\"Driver\":{\"ReleaseVersion\":\"" + driverVersion + "\"," +
            "\"VersionInfoCollection\":[{\"Version\":\"" + driverVersion + "\",\"Notes\":\"driver\"}]},\"HC11\":{\"ReleaseVersion\":\"2.10.0.0\"}}," +
            "{\"CodeName\":\"NoSuchPrinter\",\"Driver\":{\"ReleaseVersion\":\"1.0\"}}]}," +
            "\"Software\":{\"Entries\":[" +
            "{\"Name\":\"PrintHub\",\"ReleaseVersion\":\"" + softwareVersion + "\",\"DotNetVersion\":[\"4.8\"]}," +
            "{\"Name\":\"SomethingUnknown\",\"ReleaseVersion\":\"1.0\",\"DotNetVersion\":[\"4.0\"]}]}}";

        public void WriteManifest(Version driverVersion, Version softwareVersion) =>
            Store.File("InstallerManifest.json", Manifest(driverVersion, softwareVersion));

        /// <summary>Writes a zip package into the store.</summary>
        public void Package(string relative, params (string name, byte[] content)[] entries)
        {
            var full = Path.Combine(Store.Path, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            using var zip = new ZipFile();
            foreach (var (name, content) in entries)
            {
                zip.AddEntry(name, content);
            }

            zip.Save(full);
        }

        /// <summary>Shell lines that put a copy of VersionedFile at a "C:\..." path relative to the working directory.</summary>
        public static string Place(string windowsPath)
        {
            var literal = Path.Combine(Directory.GetCurrentDirectory(), windowsPath);
            var mapped = literal.Replace('\\', '/');
            string Folder(string path) => path.Substring(0, path.LastIndexOf('/'));
            return $"mkdir -p '{Folder(literal)}' '{Folder(mapped)}'\n" +
                   $"cp '{VersionedFile}' '{literal}'\ncp '{VersionedFile}' '{mapped}'\n";
        }

        /// <summary>
        /// A managed setup program (Mono runs it from a zip-extracted folder, where a script would lose its execute
        /// bit). It runs a script kept in the store that places the installed program at target unless target is
        /// null, and exits with exitCode.
        /// </summary>
        public byte[] SetupProgram(string target, int exitCode)
        {
            var script = Store.File($"setup-{System.Threading.Interlocked.Increment(ref _scripts)}.sh", (target == null ? "" : Place(target)) + $"exit {exitCode}\n");
            using var folder = new TempFolder();
            var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("setup"), AssemblyBuilderAccess.Save, folder.Path);
            var module = assembly.DefineDynamicModule("setup", "setup.exe");
            var type = module.DefineType("Setup", TypeAttributes.Public | TypeAttributes.Class);
            var main = type.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(int), new[] { typeof(string[]) });
            var il = main.GetILGenerator();
            il.Emit(OpCodes.Ldstr, "/bin/sh");
            il.Emit(OpCodes.Ldstr, $"\"{script}\"");
            il.Emit(OpCodes.Call, typeof(Process).GetMethod(nameof(Process.Start), new[] { typeof(string), typeof(string) }));
            il.Emit(OpCodes.Dup);
            il.Emit(OpCodes.Callvirt, typeof(Process).GetMethod(nameof(Process.WaitForExit), Type.EmptyTypes));
            il.Emit(OpCodes.Callvirt, typeof(Process).GetProperty(nameof(Process.ExitCode)).GetGetMethod());
            il.Emit(OpCodes.Ret);
            type.CreateType();
            assembly.SetEntryPoint(main, PEFileKinds.ConsoleApplication);
            assembly.Save("setup.exe");
            return File.ReadAllBytes(Path.Combine(folder.Path, "setup.exe"));
        }

        /// <summary>A driver package's .inf with its version and the LX500 driver DLL.</summary>
        public static byte[] Inf(Version version) => System.Text.Encoding.ASCII.GetBytes($"[Version]\nDriverVer=01/01/2024,{version}\nPT_500_d.dll\n");

        /// <summary>Puts a driver DLL copy of the given name into a driver store folder for the inf.</summary>
        public static void AddToDriverStore(string infName, string dllName) =>
            Sh(Place(Path.Combine(DriverStore, infName.ToLower() + "_amd64_0001", Environment.Is64BitOperatingSystem ? "amd64" : "i386", dllName)));

        /// <summary>Runs a shell script in the working directory.</summary>
        public static void Sh(string script)
        {
            using var folder = new TempFolder();
            var file = folder.File("script.sh", "set -e\n" + script);
            using var process = Process.Start(new ProcessStartInfo("/bin/sh", $"\"{file}\"") { UseShellExecute = false, RedirectStandardError = true });
            var error = process.StandardError.ReadToEnd();
            process.WaitForExit();
            Assert.True(process.ExitCode == 0, error);
        }

        /// <summary>Removes the relative stand-ins in the working directory (the shell runs off Windows only).</summary>
        private static string RemoveMachineFolders => $"rm -rf 'C:' '{DriverStore}' 'C:\\Program Files' 'C:\\Program Files (x86)'\n";

        public void Dispose()
        {
            Sh(RemoveMachineFolders);
            Store.Dispose();
            Destination.Dispose();
        }
    }
}
