using System;
using Torlafen.Print.Connection.Status;
using Torlafen.Print.PrinterDefinitions.LX500;
namespace Torlafen.Print.Printers.LX500Definitions
{
    /// <summary>
    /// Implements all firmware status and commands on the RX500 printer.
    /// </summary>
    public class RX500Contract : StatusContractLX500, IRfidStatus<LX500Status, LX500ByteCommand>
    {
        /// <summary>
        /// Gets the antenna position.
        /// </summary>
        public int RfidAntennaPosition(LX500Status status) => Convert.ToInt32(status.RfidAntennaPosition);

        /// <summary>
        /// Gets a bool indicating whether paper is presented (stuck out).
        /// </summary>
        public bool IsPaperPresented(LX500Status status) => status.PaperPresentFlag.HasFlag(MediaStatusLX500.PaperPresented);

        /// <summary>
        /// Gets a bool indicating whether paper is at the top-of-form.
        /// </summary>
        public bool IsStockAtTopOfForm(LX500Status status) => status.PaperPresentFlag.HasFlag(MediaStatusLX500.PaperAtTOF);

        /// <summary>
        /// Gets a bool indicating whether paper is on the printer.
        /// </summary>
        public bool IsStockFed(LX500Status status) => status.PaperPresentFlag.HasFlag(MediaStatusLX500.PaperIn);
    }    
}
