/*
 * Process-wide singleton that forwards every ITrace call to one private Tracer. Code sharing
 * Instance therefore shares a single associated TraceSource. The private constructor keeps
 * Instance as the only object. AssociateSource on it changes output for all callers.
 */
using System.Diagnostics;

namespace Torlafen.Common.Logging
{
	public class TracerST : ITrace
	{
		#region Constructors

		private TracerST()
		{
		}

		#endregion Constructors

		#region Public properties

		/// <summary>
		/// Created once when the type is first used.
		/// </summary>
		public static TracerST Instance { get; } = new TracerST();

		/// <summary>
		/// Reads through to the inner Tracer, so it stays null until AssociateSource has been
		/// called.
		/// </summary>
		public TraceSource TraceSource => Tracer.TraceSource;

		#endregion Public properties

		#region private properties

		private ITrace Tracer { get; } = new Tracer();

		#endregion private properties

		#region Methods

		public void AssociateSource(TraceSource source)
		{
			Tracer.AssociateSource(source);
		}

		#endregion Methods

		#region Writers

		public void Critical(string message)
		{
			Tracer.Critical(message);
		}

		public void Critical(IMessage message)
		{
			Tracer.Critical(message);
		}

		public void Error(string message)
		{
			Tracer.Error(message);
		}

		public void Error(IMessage message)
		{
			Tracer.Error(message);
		}

		public void Info(string message)
		{
			Tracer.Info(message);
		}

		public void Info(IMessage message)
		{
			Tracer.Info(message);
		}

		public void Verbose(string message)
		{
			Tracer.Verbose(message);
		}

		public void Verbose(IMessage message)
		{
			Tracer.Verbose(message);
		}

		public void Warning(string message)
		{
			Tracer.Warning(message);
		}

		public void Warning(IMessage message)
		{
			Tracer.Warning(message);
		}

		#endregion Writers
	}
}
