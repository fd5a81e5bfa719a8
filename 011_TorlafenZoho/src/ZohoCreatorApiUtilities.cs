/*
 * Parses the key=value text returned by token creation, and builds the request URLs for the
 * accounts and Creator hosts. ZohoCreatorApi passes each builder method its parameters and the
 * stored token. The add-record URL takes its owner and application names from the record's form's
 * application, and its field values from the record's own query string.
 */
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Zoho
{
    public class HttpResponse
    {
        private HttpResponse()
        {
            ResponseParams = new Dictionary<string, string>();
        }

        public Dictionary<string, string> ResponseParams { get; }

        public static HttpResponse ParseResponseString(string responseString)
        {
            var returnValue = new HttpResponse();
            // Lines are split on \n only. Example: a reply with a comment line, a blank line and
            // RESULT=TRUE yields one entry, RESULT mapped to TRUE.
            var lines = responseString.Split('\n');

            foreach (var line in lines)
            {
                if (line == "") continue;
                if (line[0] == '#') continue;

                if (line.Contains("="))
                {
                    // Only the text between the first and second = is kept, so a=b=c stores b
                    // under a. A repeated key makes Add throw ArgumentException.
                    var parts = line.Split('=');
                    returnValue.ResponseParams.Add(parts[0], parts[1]);
                }
            }

            return returnValue;
        }
    }


    public class ZohoUrlBuilder
    {
        public string AccountsHost { get; set; } = "https://accounts.zoho.com";
        public string CreatorHost { get; set; } = "https://creator.zoho.com";

        /// <summary>
        /// Email and password are escaped so that characters such as &amp; or + stay inside their
        /// own parameter.
        /// </summary>
        public string BuildAuthenticationUrl(string emailId, string password)
        {
            return $"{AccountsHost}/apiauthtoken/nb/create?" +
                   $"SCOPE=ZohoCreator/creatorapi&EMAIL_ID={System.Uri.EscapeDataString(emailId)}&PASSWORD={System.Uri.EscapeDataString(password)}";
        }

        public string BuildGetDataUrl(string reportName, string authToken)
        {
            // Owner and application names are fixed here rather than read from an application
            // object, the reply is requested as XML, and the token is inserted as given.
            var type = "xml";
            var appLinkName = "product-registration";
            var ownerName = "sampleowner";
            var scope = "creatorapi";


            return $"{CreatorHost}/api/" +
                   $"{type}/{appLinkName}/view/{reportName}?scope={scope}&authtoken={authToken}&zc_ownername={ownerName}";
        }

        public string BuildAddRecordUrl(string reportName, IBuildRecords record, string authToken)
        {
            var type = "json";
            var appLinkName = record.SourceForm.SourceView.ViewName;
            var ownerName = record.SourceForm.SourceView.OwnerName;
            var scope = "creatorapi";

            var returnValue = $"{CreatorHost}/api/" +
                              $"{ownerName}/{type}/{appLinkName}/form/{reportName}/record/add";


            // ParseQueryString on an empty string yields a collection whose ToString URL-encodes
            // each value and joins the pairs with &.
            var queryString = System.Web.HttpUtility.ParseQueryString(string.Empty);
            queryString["scope"] = scope;
            queryString["authtoken"] = authToken;

            var appendQuery = record.BuildQueryString();
            // Example:
            // host/api/owner/json/app/form/Registration_Details/record/add?scope=creatorapi&authtoken=T&fields;
            // an empty record query leaves a trailing &.
            return returnValue + "?" + queryString + "&" + appendQuery;
        }
    }
}
