/*
 * Holds the fixed baud rate that ComPortApi uses when opening a port.
 */
namespace Torlafen.Print.Connections;

public class ComSettings
{
    public ComSettings(int baudRate)
    {
        BaudRate = baudRate;
    }

    public int BaudRate { get; }
}
