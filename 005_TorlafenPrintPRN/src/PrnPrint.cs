/*
 * Base class for the print types: each subclass names the embedded file for its printer through
 * GetPrnInfo, and this class sizes, checks and streams that file. GetPrnInfo is called afresh on
 * every public call, so results follow the printer's current cartridge.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

namespace Torlafen.Print.PRN
{
    public abstract class PrnPrint
    {
        protected abstract PrnInfo GetPrnInfo();

        protected PrnPrint(ITorlafenPrinter printer)
        {
            Printer = printer;
        }

        public PrintSize GetPrintSize()
        {
            var info = GetPrnInfo()?.Size;
            // With no file, this returns a size whose width and height are zero-valued default
            // lengths.
            return info ?? new PrintSize(default, default);
        }

        protected ITorlafenPrinter Printer { get; }

        public bool CanSend()
        {
            return GetPrnInfo() != null;
        }

        public async Task<bool> SendPrnFileAsync(bool skipStatusCheck)
        {
            var info = GetPrnInfo();
            // Requires a file to be available, which CanSend reports.
            var path = info.RelativePath;

            var resourcePath = GetResourceString(path);
            using var fs = GetResourceStream(resourcePath);
            return await Printer.FileSender.SendStreamAsync(fs, skipStatusCheck).ConfigureAwait(false);
        }

        private Stream GetResourceStream(string resourcePath)
        {
            return Assembly.GetExecutingAssembly().GetManifestResourceStream(resourcePath) ??
                   throw new ArgumentException("resourcePath was invalid.");
        }

        private string GetResourceString(string fileName)
        {
            // For example, Juno_Align.prn becomes Torlafen.Print.PRN.Files.Juno_Align.prn.
            // Manifest lookup is case-sensitive, so this must match the embedded resource name
            // exactly.
            return $"{nameof(Torlafen)}.{nameof(Print)}.{nameof(PRN)}.Files.{fileName}";
        }
    }
}
