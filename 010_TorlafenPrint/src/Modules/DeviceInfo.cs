using System;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Status;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Modules
{
   /// <summary>
   /// Module for the <see cref="IDeviceInfoContract"/>.
   /// </summary>
   public class DeviceInfo<TStatus, TCommand> : CachedStateModule<TStatus, TCommand>, IDeviceInfo
      where TCommand : PrinterDefinitions.IPrinterCommand
   {
      /// <summary>
      /// Creates the device info status module
      /// </summary>
      /// <param name="status">Contract definition for the printer</param>
      /// <param name="infoPage">The info page object</param>
      /// <param name="printer">Printer object for access</param>
      /// <param name="trace">Our tracing object</param>
      public DeviceInfo(IDeviceInfoContract<TStatus, TCommand> status, IArbitraryFlashPage infoPage, IManagedInterface<TStatus, TCommand> printer, ITrace trace)
         : base(printer, trace)
      {
         Contract = status;
         InfoPage = infoPage;
      }

      /// <summary>
      /// Arbitrary flash page to use for retrieving the info page details. By default, this is the same object also
      /// located on the <see cref="IPrinterDevice.InfoPage"/> property for the associated printer.
      /// </summary>
      public IArbitraryFlashPage InfoPage { get; }

      /// <summary>
      /// Contract definition if the implementor needs it.
      /// </summary>
      private IDeviceInfoContract<TStatus, TCommand> Contract { get; }

      /// <summary>
      /// Gets the model number for the product from the get unit info command status.
      /// </summary>
      public byte ModelNumber => Contract.ModelNumber(GetStatus());

      /// <summary>
      /// Gets the OEM code for the product from the get unit info command status.
      /// </summary>
      public byte Oem => Contract.OEM(GetStatus());

      /// <summary>
      /// The product code for the printer
      /// </summary>
      public char ProductCode => Contract.ProductCode(GetStatus());

      /// <summary>
      /// The record number of the printer
      /// </summary>
      public int RecordNumber => Contract.RecordNumber(GetStatus());

      /// <summary>
      /// The total prints for this unit.
      /// </summary>
      public int TotalPrints => Convert.ToInt32(Contract.TotalPrints(GetStatus()));

      /// <summary>
      /// Arbitrary method to update the model and oem on a device
      /// </summary>
      /// <param name="modelNumber">Model number to set, ignored on certain devices</param>
      /// <param name="oem">OEM code</param>
      /// <param name="oemCartridge">OEM Cartridge code</param>
      /// <returns>True if the command was sent successfully, otherwise false</returns>
      public async Task<bool> SetSystemModelOemAsync(byte modelNumber, byte oem, ushort oemCartridge)
      {
         return await Printer.SafeSendByteCommandAsync(Contract.SystemModelOemCommand(modelNumber, oem, oemCartridge))
                             .ConfigureAwait(false);
      }

      /// <summary>
      /// Gets the description on the device
      /// </summary>
      /// <returns>Description of the device from the flash page</returns>
      public async Task<PrinterDescription> GetDescriptionAsync(bool ignorePrinterErrors = false)
      {
         Trace.Verbose(
            $"Description requested. Requesting flash page. [SkipError: {ignorePrinterErrors}]");
         var data = await InfoPage.GetInfoPageAsync(ignorePrinterErrors)
                                  .ConfigureAwait(false);
         Trace.Verbose($"Device serial number retrieved from flash page. [Description: {data.Description}]");
         return data.Description;
      }

      /// <summary>
      /// Gets the printer serial number on the device
      /// </summary>
      /// <returns>Device serial number for the unit, retrieved from flash page</returns>
      public async Task<string> GetDeviceSerialNumber(bool ignorePrinterErrors = false)
      {
         Trace.Verbose(
            $"Device serial number requested. Requesting flash page. [SkipError: {ignorePrinterErrors}]");
         var data = await InfoPage.GetInfoPageAsync(ignorePrinterErrors)
                                  .ConfigureAwait(false);
         Trace.Verbose($"Device serial number retrieved from flash page. [SerialNumber: {data.DeviceSerialNumber}]");
         return (string)data.DeviceSerialNumber;
      }

      /// <summary>
      /// Sets the pen description. The only way to change printer text strings is through the flash
      /// page.
      /// </summary>
      /// <param name="description">Description to set</param>
      /// <param name="ignorePrinterErrors">Do not throw when the printer is not in the ready state.</param>
      /// <returns>True if the description was set, otherwise false.</returns>
      public async Task<bool> SetDescriptionAsync(PrinterDescription description, bool ignorePrinterErrors = false)
      {
         var infoPage = await InfoPage.GetInfoPageAsync(ignorePrinterErrors)
                                      .ConfigureAwait(false);
         var logDetail = $" [SkipError: {ignorePrinterErrors}]";
         if (infoPage == null)
         {
            Trace.Warning($"Cannot set description, could not get source info page.{logDetail}");
            return false;
         }
         logDetail += $" [New: {description}] [Old: {infoPage.Description}]";
         var toSet = infoPage with { Description = description };
         Trace.Info($"Setting Description through Flash Page.{logDetail}");

         if (await InfoPage.SetInfoPageAsync(toSet, ignorePrinterErrors)
                           .ConfigureAwait(false))
         {
            Trace.Info($"FlashPage set. Description saved. Invoking update event.{logDetail}");
            return true;
         }

         Trace.Warning($"Failed to set the Description through flash page.{logDetail}");
         return false;
      }

      /// <summary>
      /// Sets the serial number of the printer
      /// </summary>
      /// <returns>True if the serial number was set, otherwise false</returns>
      public async Task<bool> SetDeviceSerialNumber(string serialNumber, bool ignorePrinterErrors = false)
      {
         var infoPage = await InfoPage.GetInfoPageAsync(ignorePrinterErrors)
                                      .ConfigureAwait(false);
         var logDetail = $" [SkipError: {ignorePrinterErrors}]";
         if (infoPage == null)
         {
            Trace.Warning($"Cannot set device serial number, could not get source info page.{logDetail}");
            return false;
         }
         logDetail += $" [New: {serialNumber}] [Old: {infoPage.DeviceSerialNumber}]";
         var toSet = infoPage with { DeviceSerialNumber = new InfoPageSerial(serialNumber) };
         Trace.Info($"Setting Serial Number through Flash Page.{logDetail}");

         if (await InfoPage.SetInfoPageAsync(toSet, ignorePrinterErrors)
                           .ConfigureAwait(false))
         {
            Trace.Info($"FlashPage set. Serial Number saved. Invoking update event.{logDetail}");
            return true;
         }

         Trace.Warning($"Failed to set the device serial number through flash page.{logDetail}");
         return false;
      }
   }
}
