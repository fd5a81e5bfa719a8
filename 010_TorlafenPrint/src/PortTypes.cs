/*
 * Kinds of connection a device can use, numbered in declaration order.
 */
namespace Torlafen.Print {
    public enum PortTypes {
        USB,
        TCP_IP,
        NotHandled,
        InternetPrintProvider,
        PTNet,
        SerialPort,
        Proxy,
    }
}
