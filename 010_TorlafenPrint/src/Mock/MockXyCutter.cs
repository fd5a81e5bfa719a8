/*
 * Stands in for an XY cutter that only remembers settings. Every setter returns true, and most
 * store their argument in the matching property, whose private setter means only these methods
 * change it.
 */
using Torlafen.Print.Modules;

namespace Torlafen.Print.Mock
{
	public class MockXyCutter : IXyCutter
	{
		public MockXyCutter()
		{
		}

		public int AdjustmentFactor { get; private set; }
		public int CuttingPressure { get; private set; }
		/// <summary>
		/// These get-only properties have no initializer, so FactoryCutterOffset,
		/// FactoryHorizontalOffset, UserCutterOffset and UserHorizontalOffset stay 0 and
		/// SideCutEnabled stays false for the object's life.
		/// </summary>
		public int FactoryCutterOffset { get; }
		public int FactoryHorizontalOffset { get; }
		public int ForwardPressureOffset { get; private set; }
		public double HpglHorizontalOffset { get; private set; }
		public double HpglVerticalOffset { get; private set; }
		public int LeftToRightPressureOffset { get; private set; }
		public int ReversePressureOffset { get; private set; }
		public int RightToLeftPressureOffset { get; private set; }
		public int UserAdjustmentFactor { get; private set; }
		public double UserCutterOffset { get; }
		public int UserCuttingPressure { get; private set; }
		public double UserHorizontalOffset { get; }
		public bool SideCutEnabled { get; }

		/// <summary>
		/// No validation: any int, including a negative one, is stored and true is returned.
		/// </summary>
		public bool SetAdjustmentFactor( int adjustmentFactor )
		{
			AdjustmentFactor = adjustmentFactor;
			return true;
		}

		public bool SetCuttingPressure( int pressure )
		{
			CuttingPressure = pressure;
			return true;
		}

		/// <summary>
		/// Returns true but stores nothing, so reading FactoryCutterOffset afterwards still gives
		/// 0; SetFactoryHorizontalOffset, SetSideCutEnabled, SetUserCutterOffset and
		/// SetUserHorizontalOffset behave the same way.
		/// </summary>
		public bool SetFactoryCutterOffset( int cutterOffset )
		{
			return true;
		}

		public bool SetFactoryHorizontalOffset( int horizontalOffset )
		{
			return true;
		}

		public bool SetForwardPressureOffset( int pressure )
		{
			ForwardPressureOffset = pressure;
			return true;
		}

		/// <summary>
		/// The value is kept exactly as given in inches, with no rounding or range check.
		/// </summary>
		public bool SetHpglHorizontalOffset( double inches )
		{
			HpglHorizontalOffset = inches;
			return true;
		}

		public bool SetHpglVerticalOffset( double inches )
		{
			HpglVerticalOffset = inches;
			return true;
		}

		public bool SetLeftToRightPressureOffset( int pressure )
		{
			LeftToRightPressureOffset = pressure;
			return true;
		}

		public bool SetReversePressureOffset( int pressure )
		{
			ReversePressureOffset = pressure;
			return true;
		}

		public bool SetRightToLeftPressureOffset( int pressure )
		{
			RightToLeftPressureOffset = pressure;
			return true;
		}

		public bool SetSideCutEnabled( bool value )
		{
			return true;
		}

		public bool SetUserAdjustmentFactor( int adjustmentFactor )
		{
			UserAdjustmentFactor = adjustmentFactor;
			return true;
		}

		public bool SetUserCutterOffset( double cutterOffset )
		{
			return true;
		}

		public bool SetUserCuttingPressure( int pressure )
		{
			UserCuttingPressure = pressure;
			return true;
		}

		public bool SetUserHorizontalOffset( double horizontalOffset )
		{
			return true;
		}

		/// <summary>
		/// Runs no calibration and only reports success.
		/// </summary>
		public bool StartKnifeDownCalibration()
		{
			return true;
		}
	}
}
