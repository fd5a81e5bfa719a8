/*
 * Calibrates an RFID antenna by moving label stock past it and reading tags at each offset. A
 * CalibrationStep keeps one strength's points sorted by offset and derives the first tag's center,
 * the dead zone between tags and the single-tag zone. RfidCalibration first centers the antenna on
 * the first tag. It then scans offsets at a chain of field strengths, stepping power down or up by
 * one. Finally it applies the highest strength whose dead zone meets the target.
 */
using System;
using Torlafen.Common;
using Torlafen.Common.Logging;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Torlafen.Print.Modules
{
	[System.Diagnostics.DebuggerDisplay( "Offset: {Offset} ; TagQuantity: {TagQuantity}" )]
	public class CalibrationPoint
	{
		private CalibrationPoint()
		{
		}

		public double Offset { get; private set; }
		/// <summary>
		/// The step properties treat Offset ± Radius/2 as the point's edges. Callers pass the step
		/// size, so the edges of adjacent points meet.
		/// </summary>
		public double Radius { get; private set; }
		public IEnumerable<HexString> TagData { get; private set; }
		public int TagQuantity { get; private set; }

		public static CalibrationPoint FromTags( double offset, double pointRadius, IEnumerable<HexString> list )
		{
			return new CalibrationPoint
			       {
				       Offset = offset,
				       TagData = list,
				       TagQuantity = list.Count(),
					   Radius = pointRadius
			       };
		}
	}
	public class CalibrationStep : System.Collections.Generic.IEnumerable<CalibrationPoint>, System.Collections.Specialized.INotifyCollectionChanged
	{
		private class CalibrationPointComparer : System.Collections.Generic.IComparer<CalibrationPoint>
		{
			public int Compare( CalibrationPoint x, CalibrationPoint y )
			{
				return x.Offset.CompareTo( y.Offset );
			}
		}

		public event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged;

		public CalibrationPoint Center
		{
			get
			{
				//Find a tag only zone and take the average of the first and last points (as these are assumed to be ends of the zone)
				HexString currentTagZone = null;
				double size = 0;
				double start = 0;
				double end = 0;

				// The zone runs from the leading edge of the first single-tag point to the
				// trailing edge of the last point showing that same tag. The first empty point
				// after the zone starts ends the scan. With radius 0.1, tag A at 0.8, 0.9 and 1.0
				// and an empty point at 1.1, start is 0.75, end is 1.05 and the center is 0.9.
				for( int i = 0; i < BackingPoints.Count; i++ )
				{
					CalibrationPoint point = BackingPoints[i];
					if( point.TagQuantity == 1 )
					{
						if( currentTagZone == null )
						{
							currentTagZone = point.TagData.First();
							start = point.Offset - (point.Radius / 2);
							size = point.Radius;
						}

						if( currentTagZone == point.TagData.First() )
						{
							end = point.Offset + (point.Radius / 2);
						}
					}
					else if( point.TagQuantity == 0 && currentTagZone != null )
					{
						break;
					}
				}

				// Throws whenever no point read exactly one tag.
				if( currentTagZone == null )
				{
					//Didn't find any points to set center
					throw new Exception( "Failed to identify start tag when calibrating center" );
				}

				return CalibrationPoint.FromTags( ( end + start ) / 2, size, new[] { currentTagZone } );
			}
		}

		public double DeadZone
		{
			get
			{
				HexString deadZone = null;
				double startDeadZone = -1;
				double endDeadZone = -1;

				// The dead zone runs from the trailing edge of the last point showing the first
				// tag to the leading edge of the first point with a different single tag. If the
				// final point is empty, the zone ends at that point's trailing edge instead. With
				// radius 0.1, A at 1.0, empty points at 1.1 and 1.2, and B at 1.3, the result is
				// 1.25 − 1.05 = 0.2.
				for( int i = 0; i < BackingPoints.Count; i++ )
				{
					CalibrationPoint point = BackingPoints[i];
					if( point.TagQuantity > 1 )
					{
						continue;
					}
					if( point.TagQuantity == 1 )
					{
						HexString tag = point.TagData.First();

						if( deadZone == null )
						{
							deadZone = tag;
						}

						if( deadZone == tag )
						{
							//Dead Zone starts where the tag can be seen
							startDeadZone = point.Offset + ( point.Radius / 2 );
						}
						else if( deadZone != tag )
						{
							//Dead Zone ends when we start getting a different tag
							endDeadZone = point.Offset - ( point.Radius / 2 );
							break;
						}
					}
					else if( i == BackingPoints.Count - 1 && deadZone != null )
					{
						//Was in a dead zone for all tests. Our end distance is the last entry.
						endDeadZone = point.Offset + ( point.Radius / 2 );
					}
				}

				// -1 marks an edge never found, for example when the last point still shows the
				// first tag; 0 is then returned.
				if( endDeadZone == -1D || startDeadZone == -1D )
				{
					return 0;
				}

				return endDeadZone - startDeadZone;
			}
		}

		public bool HasOverlap => BackingPoints.Any( p => p.TagQuantity == 2 );

		public int NumberOfTags => BackingPoints.Where( t => t.TagQuantity == 1 ).Select( p => p.TagData.First() ).Distinct().Count();
		public double SingleTagZone
		{
			get
			{
				HexString firstTag = null;
				double start = 0;
				double end = 0;

				// Unlike Center, this does not stop at gaps or other tags. It spans to the last
				// point anywhere showing the first tag, and returns 0 when no single-tag point
				// exists.
				for( int i = 0; i < BackingPoints.Count; i++)
				{
					CalibrationPoint point = BackingPoints[i];
					if(point.TagQuantity > 1)
					{
						continue;
					}
					if(point.TagQuantity == 1)
					{
						HexString readData = point.TagData.First();
						if( firstTag == null )
						{
							firstTag = readData;
							start = point.Offset - ( point.Radius / 2 );
						}
						if(firstTag == readData)
						{
							end = point.Offset + ( point.Radius / 2 );
						}
					}
				}
				return end - start;
			}
		}

		private List<CalibrationPoint> BackingPoints { get; } = new List<CalibrationPoint>();

		public void AddPoint( CalibrationPoint point )
		{
			BackingPoints.Add( point );
			// Re-sorting after every add keeps the points in offset order, which all the zone
			// properties rely on.
			BackingPoints.Sort( new CalibrationPointComparer() );
			CollectionChanged?.Invoke( this,
			                           new System.Collections.Specialized.NotifyCollectionChangedEventArgs(
				                           System.Collections.Specialized.NotifyCollectionChangedAction.Add ) );
		}

		public IEnumerator<CalibrationPoint> GetEnumerator() => ( (IEnumerable<CalibrationPoint>)BackingPoints ).GetEnumerator();

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => ( (IEnumerable<CalibrationPoint>)BackingPoints ).GetEnumerator();
	}

	public class RfidException : Exception
	{
		public RfidException() { }
		public RfidException( string message ) : base( message ) { }
		public RfidException( string message, Exception innerException ) : base( message, innerException ) { }
	}

	public class RfidCalibration
	{
		internal IHaveRfid Printer { get; }
		private IRfidModule Module { get; }
		private ITrace Trace { get; }

		public ISleeper Sleeper { get; } = new Sleeper();

		/// <summary>
		/// The first-tag scan covers EstimatedStart to EstimatedEnd. Every strength after the
		/// starting one must lie within MinStrength and MaxStrength.
		/// </summary>
		public double EstimatedEnd { get; set; } = 1.3;
		public double EstimatedStart { get; set; } = 0.7;

		public int MaxStrength { get; set; } = 30;
		public int MinStrength { get; set; } = 15;

		/// <summary>
		/// A null target switches off its test in TestStrengthRecursive. A null TargetDeadZoneSize
		/// also makes every comparison in SetBestRfidSettings false, so the lowest strength is
		/// chosen.
		/// </summary>
		public double? TargetDeadZoneSize { get; set; } = 0.2;
		public double? TargetTagSize { get; set; } = 0.8;

		public RfidCalibration( IHaveRfid printer ) : this( printer, new NullTracer() )
		{
		}

		public RfidCalibration( IHaveRfid printer, ITrace trace )
		{
			Printer = printer;
			Module = printer.RfidModule;
			Trace = trace;
		}

		public async Task<RfidCalibrationResult> Calibrate( double stepSize, double maxDistance, int startStrength )
		{
			// Stock not at top of form is unpresented first. The antenna is moved to the first
			// tag's center before the strength sweep, and the chosen settings are applied last.
			if( CheckIfUnpresentNeeded() )
			{
				await Unpresent().ConfigureAwait( false );
			}
			//Find the offset of the first tag
			CalibrationPoint firstTag = await GetCenterOfFirstTag( stepSize ).ConfigureAwait( false );
			await Module.SetAntennaPosition( firstTag.Offset ).ConfigureAwait( false );

			RfidCalibrationResult step = new RfidCalibrationResult();
			await IterateThroughStrengths( step, startStrength, stepSize, maxDistance ).ConfigureAwait( false );

			await SetBestRfidSettings( step ).ConfigureAwait( false );

			return step;
		}

		private bool CheckIfUnpresentNeeded()
		{
			return !Printer.RfidModule.IsStockAtTopOfForm;
		}

		private async Task<CalibrationPoint> GetCenterOfFirstTag( double stepSize )
		{
			Trace.Info( "Begin find center of first tag..." );			
			CalibrationStep step = new CalibrationStep();
			await Module.MoveTagTo( EstimatedStart ).ConfigureAwait( false );
			// One read per position while the reported location is at most EstimatedEnd, moving by
			// stepSize each time; a failed move throws RfidException.
			while( Module.RelativeTagLocation <= EstimatedEnd )
			{
				step.AddPoint( CalibrationPoint.FromTags(Module.RelativeTagLocation, stepSize, await Module.ReadEpcTag( 1 ).ConfigureAwait( false )) );
				if( await Module.MoveTag(stepSize).ConfigureAwait( false ) == false )
					throw new RfidException( "Couldn't move tag while calibrating." );
			}
			if( step.Center.Offset == 0)
			{
				Trace.Info( $"No center of tag was found" );
				return null;
			}
			var center = step.Center;
			Trace.Info( $"Found Center of first tag: Offset={center.Offset}" );
			return center;
		}

		private async Task IterateThroughOffsets( CalibrationStep currentStep, double stepSize, double maxDistance )
		{
			await Module.MoveTagTo( 0 ).ConfigureAwait( false );
			int stepCount = 0;
			while( Module.RelativeTagLocation < maxDistance )
			{
				// Positions are absolute multiples of stepSize from zero, so reads fall at 0,
				// stepSize, 2·stepSize and so on until maxDistance.
				if( await Module.MoveTagTo( stepCount++ * stepSize).ConfigureAwait( false ) == false )
					throw new RfidException( "Couldn't move tag while calibrating." );
				IEnumerable<HexString> tags = await Module.ReadEpcTag( 1 ).ConfigureAwait( false );
				currentStep.AddPoint(
					CalibrationPoint.FromTags( Module.RelativeTagLocation, stepSize, tags ) );
				// Two distinct single tags are enough for DeadZone to find its end.
				if( currentStep.NumberOfTags > 1 )
				{
					return;
				}
			}
		}
	   
		private async Task IterateThroughStrengths( RfidCalibrationResult result, int startStrength, double stepSize, double maxDistance )
		{
			await TestStrengthRecursive( result, startStrength, stepSize, maxDistance ).ConfigureAwait( false );
		}

		private async Task<bool> PresentStock()
		{
			await Unpresent().ConfigureAwait( false );

			if( await Printer.RfidModule.SendPresentCommand().ConfigureAwait( false ) )
			{
				await Sleeper.Delay( 500 ).ConfigureAwait( false );
				Printer.WaitForStatus( SystemStatus.Idle, 5000, 1000 );
				return true;
			}

			return false;
		}

		private async Task<bool> ReturnToZero()
		{
			return await Module.MoveTagTo( 0 ).ConfigureAwait( false );
		}

		private async Task SetBestRfidSettings( RfidCalibrationResult result )
		{
			// A step is acceptable when its dead zone exceeds the target less the tolerance. With
			// dead zones of 0.25 at 20, 0.21 at 19 and 0.1 at 18 and a target of 0.2, strength 20
			// is used.
			IEnumerable<KeyValuePair<int, CalibrationStep>> acceptableSteps =
				result.Steps.Where( s => s.Value.DeadZone > TargetDeadZoneSize - _tolerance );

			int strengthToUse;
			CalibrationStep stepToUse;

			if( acceptableSteps.Count() == 0 )
			{
				//Didn't find any with a proper DeadZone. Use the min strength to promote small dead zones
				Trace.Verbose( "No steps with acceptable dead zones found. Use minimum strength." );

				strengthToUse = result.Steps.Min( k => k.Key );
				stepToUse = result.GetStrengthData( strengthToUse );
			}
			else
			{
				Trace.Verbose( "Steps with acceptable dead zones found. Use maximum strength checked." );

				strengthToUse = acceptableSteps.Max( k => k.Key );
				stepToUse = result.GetStrengthData( strengthToUse );
			}

            // Center throws if the chosen strength read no single tag.
            Trace.Info( $"Calibration Found, setting best values: Strength={strengthToUse} ; CenterOffset={stepToUse.Center.Offset}" );

			await Module.SetFieldStrength( strengthToUse ).ConfigureAwait( false );
			await Module.SetAntennaPosition( stepToUse.Center.Offset ).ConfigureAwait( false );

			result.CalibratedStrength = strengthToUse;
			result.CalibratedOffset = stepToUse.Center.Offset;
		}

		private async Task TestStrengthRecursive( RfidCalibrationResult result, int strength, double stepSize, double maxDistance )
		{
			Trace.Info( $"Begin Test Strength={strength}");

			if (await Module.SetFieldStrength( strength ).ConfigureAwait( false ) == false )
			{
				Trace.Warning( $"Couldn't set field strength to {strength} while calibrating." );
				throw new RfidException( $"Couldn't set field strength to {strength} while calibrating." );
			}

			var currentStep = result.AddStrengthData( strength );
            
			//Iterate through steps
			await IterateThroughOffsets( currentStep, stepSize, maxDistance ).ConfigureAwait( false );

			//Evaluate the Dead Zone. Adjust accordingly.
			int? nextStrength = null;
			// Lowering takes priority: overlap or a small dead zone lowers power by one, and only
			// otherwise does a small tag zone raise it.
			bool shouldDecreasePower = currentStep.HasOverlap
			                        || (TargetDeadZoneSize.HasValue
			                        && currentStep.DeadZone < TargetDeadZoneSize.Value - _tolerance);

			bool shouldIncreasePower = TargetTagSize.HasValue && currentStep.SingleTagZone < TargetTagSize.Value - _tolerance;

			if( shouldDecreasePower )
			{
				nextStrength = strength - 1;
			}
			else if( shouldIncreasePower )
			{
				nextStrength = strength + 1;
			}

			// Center is guarded by NumberOfTags because it throws without a single-tag read.
			Trace.Info( $"Test Strength={strength} Results: deadZone={currentStep.DeadZone} ; TagSize={currentStep.SingleTagZone} ; CenterOffset={( currentStep.NumberOfTags > 0 ? currentStep.Center.Offset.ToString() : "none" )}" );

			// Skipping tested strengths stops oscillation: if 20 lowers to 19 and 19 asks for 20,
			// the sweep ends here.
			if( nextStrength.HasValue && result.HasStrength( nextStrength.Value ) == false
									  && nextStrength >= MinStrength
									  && nextStrength <= MaxStrength )
			{
				await TestStrengthRecursive( result, nextStrength.Value, stepSize, maxDistance ).ConfigureAwait( false );
			}
		}

		private async Task<bool> Unpresent()
		{
			if( await Printer.RfidModule.SendUnpresentCommand().ConfigureAwait( false ) )
			{
				await Sleeper.Delay( 500 ).ConfigureAwait( false );
				Printer.WaitForStatus( SystemStatus.Idle, 5000, 1000 );
				return true;
			}

			return false;
		}

		/// <summary>
		/// Lets a size equal to its target count as meeting it despite floating-point error.
		/// </summary>
		private static double _tolerance = 0.00000001;
	}
}
