/*
 * Exposes the cassette printer's autoloader settings and readings. Each value is read from the
 * latest cached status through the contract, and writable settings turn a new value into a
 * contract command. Plain getters call GetStatus on every access. RobotDisplayString is tracked in
 * a local StateCache instead of being read from the status. LoadAndEjectCassetteAsync sends its
 * command directly through the printer.
 */
using System;
using System.Threading.Tasks;
using System.Text;
using Torlafen.Common.Logging;
using Torlafen.Print.Cache;
using Torlafen.Print.Connection;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;
using Torlafen.Print.Printers.Cassette;

namespace Torlafen.Print.Modules.Autoloader;

using TimeResolution = TimeResolution<byte, Primitives.IntegerResolution.Granularity.Count50>;

public class CassettePrinterProperties<TStatus, TCommand> : CachedStateModule<TStatus, TCommand>,
	ICassettePrinterProperties
	where TStatus : struct
	where TCommand : PrinterDefinitions.IPrinterCommand
{
	public CassettePrinterProperties(
		ICassettePrinterContract<TStatus, TCommand> contract,
		IArbitraryFlashPage flashPage,
		IManagedInterface<TStatus, TCommand> printer, ITrace trace) : base(printer, trace)
	{
		Contract = contract;
		FlashPage = flashPage;
	}

	public ICassettePrinterContract<TStatus, TCommand> Contract { get; }

	public IArbitraryFlashPage FlashPage { get; }

	/// <summary>
	/// Each access builds a new property object. Reads wrap the status byte in the TimeResolution
	/// alias, and writes send back its Count.
	/// </summary>
	public IPrinterProperty<TimeResolution> AutoLoadDelay => 
		CreateProperty<TimeResolution>("Auto Load Delay",
			status =>new TimeResolution(Contract.GetCassetteLoadTimer(status)),
			value => Contract.SetCassetteLoadTimer(value.Count));

	public byte CassetteInSensorHigh => Contract.GetCassetteInSensorHigh(GetStatus());

	public byte CassetteInSensorLow => Contract.GetCassetteInSensorLow(GetStatus());

	/// <summary>
	/// The status byte is cast straight to CassetteLoadModes, so an unnamed byte value passes
	/// through unchecked; writes convert the enum back with Convert.ToByte, which throws above 255.
	/// </summary>
	public IPrinterProperty<CassetteLoadModes> CassetteLoadMode =>
		CreateProperty<CassetteLoadModes>("Cassette Load Mode",
			status => (CassetteLoadModes)Contract.GetCassetteLoadMode(status),
			value => Contract.SetCassetteLoadMode(Convert.ToByte(value)));

	public byte CassetteSensorTestValue => Contract.GetCassetteSensorTestValue(GetStatus());

	public PrintStatus_Cassette PrintingStatus => (PrintStatus_Cassette)Contract.GetPrintStatus(GetStatus());
	/// <summary>
	/// This cache is shared by every RobotDisplayString object, so the last value set survives even
	/// though the property is rebuilt on each access.
	/// </summary>
	private StateCache<DisplayString> RobotDisplayStringCache { get; } = new(true);

	public IPrinterProperty<DisplayString> RobotDisplayString => 
		new LocallyTrackedProperty<TStatus, TCommand, DisplayString>(
			"Robot Display String",
			RobotDisplayStringCache,
			Printer,
			displayString =>
			{
				// Encoding.ASCII replaces any character outside ASCII with '?'.
				var payload = new PrinterDefinitions.ByteSequence(Encoding.ASCII.GetBytes(displayString.Value));
				return Contract.DoSetRobotDisplay(payload);
			},
			Trace);

	public Task<bool> LoadAndEjectCassetteAsync()
	{
		Trace.Info("Sending Load Cassette command");
		// The task returned by the send is passed straight to the caller.
		return Printer.SafeSendByteCommandAsync(Contract.DoLoadAndEjectCassette());
	}
}
