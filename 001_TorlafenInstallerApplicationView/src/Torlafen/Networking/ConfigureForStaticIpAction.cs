/*
 * Sets a networked printer to a fixed IP address and confirms the change by finding the printer
 * again at the new address. Configure is the only way to get an instance. It reads the current
 * configuration and checks that the target address is available. It then writes the static
 * configuration, polls the new address until a printer can be constructed there, and checks both
 * the device's identity and its configuration. Every exit, including cancellation and unexpected
 * exceptions, returns an instance rather than throwing, and each stage is reported through the
 * optional progress sink.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print;
using Torlafen.Print.Modules;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Zoho;

namespace Torlafen.Networking
{
  /// <summary>
  /// Performs the operations/sequence to configure a printer to a static IP.
  /// </summary>
  public class ConfigureForStaticIpAction
  {
    #region Constructors

    //No one is allowed to make one of these except for the `Configure` method.
    private ConfigureForStaticIpAction(bool success, IHaveNetworkConnection source, IHaveNetworkConnection result)
    {
      Success = success;
      SourcePrinter = source;
      ResultPrinter = result;
    }

    #endregion

    #region Exposed properties

    /// <summary>
    /// If the operation was sucessful / enough information available to continue.
    /// </summary>
    public bool Success { get; }

    /// <summary>
    /// The printer *before* the set was attempted
    /// </summary>
    public IHaveNetworkConnection SourcePrinter { get; }

    /// <summary>
    /// The printer *after* the operation;
    /// If the operation succeeded, this will be the printer found at the new IP address
    /// If the operation failed, this will either be the printer found at the new IP address or null.
    /// </summary>
    public IHaveNetworkConnection ResultPrinter { get; }

    #endregion

    #region Operations

    /// <summary>
    /// Asynchronous operation to configure the network card in `printer` to a static IP.
    /// The final configuration will include:
    ///   - `staticIp` - the new IP address of the network interface (required)
    ///   - `subnetMask` - the new subnet mask for the network interface (required)
    ///   - `gatewayIp` - the new gateway IP address for the network inteface (optional)
    ///   - DNS IP address - this will not be disturbed from the printer's previous setting
    ///   
    /// The below sequence is how this operation is performed and what the two output parameters
    /// of this method contain depending on where the method completes and if it was successful
    /// or not.
    ///   
    /// NOTE: The printer object (`source` and `result`) is simply an object to access the printer.
    /// None operations will affect the state of these objects and invalidates the use of the object.
    /// After this method completes, in order to interact with the printer via the printerlib,
    /// the constructor in `printer.ExactCopy` shuold be used.
    ///   
    /// -= STEPS TO COMPLETE & OPERATION RESULTS =-
    /// The values of `source` and `result` in the below sequence are the underlying values
    /// stored within the members of the return value object.
    /// - `Step 01` 
    ///   - Check the destination IP address to ensure it either not used or is used by the target device
    ///   - `source` = original value of `printer`
    ///   - `result` = null
    /// - `Step 02` 
    ///   - Set the printer's IP address to the new address
    ///   - `source` = original value of `printer`
    ///   - `result` = null
    /// - `Step 03`
    ///   - Discovery the new address and load up the printer information
    ///   - `source` = original value of `printer`
    ///   - `result` = null
    /// - `Step 04`
    ///   - Verify that the printer found at the new IP address is the same printer that was just configured
    ///     and that its network configuration matches the configuration that was set.
    ///   - `source` = original value of `printer`
    ///   - `result` = printer found at the new IP address
    /// 
    /// RESULTS:
    /// Success = true
    /// `source` = original value of `printer`
    /// `result` = printer found at the new IP address
    /// 
    /// Success = false && ResultPrinter == null
    /// `source` = original value of `printer`
    /// `result` = null
    /// Description: The destination IP address was not available, the network configuration could not
    ///              be written to the printer, or the operation was cancelled or failed unexpectedly.
    /// 
    /// Success = false && ResultPrinter != null
    /// `source` = original value of `printer`
    /// `result` = value of printer found at the new IP address
    /// Description: Either: 
    ///                      - A printer was found, but it was not the same as the original printer as per
    ///                        `PrinterExtensions.PhysicalPrinterEquals`
    ///                      or
    ///                      - The network configuration read from the new IP address does not match
    ///                        the configuration that was set
    /// </summary>
    /// <param name="printer">The printer to modify</param>
    /// <param name="registry">The object to use for discovery/construction of the printer at its' new IP address</param>
    public static async Task<ConfigureForStaticIpAction> Configure(IHaveNetworkConnection printer,
                                                                   ConstructorRegistry registry,
                                                                   ISystemInformation systeminfo,
                                                                   IPAddress staticIp,
                                                                   IPAddress subnetMask,
                                                                   IPAddress gatewayIp,
                                                                   ITrace trace,
                                                                   IProgress<SetStaticIpStates> progress,
                                                                   CancellationToken cancel)
    {
      // A cancelled Task.Delay throws TaskCanceledException, which is reported as Cancelled. Any
      // other exception, including a failed cast below, is logged and reported as
      // UnexpectedException. Both return failure with a null result.
      try
      {
        // STEP 1 - check destination IP to see if it is where we want to be able to discover the printer
        var oldConfig = await printer.NetworkSettings.GetNetworkConfiguration();

        #region Logging

        trace.Info($"Setting printer to static IP mode. [Printer: {printer}] [NetworkConfig: {oldConfig}]");

        #endregion

        // Every report uses the null-conditional call, so a null progress simply skips reporting.
        progress?.Report(SetStaticIpStates.CheckingDestinationIp);
        // The availability check's result is stored in IsDestinationIpAlreadyUsed. A false value
        // ends the operation before anything is written to the printer.
        var IsDestinationIpAlreadyUsed = await NetworkPrinterSettings.CheckIsDestinationIpAvailableAsync(staticIp, oldConfig.IpAddress, trace);
        if (IsDestinationIpAlreadyUsed == false)
        {
          progress?.Report(SetStaticIpStates.IpNotAvailable);

          // We only fail if a new printer is found at the destination IP
          // That is why we send the current printer with the 'success == false'
          return new ConfigureForStaticIpAction(success: false, source: printer, result: null);
        }

        progress?.Report(SetStaticIpStates.SettingStaticIp);

        // STEP 2 - write the network configuration to the printer
        var staticConfig = oldConfig.GetStaticConfig(staticIp, subnetMask, gatewayIp);
        // staticConfig is built from oldConfig and kept because step 4 compares the configuration
        // read back from the new address against it. A false write result returns failure with a
        // null result and no discovery attempt.
        if (false == await printer.NetworkSettings.SetNetworkConfiguration(staticConfig))
        {
          #region Logging

          trace.Info("Failed to set network config to static IP");

          #endregion

          progress?.Report(SetStaticIpStates.FailedToSetConfig);
          return new ConfigureForStaticIpAction(success: false, source: printer, result: null);
        }

        // STEP 3 - attempt to construct a printer at the new IP address
        progress?.Report(SetStaticIpStates.DiscoveringCalviTiatNewIp);

        #region Logging

        trace.Info($"Network configuration was set. Verifying new IP. [OldIP: {oldConfig.IpAddress}] [NewIP: {staticIp}]");

        #endregion

        // Delay a bit so the printer can z conf itself
        await Task.Delay(5000, cancel);

        // The loop has no attempt limit. After the initial 5 s wait it tries every 500 ms until a
        // constructed printer implements IHaveNetworkConnection, and otherwise ends only through
        // cancellation. A null or non-networked result counts as not found. Example: a printer
        // found on the third attempt is reached after about 5 + 3 × 0.5 = 6.5 s, plus the time
        // spent in the construction calls.
        IHaveNetworkConnection newPrinter = null;
        NetworkConfiguration accNewConfig;
        while (newPrinter == null)
        {
          await Task.Delay(500, cancel);
          // Covers a cancellation that arrives just as a delay completes. It returns failure
          // without reporting Cancelled.
          if (cancel.IsCancellationRequested)
          {
            return new ConfigureForStaticIpAction(false, printer, null);
          }

          var p = await NetworkUtils.ConstructIpPrinter(staticIp, registry, systeminfo.GetPrintQueueCollection(), false, trace);
          newPrinter = p as IHaveNetworkConnection;
        }

        // STEP 3.5 - sanity verification to see if the printers are the same through serial and model number (uses the constructed printer)
        #region Logging

        trace.Info($"Printer was found at static IP. Verifying device is the same. [NewIP: {staticIp}] [OldIP: {oldConfig.IpAddress}]");

        #endregion

        // Both printers are cast to ITorlafenPrinter. A printer that does not implement it throws
        // InvalidCastException, which the general catch reports as UnexpectedException. A mismatch
        // returns the found printer as ResultPrinter.
        if (await ((ITorlafenPrinter)printer).PhysicalPrinterEquals((ITorlafenPrinter)newPrinter) == false)
        {
          #region Logging

          trace.Warning($"Printer found at new IP was not the same as the old printer. [NewIP: {staticIp}] [OldIP: {oldConfig.IpAddress}]");

          #endregion

          progress?.Report(SetStaticIpStates.WrongPrinter);

          return new ConfigureForStaticIpAction(success: false, source: printer, result: newPrinter);
        }

        // STEP 4 - verify new configuration
        accNewConfig = await newPrinter.NetworkSettings.GetNetworkConfiguration();
        // The configuration is read from the newly constructed printer, not the original object,
        // and compared with staticConfig. On a mismatch the found printer is still returned as
        // ResultPrinter.
        if (accNewConfig.Equals(staticConfig) == false)
        {
          #region Logging

          trace.Info($"Failed to set network config to Static IP. [NewConfig: {accNewConfig}] [StaticConfig: {staticConfig}] [OldConfig: {oldConfig}]");

          #endregion

          progress?.Report(SetStaticIpStates.FailedToSetConfig);
          return new ConfigureForStaticIpAction(success: false, source: printer, result: newPrinter);
        }

        #region Logging

        trace.Info($"Successfully set network config to static IP");

        #endregion

        progress?.Report(SetStaticIpStates.Success);
        return new ConfigureForStaticIpAction(success: true, source: printer, result: newPrinter);
      }
      catch (TaskCanceledException)
      {
        #region Logging

        trace.Info("Set to Static IP was cancelled.");

        #endregion

        progress?.Report(SetStaticIpStates.Cancelled);
        return new ConfigureForStaticIpAction(success: false, source: printer, result: null);
      }
      catch (Exception e)
      {
        #region Logging

        trace.Warning(ExceptionMessage.Handled(e, "Unexpected exception when setting network config of to static ip"));

        #endregion

        progress?.Report(SetStaticIpStates.UnexpectedException);
        return new ConfigureForStaticIpAction(success: false, source: printer, result: null);
      }
    }

    #endregion
  }
}
