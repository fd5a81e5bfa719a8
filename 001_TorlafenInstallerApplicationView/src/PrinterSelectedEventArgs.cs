/*
 * Event data carrying one PrinterModel, set in the constructor and read-only afterwards.
 */
using System;

namespace Torlafen.Installer.Application.ViewModel
{
    public sealed class PrinterSelectedEventArgs : EventArgs
    {
        public PrinterSelectedEventArgs(PrinterModel printer)
        {
            Printer = printer;
        }

        public PrinterModel Printer { get; }
    }
}
