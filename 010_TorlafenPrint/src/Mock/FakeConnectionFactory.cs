/*
 * Ignores the given queue and trace and returns a new fake connection per call.
 */
namespace Torlafen.Print.Mock
{
    class FakeConnectionFactory : IConnectionFactory
    {
        public Connection.IConnectToDevice CreateBytesConnectionStrategy(PrintQueueInstance systemPrinter, Common.Logging.ITrace trace)
        {
            return new FakeConnectionStrategy();
        }
    }
}
