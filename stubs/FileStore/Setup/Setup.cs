// Stand-in for the vendors' setup programs: the file store stand-in puts it as setup.exe into each software package
// that has a setup.ini. It records that it ran (a line in setup.log beside itself, with its arguments) and installs
// the program that setup.ini names (target = its path, version = its version) as an empty assembly carrying that
// version as file and product version, where the installer looks for it and reads its version.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;

namespace Torlafen.Stubs
{
    public static class Setup
    {
        public static int Main(string[] args)
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            var settings = File.ReadAllLines(Path.Combine(folder, "setup.ini")).Where(l => l.Contains("=") && !l.StartsWith(";"))
                .ToDictionary(l => l.Substring(0, l.IndexOf('=')).Trim(), l => l.Substring(l.IndexOf('=') + 1).Trim());
            var target = settings["target"];
            var version = settings["version"];
            File.AppendAllText(Path.Combine(folder, "setup.log"), $"{DateTime.Now:s} setup {string.Join(" ", args)}: {target} {version}{Environment.NewLine}");

            var name = Path.GetFileNameWithoutExtension(target);
            var program = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(name) { Version = new Version(version) }, AssemblyBuilderAccess.Save, folder);
            foreach (var attribute in new[] { typeof(AssemblyFileVersionAttribute), typeof(AssemblyInformationalVersionAttribute) })
            {
                program.SetCustomAttribute(new CustomAttributeBuilder(attribute.GetConstructor(new[] { typeof(string) }), new object[] { version }));
            }

            program.DefineVersionInfoResource();
            program.DefineDynamicModule(name, name + ".program");
            program.Save(name + ".program");
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(Path.Combine(folder, name + ".program"), target, true);

            // Off Windows a "C:\..." target is relative: under MONO_IOMAP the copy above lands below "C:/Program Files (x86)"
            // (where FileVersionInfo reads), while the installer's File.Exists looks below one folder named
            // "C:\Program Files (x86)" (its Path.Combine joins the rest with '/'); that name becomes a link to the folder.
            if (Path.DirectorySeparatorChar == '/' && target.StartsWith(@"C:\"))
            {
                var programFiles = string.Join(@"\", target.Split('\\').Take(2));
                symlink(programFiles.Replace('\\', '/'), programFiles);
            }

            return 0;
        }

        [DllImport("libc")]
        private static extern int symlink(string target, string name);
    }
}
