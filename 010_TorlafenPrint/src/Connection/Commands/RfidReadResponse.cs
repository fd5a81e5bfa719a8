/*
 * Extracts RFID tag data from a reply decoded by the shared RfidResponse: each CRLF-separated line
 * starting with H becomes one HexString. TagData throws until StoreData has run, and the list may
 * be empty.
 */
using Torlafen.Common.Logging;
using System;
using System.Collections.Generic;

namespace Torlafen.Print.Connection.Commands
{
    public class RfidReadResponse : IResponse
    {
        private List<HexString> _tagData;
        private readonly RfidResponse _rfidResponse;

        public RfidReadResponse(string statusMarker)
            : this(statusMarker, new NullTracer())
        { }

        public RfidReadResponse(string statusMarker, ITrace trace)
        {
            _rfidResponse = new RfidResponse(statusMarker, trace);
        }

        public int ResponseLength => _rfidResponse.ResponseLength;

        public List<HexString> TagData => _tagData ?? throw new InvalidOperationException("No data has been received.");

        public void StoreData(byte[] bytesRead)
        {
            _rfidResponse.StoreData(bytesRead);

            var response = _rfidResponse.ResponseString;
            var tagDataList = new List<HexString>();

            var lines = response.Split(new[] { "\r\n" }, StringSplitOptions.None);
            foreach (var line in lines)
            {
                //These lines are the tag data
                if (line.StartsWith("H"))
                {
                    // Drops only the leading H; for the line H0A1B the raw hex passed on is 0A1B.
                    tagDataList.Add(HexString.FromRawHex(line.Substring(1, line.Length - 1)));
                }
            }
            // Assigned only after every line has parsed, so a parse failure leaves any earlier tag
            // data in place.
            _tagData = tagDataList;
        }
    }
}
