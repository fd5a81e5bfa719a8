/*
 * Parses an RFID field-strength reply: the shared RfidResponse decodes and checks the raw bytes,
 * then the number after the FIELDSTRENGTH marker is extracted and cached. AntennaStrength throws
 * until StoreData has succeeded.
 */
using System;
using Torlafen.Common.Logging;

namespace Torlafen.Print.Connection.Commands
{
    public class AntennaStrengthResponse : IResponse
    {
        private int? _antennaStrength;
        private readonly RfidResponse _rfidResponse;

        public AntennaStrengthResponse(string statusMarker)
            : this(statusMarker, new NullTracer())
        { }

        public AntennaStrengthResponse(string statusMarker, ITrace trace)
        {
            _rfidResponse = new RfidResponse(statusMarker, trace);
            Trace = trace;
        }

        public int AntennaStrength => _antennaStrength ?? throw new InvalidOperationException("No data has been received.");

        public int ResponseLength => _rfidResponse.ResponseLength;

        public string StatusMarker => _rfidResponse.StatusMarker;

        private ITrace Trace { get; }

        public void StoreData(byte[] bytesRead)
        {
            _rfidResponse.StoreData(bytesRead);
            string marker = "FIELDSTRENGTH";
            int initialIndex = _rfidResponse.ResponseString.IndexOf(marker);
            if (initialIndex == -1)
                throw new FormatException("bytesRead did not contain " + marker + " value");

            // Takes the marker plus three characters and keeps the part after the equals sign, so
            // a reply containing FIELDSTRENGTH=42 yields "42"; fewer than three characters after
            // the marker make Substring throw.
            string response = _rfidResponse.ResponseString.Substring(initialIndex, marker.Length + 3).Split('=')[1];

            Trace.Info($"AntennaStrength Response = {response}");
            _antennaStrength = Convert.ToInt32(response);
        }
    }
}
