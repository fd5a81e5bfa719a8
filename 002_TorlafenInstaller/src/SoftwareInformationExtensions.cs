/*
 * Decides which components a printer model needs installed: a component is needed only when it
 * applies to the model and nothing of it is installed yet.
 */
using System;
using Torlafen.Common;
using Torlafen.Installer.Manifest;

namespace Torlafen.Installer
{
    public static class SoftwareInformationExtensions {

        public static bool IsComponentRequired(this IInstallationInfo component, PrinterModel model) {
            // Firmware is never required here, DotNetInformation always applies, a driver applies
            // only to its own model, and any other IInstallationInfo type throws.
            var isRequired = component switch {
                SoftwareInformation s => SoftwareInformationExtensions.IsSoftwareRequired(s.Title, model),
                PrinterDriverInformation d   => d.Model == model,
                DotNetInformation _          => true,
                FirmwareInformation _        => false,
                _ => throw new InvalidOperationException()
            };

            return isRequired && component.GetInstalledVersion() == null;
        }

        public static bool IsSoftwareRequired(this SoftwareTitle title, PrinterModel model) {
            // Unlisted titles, such as Snap or PTCreate, are not required for any model.
            return title switch {
                SoftwareTitle.PrintHub       => IsPrintHubRequired(model),
                SoftwareTitle.Updater        => true,
                SoftwareTitle.PTLab          => true,
                SoftwareTitle.PTTemplate     => true,
                SoftwareTitle.ElveLixPrintHub => true,
                SoftwareTitle.ElveLixUpdater  => true,
                SoftwareTitle.SyranexPrintHub  => true,
                SoftwareTitle.SyranexUpdater   => true,
                SoftwareTitle.HTPrintManage  => true,
                SoftwareTitle.HTUpdater      => true,
                _ => false,
            };
        }
        /// <summary>
        /// False for Slide and for the three models whose enum values directly follow SlideR. For
        /// example, if SlideR were 10, values 11 to 13 are excluded, while SlideR itself still
        /// needs PrintHub.
        /// </summary>
        internal static bool IsPrintHubRequired(PrinterModel model) {
            return model
                switch {
                    PrinterModel.Slide or (> PrinterModel.SlideR and <= PrinterModel.SlideR + 3) => false,
                    _ => true,
                };
        }
    }
}
