/*
 * Decodes a raw RFID reply into ASCII text and checks that it carries the expected status marker;
 * the read, write and field-strength responses wrap this class and parse ResponseString further.
 * ResponseLength is fixed at 300.
 */
using Torlafen.Common.Logging;
using System;
using System.Linq;
using System.Text;

namespace Torlafen.Print.Connection.Commands
{
    public class RfidResponse : IResponse
    {
        private string _responseString = null;

        public RfidResponse(string statusMarker)
            : this(statusMarker, new NullTracer())
        { }

        public RfidResponse(string statusMarker, ITrace trace)
        {
            StatusMarker = statusMarker;
            Trace = trace;
        }

        public int ResponseLength => 300;

        public string ResponseString => _responseString ?? throw new InvalidOperationException();

        public string StatusMarker { get; }

        protected ITrace Trace { get; }

        public void StoreData(byte[] bytesRead)
        {
            if (bytesRead.Length <= 6) throw new ArgumentException("bytesRead must be longer than 6 bytes.");
            // Skips four leading bytes and decodes the length minus six, dropping two trailing
            // bytes; a 10-byte reply gives the four characters from indexes 4 to 7.
            string value = Encoding.ASCII.GetString(bytesRead.Skip(4).ToArray(), 0, bytesRead.Length - 6);

            if (!value.Contains(StatusMarker))
                throw new ArgumentException("bytesRead did not contain status marker: " + StatusMarker);

            _responseString = value;
            Trace.Verbose($"Rfid Response = {_responseString}");
        }
    }
}
