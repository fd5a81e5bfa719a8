// Stand-in for the vendor's native driver-install plug-in, which this repo does not have.
// It does the plug-in's work as Windows would: the .inf's package is staged into the driver store
// (DriverStore\FileRepository\<inf name>_<architecture>_<version>, the folder DriverInfo reads), and each DLL the
// .inf names is put into its architecture subfolder as an empty assembly carrying the .inf's DriverVer version as its
// file version. A folder without an .inf, or an .inf without a DriverVer, is refused.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading.Tasks;
using Torlafen.Common.Ini;
using Torlafen.Common.Logging;

namespace Torlafen.Installer.Extensions
{
    public static class TorlafenPlugin
    {
        private const string DriverStorePath = @"C:\Windows\System32\DriverStore\FileRepository";

        /// <summary>
        /// Pre-installs the driver package of the given .inf file.
        /// </summary>
        public static Task<bool> InstallPrinter(string infFilePath, ITrace trace)
        {
            trace.Info($"TorlafenPlugin stand-in: InstallPrinter. [Inf: {infFilePath}]");
            return Task.FromResult(Stage(infFilePath));
        }

        /// <summary>
        /// Updates the driver of the devices with the given hardware id from the given .inf file.
        /// </summary>
        public static Task<UpdateDriverResults> UpdateDriver(string hardwareId, string infFilePath, ITrace trace)
        {
            trace.Info($"TorlafenPlugin stand-in: UpdateDriver. [HardwareID: {hardwareId}] [Inf: {infFilePath}]");
            return Task.FromResult(Stage(infFilePath) ? UpdateDriverResults.Success : 0);
        }

        private static bool Stage(string infFilePath)
        {
            var lines = infFilePath == null ? new string[0] : File.ReadAllLines(infFilePath).Select(l => l.Trim()).ToArray();
            var version = infFilePath == null ? null : new IniFile(infFilePath).IniReadValue("Version", "DriverVer").Split(',').ElementAtOrDefault(1)?.Trim();
            if (version == null)
            {
                return false;
            }

            var architecture = Environment.Is64BitOperatingSystem ? "amd64" : "i386";
            var folder = Path.Combine(DriverStorePath, $"{Path.GetFileName(infFilePath).ToLower()}_{architecture}_{version}");
            Directory.CreateDirectory(Path.Combine(folder, architecture));
            foreach (var file in Directory.GetFiles(Path.GetDirectoryName(infFilePath)))
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)), true);
            }

            foreach (var dll in lines.Where(l => l.EndsWith(".dll", StringComparison.OrdinalIgnoreCase)))
            {
                var name = Path.GetFileNameWithoutExtension(dll);
                var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(name) { Version = new Version(version) }, AssemblyBuilderAccess.Save, Path.Combine(folder, architecture));
                assembly.SetCustomAttribute(new CustomAttributeBuilder(typeof(AssemblyFileVersionAttribute).GetConstructor(new[] { typeof(string) }), new object[] { version }));
                assembly.DefineVersionInfoResource();
                assembly.DefineDynamicModule(name, dll);
                assembly.Save(dll);
            }

            return true;
        }
    }
}
