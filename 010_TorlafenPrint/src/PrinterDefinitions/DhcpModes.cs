/*
 * Names the three DHCP settings as the values 0x00, 0x01 and 0x02.
 */
namespace Torlafen.Print.PrinterDefinitions
{
    public enum DhcpModes
    {
        Disabled = 0x00,
        DynamicIp = 0x01,
        StaticIp = 0x02
    };
}
