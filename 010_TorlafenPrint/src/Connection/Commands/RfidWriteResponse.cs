/*
 * Reports whether an RFID write succeeded by searching the reply decoded by the shared
 * RfidResponse; WasWriteSuccessful throws until StoreData has parsed a reply.
 */
using System;
using Torlafen.Common.Logging;

namespace Torlafen.Print.Connection.Commands
{
    public class RfidWriteResponse : IResponse
    {
        private readonly RfidResponse _rfidResponse;
        private bool? _writeSuccessful;

        public RfidWriteResponse(string statusMarker)
            : this(statusMarker, new NullTracer())
        { }

        public RfidWriteResponse(string statusMarker, ITrace trace)
        {
            _rfidResponse = new RfidResponse(statusMarker, trace);
        }

        public bool WasWriteSuccessful => _writeSuccessful ?? throw new InvalidOperationException("No Data has been received.");

        public int ResponseLength => _rfidResponse.ResponseLength;

        public void StoreData(byte[] bytesRead)
        {
            _rfidResponse.StoreData(bytesRead);
            // WROK is checked first, so a reply holding both WROK and ERR counts as success; a
            // reply with neither throws and leaves any earlier result unchanged.
            if (_rfidResponse.ResponseString.Contains("WROK"))
                _writeSuccessful = true;
            else if (_rfidResponse.ResponseString.Contains("ERR"))
                _writeSuccessful = false;
            else
                throw new FormatException("bytesRead did not contain a valid write operation response");
        }
    }
}
