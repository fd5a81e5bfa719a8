/*
 * Wraps an API reply together with its raw text and, for JSON replies, the parsed status.
 * ParseJson reads the status string of the add operation, splits it into a list and sets Success.
 * ParseXml only stores the content, so StatusList stays null and Success stays false.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Torlafen.Zoho
{
    public class ZohoResult
    {
        private ZohoResult(HttpResponseMessage http, string readContent)
        {
            HttpResponse = http;
            ReadContent = readContent;
        }

        public HttpResponseMessage HttpResponse { get; }
        public string ReadContent { get; }

        public IEnumerable<string> StatusList { get; private set; }
        public bool Success { get; private set; }

        public static ZohoResult ParseXml(HttpResponseMessage http, string xmlContent)
        {
            return new ZohoResult(http, xmlContent);
        }

        public static ZohoResult ParseJson(HttpResponseMessage http, string jsonContent)
        {
            using (var sr = new StringReader(jsonContent))
            {
                using (var reader = new JsonTextReader(sr))
                {
                    var json = JObject.Load(reader);
                    // Takes the second child of the formname token, then the second child of its
                    // operation token; a reply without that nesting makes this throw.
                    var status = json["formname"].ElementAt(1)["operation"].ElementAt(1);
                    var values = status["values"];
                    var returnStatus = (string) status["status"];
                       // Example: "Success, Record added" gives the entries Success and Record
                       // added. Select is lazy, so the split is redone each time StatusList is
                       // enumerated.
                       var splitStatus = returnStatus.Split(',').Select(s => s.Trim());

                    var returnValue = new ZohoResult(http, jsonContent);

                    returnValue.StatusList = splitStatus;
                    // Requires both a success HTTP status and a first status entry exactly equal
                    // to Success, compared case-sensitively.
                    returnValue.Success = http.IsSuccessStatusCode &&
                                          returnValue.StatusList.ElementAt(0).Equals("Success");
                    return returnValue;
                }
            }
        }
    }
}
