using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Mock.Status
{
    public class MockRfidStatus : IRfidStatus
    {
        int IRfidStatus.RfidAntennaPosition => throw new System.NotSupportedException();

        bool IRfidStatus.IsStockAtTopOfForm => throw new System.NotSupportedException();

        bool IRfidStatus.IsStockFed => throw new System.NotSupportedException();

        bool IRfidStatus.IsPaperPresented => throw new System.NotSupportedException();
    }
}
