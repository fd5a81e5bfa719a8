using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Mock.Status
{
    public class MockStm32Status : ISTM32Status
    {
        public ushort STM32Version { get; set; }
    }
}
