/*
 * Names of INI settings; RFID_ENABLED is the only key.
 */
namespace Torlafen.Print
{
    public enum IniValue
    {
        RFID_ENABLED,
    }
}
