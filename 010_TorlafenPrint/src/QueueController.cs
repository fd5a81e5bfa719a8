using Torlafen.Common.Logging;
using Torlafen.Print.Printers;

using System;

namespace Torlafen.Print
{
	/// <summary>
	/// Provides operations relating to queue and job management.
	/// </summary>
	public interface IQueueController
	{
		/// <summary>
		/// Immediately cancels, but does not remove, all jobs in the currently waiting
		/// print queues.
		/// </summary>
		/// <returns><see langword="true"/> on success, <see langword="false"/> on failure.</returns>
		bool CancelAllJobs();

		/// <summary>
		/// Gets the current state of this queue controller
		/// </summary>
		/// <returns>The queue state</returns>
		PrintQueueState GetState();
	}

	/// <remarks>Obsolete</remarks>
	internal enum ActionTitle
	{
		Terminate = 0,
		Update = 1,
		Remove = 2,
		Purge = 3
	}

	/// <remarks>Obsolete</remarks>
	public enum QueueThreadActionState
	{
		InProgress,
		Success,
		Fail
	}
}
