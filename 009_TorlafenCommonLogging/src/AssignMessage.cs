/*
 * Keeps a named value's old and new state and formats them as one change line; for example Name
 * "Size", Before 3 and After 5 give "[CHANGE] Size Changed: 3 - 5".
 */
namespace Torlafen.Common.Logging
{
    public class AssignMessage : IMessage
    {
        public AssignMessage(string name, object before, object after)
        {
            this.Name = name;
            this.Before = before;
            this.After = after;
        }

        public object After { get; }
        public object Before { get; }

        /// <summary>
        /// Built again on each read, so it shows what Before and After's ToString returns at that
        /// moment.
        /// </summary>
        public string Message =>
            $"[CHANGE] {this.Name} Changed: {AssignMessage.DataString(this.Before)} - {AssignMessage.DataString(this.After)}";

        public string Name { get; }

        public string GetMessage() => this.Message;

        /// <summary>
        /// Both a null value and a null ToString result become the text null.
        /// </summary>
        private static string DataString(object data) => data?.ToString() ?? "null";
    }
}
