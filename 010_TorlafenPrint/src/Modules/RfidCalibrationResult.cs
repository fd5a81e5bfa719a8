/*
 * Holds one CalibrationStep per tested field strength, keyed by strength, along with the strength
 * and offset the calibration chose.
 */
using System.Collections.Generic;

namespace Torlafen.Print.Modules
{
	public class RfidCalibrationResult
	{
	    public RfidCalibrationResult()
	    {
		    Steps = new Dictionary<int, CalibrationStep>();
	    }

		public Dictionary<int, CalibrationStep> Steps { get; }
		public IEnumerable<int> StoredStrengths => Steps.Keys;
		public double CalibratedOffset { get; internal set; }
		public int CalibratedStrength { get; internal set; }

		public CalibrationStep GetStrengthData( int strength )
		{
			// Throws KeyNotFoundException for an untested strength; HasStrength checks first.
			return Steps[strength];
		}

		public bool HasStrength( int strength )
		{
			return Steps.ContainsKey( strength );
		}

		internal CalibrationStep AddStrengthData( int strength )
		{
			CalibrationStep step = new CalibrationStep();
			// Dictionary.Add throws ArgumentException when the strength is already present.
			Steps.Add( strength, step );
			return step;
		}
	}
}
