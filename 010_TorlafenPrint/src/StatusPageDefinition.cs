/*
 * Gives the status page's URL and extracts raw status bytes from its response. The HTML body is
 * parsed as XML, the text of html/body/RawStatus is read, and ByteUtilities turns that text into a
 * byte array.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Optional;
using Torlafen.Print.Connection;
using Torlafen.Print.Utilities;

namespace Torlafen.Print
{
    public static class StatusPageDefinition
    {
        public static string RelativeUrl => "/status";
        
        /// <summary>
        /// None means only that the response held no "&lt;html". Any parse failure throws
        /// ConnectionErrorException instead.
        /// </summary>
        public static Option<byte[]> ParseContent(byte[] content)
        {
            var httpString = Encoding.ASCII.GetString(content);

            var option = HttpPage.GetHtmlBody(httpString);

            return option.Map(html =>
            {
                var rawString = ParseByteStringFromStatusHtml(html);
                
                return ParseBytesFromString(rawString);
            });
        }

        private static byte[] ParseBytesFromString(string byteString)
        {
            try
            {
                var bytes = ByteUtilities.ParseByteList(byteString);
                return bytes.ToArray();
            }
            catch(Exception e)
            {
                throw new ConnectionErrorException("Failed to parse bytes from given http string.", e);
            }
        }

        private static string ParseByteStringFromStatusHtml(string responseString)
        {
            try
            {
                // XDocument requires well-formed XML, and a missing element makes the Element
                // chain hit null. Both cases land in the catch and are rethrown as
                // ConnectionErrorException.
                var htmlDocument = XDocument.Parse(responseString);

                return htmlDocument
                       .Element("html")
                       .Element("body")
                       .Element("RawStatus")
                       .Value;
            }
            catch (Exception e)
            {
                throw new ConnectionErrorException("Failed to parse HTTP document in status request.", e);
            }
        }
    }
}
