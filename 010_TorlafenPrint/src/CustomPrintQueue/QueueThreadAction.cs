/*
 * Describes one request passed from a caller to the print queue thread: what to do, an optional
 * argument, and the outcome the thread writes back. Both constructors are private, so instances
 * come only from the static factories. Only Remove carries an argument, which is the job to
 * cancel. The caller stores the action, signals the thread, and reads ActionState once the thread
 * signals that it has finished.
 */
namespace Torlafen.Print.CustomPrintQueue;

/// <summary>
/// Class that represents an action for the SynchPrintQueue thread to do.
/// </summary>
internal class QueueThreadAction
{
    /// <summary>
    /// Prevent creation.
    /// </summary>
    /// <param name="title">The type of action to do.</param>
    private QueueThreadAction(ActionTitle title) : this(title, null)
    {
    }

    /// <summary>
    /// Prevent creation
    /// </summary>
    /// <param name="title">The type of action to do.</param>
    /// <param name="arg">The argument to action.</param>
    private QueueThreadAction(ActionTitle title, object arg)
    {
        this.Title = title;
        this.Arg = arg;
    }

    /// <summary>
    /// Gets the argument of the action, null if it has none.
    /// </summary>
    public object Arg { get; }

    /// <summary>
    /// Gets the title of the action.
    /// </summary>
    public ActionTitle Title { get; }

    /// <summary>
    /// Gets or sets a value indicating whether or not the action has been successfully thread.
    /// </summary>
    public QueueThreadActionState ActionState { get; set; }

    /// <summary>
    /// Create a purge action
    /// </summary>
    /// <returns>A new QueuThreadAction instance representing a purge.</returns>
    public static QueueThreadAction Purge()
    {
        return new QueueThreadAction(ActionTitle.Purge);
    }

    /// <summary>
    /// Create a cancel job
    /// </summary>
    /// <param name="job">The job to cancel.</param>
    /// <returns>A new QueThreadAction instance representing a remove.</returns>
    public static QueueThreadAction Remove(SynchPrintJob job)
    {
        // The job is stored as object and cast back to SynchPrintJob with as on the queue thread.
        return new QueueThreadAction(ActionTitle.Remove, job);
    }

    /// <summary>
    /// Create a termination action.
    /// </summary>
    /// <returns>A new QueueThreadAction indicating a termination.</returns>
    public static QueueThreadAction Terminate()
    {
        return new QueueThreadAction(ActionTitle.Terminate);
    }

    /// <summary>
    /// Create an update action.
    /// </summary>
    /// <returns>A new QueueThreadAction indicating an update.</returns>
    public static QueueThreadAction Update()
    {
        // Update is also the action the queue holds before any request arrives.
        return new QueueThreadAction(ActionTitle.Update);
    }
}
