/*
 * Gives the info page's URL and turns its raw ASCII response into a TcpInfoPage, or None when the
 * response has no HTML.
 */
using System.Text;
using Optional;

namespace Torlafen.Print
{
    public static class InfoPageDefinition
    {
        public static string RelativeUrl => "/info";

        public static Option<TcpInfoPage> ParseContent(byte[] content)
        {
            var responseString = Encoding.ASCII.GetString(content);
            var option = HttpPage.GetHtmlBody(responseString);
            return option.Map(TcpInfoPage.Parse);
        }
    }
}
