/*
 * Works out, for one printer model, which driver and software titles the installer offers, and
 * builds a printer collection for finding that model among connected devices. The constructor
 * looks up the driver in the printer catalog and builds the collection from the driver's
 * registration. It then fills the software list in a fixed order: medical models get SAIL and its
 * registration service, others their vendor's print hub, then every model gets its vendor's
 * updater and any model-specific titles. The list is fixed after construction; callers toggle
 * ShouldInstall on its items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print;
using Torlafen.Print.Registration.DeviceFactory;
using Torlafen.Print.Registration.PredicatedObject;

namespace Torlafen.Installer.Application.ViewModel
{
    public class PrinterInstallationInfo : IPrinterInstallationInfo
    {
        public PrinterInstallationInfo(PrinterModel model, SoftwareCatalog softwareCatalog, PrinterCatalog printer, ITrace trace)
        {
            Model = model;
            SoftwareCatalog = softwareCatalog;
            PrinterCatalog = printer;
            SoftwareList = new();
            Trace = trace;
           
            DriverComponent = PrinterCatalog.FromModel(Model).DriverInstallInformation;
            Registration = DriverComponent.Model.GetRegistration();
            // Network discovery is enabled, so refreshing the collection also searches for
            // printers on the network.
            Printers = PrinterCollection.Builder.FromRegistrations(DriverComponent.Model.GetRegistration())
                .EnableNetworkPrinters()
                .WithTracing(Trace.TraceSource)
                .Build();

            HasBartender = GetHasBartender();
            HasEthernet = GetHasEthernet();

            // The order of the calls below is the order of SoftwareComponents, which decides what
            // OptionalSoftware returns.
            if (IsMedicalPrinter())
            {
                TryAddTitle(SoftwareTitle.SAIL);
                TryAddTitle(SoftwareTitle.SAILRegService);
            }
            else
            {
                IncludeVendorPrintHub();
            }
           
            IncludeUpdater();
            IncludeSnap();
            IncludePTCreate();
            IncludeSCP();

            // The four SC models listed here take the SAIL titles instead of a vendor print hub.
            bool IsMedicalPrinter()
            {
                switch (Model)
                {
                    case PrinterModel.SC4Plus:
                    case PrinterModel.SC5Color:
                    case PrinterModel.SC5Mono:
                    case PrinterModel.SC7Color:
                        return true;

                    default:
                        return false;
                }
            }

            bool GetHasBartender()
            {
                switch (Model)
                {
                    case PrinterModel.BBP11:
                    case PrinterModel.BBP35:
                    case PrinterModel.BBP15:
                    case PrinterModel.BBP17:
                    case PrinterModel.BBP25:
                    case PrinterModel.BBP31:
                    case PrinterModel.BBP33:
                        return true;

                    default:
                        return false;
                }
            }

            bool GetHasEthernet()
            {
                switch (Model)
                {
                    case PrinterModel.BBP11:
                    case PrinterModel.SC5Mono:
                    case PrinterModel.SC7Color:
                    case PrinterModel.BBP35:
                    case PrinterModel.BBP31:
                    case PrinterModel.PTouch3420:
                    case PrinterModel.SC7Plus:
                        return true;

                    default:
                        return false;
                }
            }
        }

        public PrinterDriverInformation DriverComponent { get; }
        public bool HasBartender { get; }
        public bool HasEthernet { get; }
        public PrinterModel Model { get; }

        /// <summary>
        /// Returns the first title in list order that is not required for this model. It is null
        /// when every title is required or the list is empty.
        /// </summary>
        public SoftwareInformation? OptionalSoftware => SoftwareComponents.FirstOrDefault(s => !s.Title.IsSoftwareRequired(Model));

        public IPrinterCollection Printers { get; private set;  }
        public PredicateAttributedObject<IDeviceFactory> Registration { get; }
        public PTCreateVersion SelectedPTCreateVersion { get; set; }
        public IEnumerable<SoftwareInformation> SoftwareComponents => SoftwareList;
        private PrinterCatalog PrinterCatalog { get; }
        private SoftwareCatalog SoftwareCatalog { get; }
        private List<SoftwareInformation> SoftwareList { get; }
        private ITrace Trace { get; }

        /// <summary>
        /// Refreshes first so the search sees current printer states. It then matches the model's
        /// enum name against CodeName, skips offline printers, and returns null when none match.
        /// </summary>
        public async Task<ITorlafenPrinter?> GetInstalledPrintersAsync()
        {
            await Printers.RefreshAllPrintersAsync();
            return Printers.GetCollection().FirstOrDefault(p => p.CodeName == Model.ToString() && p.CurrentState != SystemStatus.Offline);
        }

        /// <summary>
        /// Returns false both when the title is absent from the list and when it is present but
        /// deselected.
        /// </summary>
        public bool ShouldInstallTitle(SoftwareTitle title)
        {
            return SoftwareComponents.Any(s => s.Title == title && s.ShouldInstall);
        }

        /// <summary>
        /// Models not listed fall back to Torlafen, which selects the VendorUpdater and PrintHub
        /// titles.
        /// </summary>
        private Vendor GetVendor()
        {
            switch (Model)
            {
                case PrinterModel.PTouch2420:
                case PrinterModel.PTouch4420:
                    return Vendor.Syranex;

                case PrinterModel.SC7Mono:
                    return Vendor.Evrivik;

                case PrinterModel.PTouch3420:
                case PrinterModel.PTouch3422:
                    return Vendor.Seagull;

                default:
                    return Vendor.Torlafen;
            }
        }

        private void IncludePTCreate()
        {
            // Only PTouch4422 gets both PTCreate variants; the component and finish pages then
            // treat the pair as one choice.
            if(Model == PrinterModel.PTouch4422)
            {
                TryAddTitle(SoftwareTitle.PTCreateLab);
                TryAddTitle(SoftwareTitle.PTCreateGo);
            }
        }

        private void IncludeSCP()
        {
            if(Model == PrinterModel.PTouch4420)
            {
                TryAddTitle(SoftwareTitle.SCP);
            }
        }

        private void IncludeSnap()
        {
            if(Model == PrinterModel.PTouch2422)
            {
                TryAddTitle(SoftwareTitle.Snap);
            }
        }

        private void IncludeUpdater()
        {
            var vendor = GetVendor();
            // Each vendor maps to its own updater, and the default arm covers every other vendor,
            // so every model is offered an updater if the catalog has one.
            SoftwareTitle? title = vendor switch
            {
                Vendor.Syranex => SoftwareTitle.SyranexUpdater,
                Vendor.Seagull => SoftwareTitle.Updater2Go,
                Vendor.Evrivik => SoftwareTitle.EvrivikUpdater,
                _ => SoftwareTitle.VendorUpdater
            };

            if (title is null)
            {
                return;
            }

            TryAddTitle(title.Value);
        }

        private void IncludeVendorPrintHub()
        {
            var vendor = GetVendor();
            SoftwareTitle? title = vendor switch
            {
                Vendor.Syranex => SoftwareTitle.Syranex,
                Vendor.Seagull => SoftwareTitle.Seagull,
                Vendor.Evrivik => SoftwareTitle.Evrivik,
                _ => SoftwareTitle.PrintHub
            };

            if (title is null)
            {
                return;
            }

            TryAddTitle(title.Value);
        }

        /// <summary>
        /// A title the catalog does not return is silently dropped. Nothing checks for duplicates,
        /// so adding a title twice would list it twice.
        /// </summary>
        private void TryAddTitle(SoftwareTitle title)
        {
            var software = SoftwareCatalog.FromTitle(title);
            if (software is null)
            {
                return;
            }

            SoftwareList.Add(software);
        }
    }
}
