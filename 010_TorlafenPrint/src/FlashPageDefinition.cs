/*
 * Builds the URL of a numbered flash page and parses the HTTP response for it into a TcpFlashPage,
 * going through the HTML body and the FlashData element.
 */
using System;
using System.Text;
using Optional;
using Torlafen.Print.PrinterDefinitions;

namespace Torlafen.Print
{
    public static class FlashPageDefinition
    {
        /// <summary>
        /// The page number is written in uppercase hex, so page 10 gives /Flash A and 255 gives
        /// /FlashFF.
        /// </summary>
        public static string RelativeUrl(byte pageNumber) => $"/Flash{pageNumber:X}";

        public static Option<TcpFlashPage> ParseContent(byte[] content, int responseId)
        {
            string responseString = Encoding.ASCII.GetString(content);

            var option = HttpPage.GetHtmlBody(responseString);

            return option.Map(htmlBody =>
            {
                var contents = HttpPage.GetContentsBetweenTag(htmlBody, "FlashData");

                // The first nine characters of the element's contents are set aside, and only the
                // rest is parsed. Contents shorter than nine characters make Substring throw.
                var startTag = contents.Substring(0, 9);

                var tagContents = contents.Substring(9).Trim('\n', '\r', '\t', ' ');
                if(tagContents.Length < 1)
                {
                    throw new FormatException("Flash page data was not present");
                }

                var sequence = ByteSequence.Parse(tagContents);

                return new TcpFlashPage(sequence, responseId);
            });
        }
    }
}
