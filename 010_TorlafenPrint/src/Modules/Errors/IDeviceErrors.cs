/*
 * Exposes raw error bytes alongside an aggregate view whose enum type the caller chooses,
 * constrained to enum structs.
 */
using System;
using System.Collections.Generic;

namespace Torlafen.Print.Modules.Errors
{
    public interface IDeviceErrors
    {
        byte[] ErrorBytes { get; }

        IEnumerable<TAggregateError> GetAggregateErrors<TAggregateError>() where TAggregateError : struct, Enum;
        bool HasFirmwareErrors();
        string LogString();
    }
}
