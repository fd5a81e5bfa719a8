/*
 * Holds string helpers for the printer's HTTP pages. One builds a GET request, one cuts the HTML
 * part out of a raw response, and one extracts the text inside a named element.
 */
using System;
using System.Linq;
using System.Text;
using Optional;

namespace Torlafen.Print
{
    public static class HttpPage
    {
        public static string GetContentsBetweenTag(string sourceString, string tag)
        {
            // Only the first occurrence of "<tag" counts. A '/' just before its '>' marks a
            // self-closing element, which yields an empty string.
            var tagStart = sourceString.IndexOf("<" + tag);
            if(tagStart < 0) throw new FormatException("Html start tag was not found");

            sourceString = sourceString.Substring(tagStart);

            var tagEnd = sourceString.IndexOf('>');

            if(tagEnd < 0) throw new FormatException("Tag was started but never completed");

            var isSelfClosing = sourceString[tagEnd - 1] == '/';
            if(isSelfClosing)
            {
                return "";
            }

            var tagClose = sourceString.IndexOf("</" + tag + ">");
            // Without a closing tag, the contents run to the end of the input. For example,
            // "<X>AB</X>" and "<X>AB" both give AB.
            if(tagClose < 0)
            {
                tagClose = sourceString.Length;
            }

            tagEnd++;

            var len = tagClose - tagEnd;
            var contents = sourceString.Substring(tagEnd, len);

            contents = contents.Trim('\r', '\n', ' ', '\t');

            return contents;
        }

        public static Option<string> GetHtmlBody(string responseString)
        {
            // Everything before "<html", such as the status line and headers, is dropped. A
            // response with no "<html" gives None.
            var index = responseString.IndexOf("<html");
            if(index < 0) return Option.None<string>();

            responseString = responseString.Substring(index);
                
            responseString = responseString.Trim().Trim('\0').Trim();
            // A missing closing tag is appended, so a cut-off response still ends with "</html>".
            if(!responseString.Contains("</html>"))
            {
                responseString += "</html>";
            }
                
            var badChar = '\0';
            if(responseString.Contains(badChar))
            {
                responseString = responseString.Trim(badChar);
            }

            return responseString.Some();
        }

        public static byte[] GetRequestHeaderData(string relativeUrl, string hostAddress)
        {
            // The blank line after the Host header ends the request headers, and the whole request
            // is encoded as ASCII.
            var requestString = "GET " + relativeUrl + " HTTP/1.1" +
                                "\r\nHost: " + hostAddress + "\r\n\r\n";

            return Encoding.ASCII.GetBytes(requestString);
        }
    }
}
