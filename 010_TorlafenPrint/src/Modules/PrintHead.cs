/*
 * Exposes print-head cartridge state, alignment flags and maintenance settings. Reads fetch the
 * status with GetStatus and let the ICartridgeContract interpret it. Writes ask the contract for a
 * byte command and send it through Printer, blocking on the send task's Result.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Connection.Status;
using Torlafen.Print.Printers;
using System;

namespace Torlafen.Print.Modules
{
	/// <summary>
	/// Allows access to printhead object that reports state through a cached status object.
	/// </summary>
	/// <typeparam name="TStatus">The status object carrying printhead status</typeparam>
	/// <typeparam name="TCommand">The command used to set status</typeparam>
	public class PrintHead<TStatus, TCommand> : CachedStateModule<TStatus, TCommand>, 
	                                            IPrintHead, 
	                                            ICartridgeMaintenance, 
	                                            ICartridgeAlignment, ICarrierInfo, ICartridgeOEM
	                                            where TStatus : struct
	                                            where TCommand : PrinterDefinitions.IPrinterCommand
	{
		public PrintHead( ICartridgeContract<TStatus, TCommand> status, IManagedInterface<TStatus, TCommand> printer, ITrace trace ) : base( printer, trace )
		{
			Contract = status;
		}

		private ICartridgeContract<TStatus, TCommand> Contract { get; }
		public AllowedCartridgeID AllowedCartridgeOemID => Contract.AllowedCartridgeOemID( GetStatus() );

		public AllowedCartridgeID InstalledCartridgeOemID => Contract.InstalledCartridgeOemID( GetStatus() );

		/// <summary>
		/// True only while the carrier status has the PenInInstallPosition flag set.
		/// </summary>
		public bool CanChangeCartridge => Contract.CartridgeStatus( GetStatus() ).HasFlag( CarrierStatus.PenInInstallPosition );

		public CartridgeInstallStates CartridgeInstallState
		{
			get
			{
				// One status read feeds all three contract calls, so idle state, carrier status
				// and cartridge ID come from the same snapshot.
				TStatus status = GetStatus();
				return CartridgeUtilities.GetInstallStatus( Contract.IsIdle( status ),
				                                                  Contract.CartridgeStatus( status ),
				                                                  Contract.CartridgeID( status ) );
			}
		}

		public bool IsAlignmentNeeded => Contract.AlignmentNeededSet( GetStatus() );

		public bool SuppressAlignmentWarning => Contract.SuppressAlignmentNeeded( GetStatus() );

		public bool SetSuppressAlignmentWarning( bool shouldSuppress, bool force = false )
		{
			var status = GetStatus();
			// Returns true without sending anything when the flag already has the wanted value.
			if( Contract.SuppressAlignmentNeeded( status ) == shouldSuppress ) return true;

			var cmd = Contract.SetSuppressAlignment( status, shouldSuppress );
			// force chooses ForceSendByteCommandAsync over SafeSendByteCommandAsync. Either way
			// the call blocks until the send completes and returns its result.
			return force ? Printer.ForceSendByteCommandAsync( cmd ).Result : Printer.SafeSendByteCommandAsync( cmd ).Result;
		}

		/// <summary>
		/// Each access calls CreateProperty anew. The getter lambda reads the value from a status,
		/// and the setter lambda turns a new value into a contract command.
		/// </summary>
		public IPrinterProperty<byte> PagesBetweenMaintenanceWipes => 
			CreateProperty( "Pages Between Maintenance Wipes", status => Contract.PagesBetweenMaintenanceWipes( status ), value => Contract.SetMaintenanceWipesFrequency( value ) );

		public IPrinterProperty<ushort> PenCapTimeout => 
			CreateProperty( "Pen Cap Timeout", status => Contract.PenCapTimeout( status ), value => Contract.SetPenCapTimeout( value ) );

		/// <summary>
		/// The raw count from HalfSecondsBetweenMaintenanceSpits is wrapped in TimeResolution with
		/// Count2. The setter sends value.Count back, so the raw count round-trips unchanged.
		/// </summary>
		public IPrinterProperty<TimeResolution<byte, Count2>> SecondsBetweenMaintenanceSpits =>
			CreateProperty( "Seconds Between Maintenance Spits",
			                status => new TimeResolution<byte, Count2>( Contract.HalfSecondsBetweenMaintenanceSpits( status ) ),
			                value => Contract.SetMaintenanceSpitsFrequency( value.Count ) );
	}
}
