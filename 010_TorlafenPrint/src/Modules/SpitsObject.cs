using System;
using System.Collections.Generic;

namespace Torlafen.Print.Modules
{
	/// <summary>
	/// Models the returned value from the new Spits Counter system
	/// </summary>
	public class SpitsObject
	{
		public SpitsObject( long cyan, long magenta, long yellow )
		{
			Cyan = cyan;
			Magenta = magenta;
			Yellow = yellow;
		}

		/// <summary>
		/// Gets the number of cyan spits
		/// </summary>
		public long Cyan { get; }

		/// <summary>
		/// Gets the number of magenta spits
		/// </summary>
		public long Magenta { get; }

		/// <summary>
		/// Gets the number of spits for the most used color
		/// </summary>
		public long Maximum => Math.Max( Cyan, Math.Max( Magenta, Yellow ) );

		/// <summary>
		/// Gets the number of spits for the least used color
		/// </summary>
		public long Minimum => Math.Min( Cyan, Math.Min( Magenta, Yellow ) );

		/// <summary>
		/// Gets the number of yello spits
		/// </summary>
		public long Yellow { get; }

		/// <summary>
		/// Implements the subtraction operation between objects.
		/// </summary>
		/// <param name="left">A spits counter object</param>
		/// <param name="right">A spits counter object</param>
		/// <returns>Returns a new object with the difference of each value</returns>
		public static SpitsObject operator -( SpitsObject left, SpitsObject right)
		{
			return new SpitsObject( left.Cyan - right.Cyan, left.Magenta - right.Magenta, left.Yellow - right.Yellow );
		}

		/// <summary>
		/// Implements the average operation between magenta, yellow, and cyan counters.
		/// </summary>
		/// <param name="left">A spits counter object</param>
		/// <param name="right">An integer value</param>
		/// <returns>Returns a new object with the average result of each value</returns>
		public static SpitsObject operator /( SpitsObject left, int right )
		{
			return new SpitsObject( left.Cyan / right, left.Magenta / right, left.Yellow / right );
		}

		/// <summary>
		/// Implements the addition operation between objects.
		/// </summary>
		/// <param name="left">A spits counter object</param>
		/// <param name="right">A spits counter object</param>
		/// <returns>Returns a new object with the summation of each value</returns>
		public static SpitsObject operator +( SpitsObject left, SpitsObject right )
		{
			return new SpitsObject( left.Cyan + right.Cyan, left.Magenta + right.Magenta, left.Yellow + right.Yellow );
		}

		/// <summary>
		/// Returns a SpitsObject with the parsed CMY values in the string given.
		/// </summary>
		/// <param name="toParseFrom">Takes the string in the form of a list containing three unsigned longs separated by commas enclosed in square brackets.</param>
		/// <returns>Returns a new SpitsObject with the parsed values</returns>
		public static SpitsObject Parse( string toParseFrom )
		{
			if ( toParseFrom[0] != '[' )
				throw new FormatException();
			if ( toParseFrom[ toParseFrom.Length - 1] != ']' )
				throw new FormatException();

			IList<string> splitString = toParseFrom.Remove( toParseFrom.Length - 1, 1).Remove( 0, 1 ).Split( ',' );
			if ( splitString.Count != 3)
				throw new FormatException();

			long cyanSpits = long.Parse( splitString[0] );
			long magentaSpits = long.Parse( splitString[ 1 ] );
			long yellowSpits = long.Parse( splitString[ 2 ] );

			return new SpitsObject( cyanSpits, magentaSpits, yellowSpits );
		}

		public override bool Equals(object obj)
		{
			if ( obj is SpitsObject objAsOther )
				return Cyan == objAsOther.Cyan && Magenta == objAsOther.Magenta && Yellow == objAsOther.Yellow;
			else
				return false;
		}

		public override int GetHashCode()
		{
			var hashCode = 91526699;
			hashCode = hashCode * -1521134295 + Cyan.GetHashCode();
			hashCode = hashCode * -1521134295 + Magenta.GetHashCode();
			hashCode = hashCode * -1521134295 + Yellow.GetHashCode();
			return hashCode;
		}

		/// <summary>
		/// Provides a very specific string format that can be used to restore a SpitsObject via parse
		/// </summary>
		/// <returns>The string version of this object</returns>
		public override string ToString()
		{
			return $"[{Cyan},{Magenta},{Yellow}]";
		}
	}
}
