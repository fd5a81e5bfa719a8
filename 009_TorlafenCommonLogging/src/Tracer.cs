/*
 * Main ITrace implementation. Every writer wraps a string in a BasicMessage, then sends it as a
 * trace event with id 1 at the matching level, then flushes the source so the line reaches its
 * listeners at once. Until AssociateSource is called, TraceSource is null and all writes are
 * silently skipped.
 */
using System.Diagnostics;

namespace Torlafen.Common.Logging
{
	public class Tracer : ITrace
	{
		#region Public Properties

        public TraceSource TraceSource { get; private set; }

        #endregion Public Properties

        #region Methods

		public void AssociateSource(TraceSource source)
		{
            // Replaces any previously associated source; passing null turns output off.
            TraceSource = source;
		}
		#endregion Methods

		#region Writers

		public void Critical(string message)
		{
            Critical(new BasicMessage(message));
        }

		public void Critical(IMessage message)
		{
			QueueMessage(TraceEventType.Critical, message);
			Flush();
		}

		public void Error(string message)
		{
			Error(new BasicMessage(message));
		}

		public void Error(IMessage message)
		{
			QueueMessage(TraceEventType.Error, message);
			Flush();
		}

		public void Info(string message)
		{
			Info(new BasicMessage(message));
		}

		public void Info(IMessage message)
		{
			QueueMessage(TraceEventType.Information, message);
			Flush();
		}

		public void Verbose(string message)
		{
			Verbose(new BasicMessage(message));
		}

		public void Verbose(IMessage message)
		{
			QueueMessage(TraceEventType.Verbose, message);
			Flush();
		}

		public void Warning(string message)
		{
			Warning(new BasicMessage(message));
		}

		public void Warning(IMessage message)
		{
			QueueMessage(TraceEventType.Warning, message);
			Flush();
		}

        private void Flush()
        {
            TraceSource?.Flush();
        }

		/// <summary>
		/// Overridable hook for reformatting message text before it is traced.
		/// </summary>
		protected virtual string GetMessageString(IMessage message)
		{
			return message.GetMessage();
		}

		private void QueueMessage(TraceEventType level, IMessage message)
		{
            // A null message string is sent as empty text. A null IMessage itself would throw in
            // GetMessageString.
            TraceSource?.TraceEvent(level, 1, GetMessageString(message) ?? "");
		}

		#endregion Writers
	}
}
