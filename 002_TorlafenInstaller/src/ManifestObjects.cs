/*
 * Wraps one manifest printer entry with its model and version priority, and provides PrinterModel
 * helpers that build a PrinterModelRecord and delegate to it. Driver install data is created up
 * front. Firmware data is built on each call, against a live printer.
 */
using System.Diagnostics;
using Torlafen.Common;
using Torlafen.Installer.Manifest;
using Torlafen.Print;

namespace Torlafen.Installer {
    [DebuggerDisplay("{Model}")]
    public class PrinterInformation {

        public PrinterInformation(PrinterModel model, VersionPriority priority, PrinterManifestEntry manifestEntry) {
            this.Model = model;
            this.Priority = priority;
            this.PrinterManifestEntry = manifestEntry;
            // Entries without a driver leave DriverInstallInformation null, so callers must check
            // it before use.
            if (manifestEntry.Driver != null) {
                DriverInstallInformation = new PrinterDriverInformation(manifestEntry?.HardwareID, model, manifestEntry.Driver, priority);
            }
        }

        public PrinterDriverInformation DriverInstallInformation {
            get;
        }

        public PrinterModel Model {
            get;
        }

        public PrinterManifestEntry PrinterManifestEntry {
            get;
        }

        public VersionPriority Priority {
            get;
        }

        /// <summary>
        /// Creates fresh firmware descriptions on each call, bound to the printer passed in.
        /// </summary>
        public PrinterFirmwareDisambiguation GetFirmwareInstallInformation(ITorlafenPrinter printer) {
            return PrinterFirmwareDisambiguation.PrinterDisambiguation(printer, this.Model, this.PrinterManifestEntry, this.Priority);
        }
    }

    #region Interfaces & Extensions

    public static class PrinterModelExtensions {

        /// <summary>
        /// A new record is built on every call; nothing is cached.
        /// </summary>
        public static Torlafen.Print.Modules.IDriverInfo GetDriverInfo(this PrinterModel model) {
            var record = new PrinterModelRecord(model);
            return record.GetDriverInfo();
        }

        public static Print.Registration.PredicatedObject.PredicateAttributedObject<Print.Registration.DeviceFactory.IDeviceFactory> GetRegistration(this PrinterModel model) {
            var record = new PrinterModelRecord(model);
            return record.GetRegistration();
        }

        /// <summary>
        /// Unlike the other helpers this is not an extension method; an unknown string throws
        /// ArgumentOutOfRangeException rather than yielding a default model.
        /// </summary>
        public static PrinterModel Parse(string modelString) {
            var result = PrinterModelRecord.TryParse(modelString);

            if (result == null) {
                throw new System.ArgumentOutOfRangeException($"Model not found: {modelString}");
            }

            return (PrinterModel)result;
        }

        public static string ToModelString(this PrinterModel model) {
            var record = new PrinterModelRecord(model);
            return record.ToCodenameString();
        }
    }

    #endregion
}
