/*
 * Turns raw label-roll status into roll presence, full and remaining lengths, a fill fraction and
 * a media type. Each property fetches the status with GetStatus and has the IPaperChipStatus
 * contract pick out the field it needs.
 */
using System;
using System.Linq;
using Torlafen.Common.Logging;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Modules
{
	/// <summary>
	/// Reads label data from a label roll onto a status class
	/// </summary>
	/// <typeparam name="TStatus">The status class being updated</typeparam>
	/// <typeparam name="TCommand">The command used to update the status class</typeparam>
	public class PaperChipReader<TStatus, TCommand> : CachedStateModule<TStatus, TCommand>,
	                                                  IPaperChipReader
	where TStatus : struct 
	where TCommand : PrinterDefinitions.IPrinterCommand
	{
	
		internal PaperChipReader(IPaperChipStatus<TStatus> status, IManagedInterface<TStatus, TCommand> printer,
		                           ITrace trace) : base(printer, trace)
		{
			Contract = status;
		}

		private IPaperChipStatus<TStatus> Contract { get; }
		
		/// <summary>
		/// A media ID of 0 means no roll.
		/// </summary>
		public bool IsRollInstalled => MediaIdNumber != 0;

		public LengthResolution<ushort, Count1> MediaInchesFull => 
			new LengthResolution<ushort, Count1>( Contract.MediaLengthFull( GetStatus() ) );

		public LengthResolution<int, Count100> MediaInchesRemaining
		{
			get
			{
				// A zero byte is prepended and the bytes reversed, so on a little-endian host
				// three bytes are read most-significant first: {0x01,0x02,0x03} becomes
				// {0x03,0x02,0x01,0x00}, read as 0x010203 = 66051.
				int value = BitConverter.ToInt32( Contract.MediaLengthRemaining( GetStatus() ).Prepend((byte)0).Reverse().ToArray(), 0 );
				return new LengthResolution<int, Count100>( value );
			}
		}

		public byte MediaIdNumber => Contract.MediaIdNumber( GetStatus() );

		public double MediaPercentRemaining
		{
			get
			{
				// Avoids dividing by a zero full length; Math.Min caps the fraction at 1.0.
				if( Contract.MediaLengthFull( GetStatus() ) == 0 ) return 0;
				return Math.Min( 1.0, MediaInchesRemaining.Length.Inches / MediaInchesFull.Length.Inches );
			}
		}
		
		public ContinuousMedia PaperInstalled
		{
			get
			{
				var mediaAsInt = MediaIdNumber;

				// IDs not defined in ContinuousMedia report Unknown.
				if( Enum.IsDefined(typeof(ContinuousMedia), mediaAsInt) )
				{
					return (ContinuousMedia)mediaAsInt;
				}
					
				return ContinuousMedia.Unknown;
			}
		}
	}
}
