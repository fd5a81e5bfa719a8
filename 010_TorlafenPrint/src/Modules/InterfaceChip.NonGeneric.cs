/*
 * Derives the interface chip's firmware version from a numeric status value. The value is
 * formatted as four hex digits, and the first and last two digits become the major and minor
 * parts.
 */
using System;
using System.Linq;
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Modules
{
    public class InterfaceChip
    {
        internal InterfaceChip(ISTM32Status status, ISendCommands connection)
        {
            Status = status;
            Connection = connection;
        }

        private ISendCommands Connection { get; }

        private ISTM32Status Status { get; }

        #region IInterfaceChip

        public Version FirmwareVersion
        {
            get
            {
                var hexValue = Status.STM32Version.ToString("X4").ToLower();

                // backwards compatibility for any chips that incorrectly return decimal only
                if (hexValue.All(char.IsDigit))
                {
                    return new Version(hexValue.Insert(2, "."));
                }
                
                // Otherwise each pair is parsed as hex. For example, 0x01A3 gives "01a3", so major
                // is 0x01 = 1 and minor is 0xa3 = 163, giving 1.163.
                var majorNibble = hexValue.Substring(0, 2);
                var minorNibble = hexValue.Substring(2, 2);
                
                return new Version(Convert.ToUInt16(majorNibble, 16), Convert.ToUInt16(minorNibble, 16));
            }
        }

        #endregion
    }
}
