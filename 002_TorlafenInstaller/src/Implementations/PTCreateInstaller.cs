/*
 * Picks which installer executable to run for the chosen PT Create edition from a folder's files.
 * It does this by overriding the file lookup of its ExeInstaller base, which receives the title,
 * install info and arguments.
 */
using System.IO;
using System.Linq;
using Torlafen.Common.Logging;

namespace Torlafen.Installer.Implementations
{
    public sealed class PTCreateInstaller : ExeInstaller
    {
        public PTCreateInstaller(PTCreateVersion version, InstalledSoftwareInfo softwareInfo, string commandLineArguments, ITrace trace)
            : base(SoftwareTitle.PTCreate, softwareInfo, commandLineArguments, trace)
        {
            Version = version;
        }

        public PTCreateVersion Version { get; }

        protected override string GetExecutableFile(string exeLocation)
        {
            // Returns the first match in the order Directory.GetFiles lists the folder's top-level
            // files, or null when no file matches.
            return Directory.GetFiles(exeLocation).FirstOrDefault(file =>
            {
                bool isExecutable = Path.GetExtension(file).ToLower().Contains("exe");

                //The Pro installer contains Pro in its name while the 'standard' PT Create installer does not.
                bool isPro = Path.GetFileName(file).ToLower().Contains("pro");

                // For example, with setup.exe and setup_pro.exe, the Pro edition picks
                // setup_pro.exe and any other edition picks setup.exe.
                return Version == PTCreateVersion.Pro ? isExecutable && isPro : isExecutable && !isPro;
            });
        }
    }
}
