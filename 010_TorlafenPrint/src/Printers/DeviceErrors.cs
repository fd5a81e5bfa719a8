/*
 * Derives firmware error state from the printer's status. The error contract extracts the error
 * bytes from the status, those bytes are folded into one integer, and the contract casts that
 * integer to the error flag enum. Each error property reads the status again through GetStatus on
 * every access rather than storing a result.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Modules;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Utilities;
using System;
using System.Collections.Generic;

namespace Torlafen.Print.Printers
{
    /// <inheritdoc cref="IDeviceErrors"/>
    public class DeviceErrors<TStatus, TError, TCommand> : CachedStateModule<TStatus, TCommand>, IDeviceErrors
        where TStatus : struct
        where TError  : struct, Enum
        where TCommand : IPrinterCommand
    {

        /// <param name="printer">Connection interface to retrieve status.</param>
        /// <param name="contract">Status contract to retrieve status bytes.</param>
        /// <param name="trace">TraceSource to be used for logging.</param>
        public DeviceErrors(IManagedInterface<TStatus, TCommand> printer, IErrorContract<TStatus, TError> contract, ITrace trace)
            : base(printer, trace)
        {
            Contract = contract;
        }

        /// <inheritdoc/>
        public IErrorContract<TStatus, TError> Contract { get; }

        /// <inheritdoc/>
        public byte[] ErrorBytes => Contract.ErrorBytes(GetStatus());

        /// <inheritdoc/>
        public int ErrorValue => ErrorBytes.CoallesceFlags();

        /// <inheritdoc/>
        public TError ErrorFlags => Contract.CastErrors(ErrorValue);

        /// <inheritdoc/>
        public IEnumerable<TAggregateError> GetAggregateErrors<TAggregateError>()
            where TAggregateError : struct,  Enum
            => ErrorFlags.AggregateAndCastFlags<TError,TAggregateError>();

        /// <inheritdoc/>
        public string LogString()
        {
            // ErrorFlags is cast to object so both branches of the conditional share a type, and
            // it is only evaluated when an error is present.
            return $"    Error: {(HasFirmwareErrors() ? (object)ErrorFlags : "None")}\r\n";
        }

        /// <inheritdoc/>
        public bool HasFirmwareErrors()
        {
            // A combined value of zero counts as no errors; any other value counts as a firmware
            // error.
            return ErrorValue != 0;
        }
    }
}
