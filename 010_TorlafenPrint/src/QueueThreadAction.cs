/*
 * Describes one request for the print-queue worker thread. It has a title chosen through the
 * static factories, an optional argument that only Remove sets (to the job), and a state the
 * worker writes back for the waiting caller.
 */
namespace Torlafen.Print
{
    internal class QueueThreadAction
    {
        QueueThreadAction(ActionTitle title)
            : this(title, null)
        {
        }
        QueueThreadAction(ActionTitle title, object arg)
        {
            Title = title;
            Arg = arg;
        }

        public object Arg { get; }
        public ActionTitle Title { get; }
        public QueueThreadActionState ActionState { get; set; }
        public static QueueThreadAction Purge() => new QueueThreadAction(ActionTitle.Purge);
        public static QueueThreadAction Remove(SynchPrintJob job) => new QueueThreadAction(ActionTitle.Remove, job);
        public static QueueThreadAction Terminate() => new QueueThreadAction(ActionTitle.Terminate);
        public static QueueThreadAction Update() => new QueueThreadAction(ActionTitle.Update);
    }
}
