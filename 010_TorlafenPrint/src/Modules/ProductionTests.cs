/*
 * Starts carrier and feed mechanism tests and a print-count reset by sending contract commands,
 * blocking until each send completes. Both tests report through the same three contract fields. So
 * after a carrier test the caller runs CopyCarrierResults, and after a feed test CopyFeedResults,
 * to snapshot the live values into separate properties.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Modules
{
	public class ProductionTests<TStatus, TCommand> : CachedStateModule<TStatus, TCommand>, IProductionTests where TStatus : struct
	                                                     where TCommand : PrinterDefinitions.IPrinterCommand
	{
		internal ProductionTests( IProductionStatus<TStatus, TCommand> contract, IManagedInterface<TStatus, TCommand> printer, ITrace trace ) : base( printer, trace )
		{
			Contract = contract;
		}

		private IProductionStatus<TStatus, TCommand> Contract { get; }

		public int CarrierAverageSpeed { get; private set; }

		public int CarrierNominalPWM { get; private set; }

		public int CarrierVariationPWM { get; private set; }

		public int FeedAverageSpeed { get; private set; }

		public int FeedNominalPWM { get; private set; }

		public int FeedVariationPWM { get; private set; }

		/// <summary>
		/// Each of the three reads calls GetStatus on its own.
		/// </summary>
		private int TestAverageSpeed => Contract.AverageSpeed( GetStatus() );
		private int TestNominalPWM => Contract.NominalPWM( GetStatus() );
		private int TestVariationPWM => Contract.VariationPWM( GetStatus() );

		/// <summary>
		/// Neither copy method checks which test ran, so calling the wrong one stores the other
		/// mechanism's figures.
		/// </summary>
		public void CopyCarrierResults()
		{
			CarrierAverageSpeed = TestAverageSpeed;
			CarrierNominalPWM = TestNominalPWM;
			CarrierVariationPWM = TestVariationPWM;
		}

		public void CopyFeedResults()
		{
			FeedAverageSpeed = TestAverageSpeed;
			FeedNominalPWM = TestNominalPWM;
			FeedVariationPWM = TestVariationPWM;
		}

		public bool ResetTotalPrints() => Printer.SafeSendByteCommandAsync( Contract.ClearChangeCountsCommand() ).Result;

		public bool StartCarrierTest() => Printer.SafeSendByteCommandAsync( Contract.CarrierMechanismTestCommand() ).Result;

		public bool StartFeedTest() => Printer.SafeSendByteCommandAsync( Contract.FeedMechanismTestCommand() ).Result;
	}
}
