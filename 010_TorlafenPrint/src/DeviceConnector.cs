/*
 * Holds a print queue and its device connection together as one record compared by both.
 */
using Torlafen.Print.Connection;

namespace Torlafen.Print {
    public record DeviceConnector {
        /// <summary>
        /// Arguments are stored unchecked, so nulls pass through.
        /// </summary>
        public DeviceConnector(PrintQueueInstance printQueue, IConnectToDevice connection) {
            PrintQueue = printQueue;
            Connection = connection;
        }
        public PrintQueueInstance PrintQueue { get; }
        public IConnectToDevice Connection { get; }
    }
}
