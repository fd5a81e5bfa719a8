/*
 * Reads firmware error bytes from status through a contract, folds them into one integer and casts
 * that to an error flags enum. Every property recomputes from the current status. Aggregate errors
 * are derived from the flags through a mapping extension, and LogString formats the flags with
 * their hex value.
 */
using System;
using System.Collections.Generic;
using Torlafen.Common.Logging;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.Modules.Errors
{
    public class DeviceErrors<TStatus, TError, TCommand> : CachedStateModule<TStatus, TCommand>, IDeviceErrors
        where TError : struct, Enum
        where TCommand : IPrinterCommand
    {
        public DeviceErrors(IManagedInterface<TStatus, TCommand> printer, IErrorContract<TStatus, TError> contract, ITrace trace) : base(printer, trace)
        {
            this.Contract = contract;
        }

        public IErrorContract<TStatus, TError> Contract { get; }

        public byte[] ErrorBytes  => this.Contract.ErrorBytes(this.GetStatus());
        public TError ErrorFlags  => this.Contract.CastErrors(this.ErrorValue);
        /// <summary>
        /// CoallesceFlags turns the contract's bytes into the single int that HasFirmwareErrors and
        /// LogString use; zero means no error.
        /// </summary>
        public int    ErrorValue  => this.ErrorBytes.CoallesceFlags();

        public IEnumerable<TAggregateError> GetAggregateErrors<TAggregateError>() where TAggregateError : struct, Enum
        {
            return this.ErrorFlags.AggregateAndCastFlags<TError, TAggregateError>(default(TError));
        }

        public bool HasFirmwareErrors()
        {
            return this.ErrorValue != 0;
        }

        public string LogString()
        {
            // The x2 format pads to at least two hex digits, so 5 prints as 05.
            return "Error -" +
                   $" [Value: {this.ErrorFlags}]" +
                   $" [Hex: {this.ErrorValue:x2}]";
        }
    }
}
