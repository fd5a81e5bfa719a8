/*
 * Gives tests an alignment status whose offsets and scan settings are plain read-write properties
 * with no link between them, so any value assigned is read back unchanged.
 */
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Mock.Status
{
	/// <summary>
	/// Provides an alignment status that only supplies getters
	/// </summary>
	public class MockAlignmentStatus : IAlignmentStatus
	{
		public MockAlignmentStatus() 
		{
		}

		/// <summary>
		/// The user offsets are sbyte, holding -128 to 127; putting an int outside that range into
		/// one needs an explicit cast, which wraps in an unchecked context, for example 200 becomes
		/// -56.
		/// </summary>
		public sbyte CutterOffset { get; set; }
		/// <summary>
		/// The factory offsets are ushort, 0 to 65535, unlike the signed user offsets.
		/// </summary>
		public ushort FactoryCutterOffset { get; set; }
		public ushort FactoryHorzOffset { get; set; }
		public ushort FactoryPresentOffset { get; set; }
		public ushort FactoryTOFOffset { get; set; }
		public sbyte HorzOffset { get; set; }
		public sbyte PresentOffset { get; set; }
		public bool ScanEnabled { get; set; }
		/// <summary>
		/// A plain int with no bound; setting ScanEnabled does not change it, and it does not
		/// change ScanEnabled.
		/// </summary>
		public int ScanSkipCount { get; set; }
		public sbyte TOFOffset { get; set; }

		public byte[] SetCutterOffsetCommand( int cutterOffset )
		{
			throw new System.NotImplementedException();
		}

		public byte[] SetFactoryCutterOffsetCommand( int cutterOffset )
		{
			throw new System.NotImplementedException();
		}

		public byte[] SetFactoryHorizontalOffsetCommand( int horizontalOffset )
		{
			throw new System.NotImplementedException();
		}

		public byte[] SetFactoryPresentOffsetCommand( int presentOffset )
		{
			throw new System.NotImplementedException();
		}

		public byte[] SetFactoryTofOffsetCommand( int topOfFormOffset )
		{
			throw new System.NotImplementedException();
		}

		public byte[] SetHorizontalOffsetCommand( int horizontalOffset )
		{
			throw new System.NotImplementedException();
		}

		public byte[] SetHorizontalScanEnabledCommand( bool enabled )
		{
			throw new System.NotImplementedException();
		}

		public byte[] SetHorizontalScanSkipCountCommand( int count )
		{
			throw new System.NotImplementedException();
		}

		public byte[] SetPresentOffsetCommand( int presentOffset )
		{
			throw new System.NotImplementedException();
		}

		public byte[] SetTofOffsetCommand( int topOfFormOffset )
		{
			throw new System.NotImplementedException();
		}
	}
}
