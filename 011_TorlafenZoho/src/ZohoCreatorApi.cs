/*
 * Calls the Zoho Creator API over the given HttpClient, using URLs built by ZohoUrlBuilder.
 * Authenticate must run first, because it stores the token that GetData and AddRecord put into
 * their URLs. AddRecord turns the JSON reply into a ZohoResult, while GetData reports only whether
 * the HTTP status was a success.
 */
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Torlafen.Zoho
{
    public class ZohoCreatorApi
    {

        public ZohoCreatorApi(HttpClient client)
        {
            // ServicePointManager is static, so this sets the allowed TLS versions for the whole
            // process, not just this client.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls |
                                                   SecurityProtocolType.Tls11 |
                                                   SecurityProtocolType.Tls12;
            Client = client;
        }

        public HttpClient Client { get; }
        public string AuthenticationToken { get; private set; }
        public string Email { get; set; } = "registration@example.com";
        public string Password { get; set; } = "YOUR_PASSWORD";

        public ZohoUrlBuilder UrlBuilder { get; } = new ZohoUrlBuilder();

        public async Task<bool> GetData()
        {
            var url = UrlBuilder.BuildGetDataUrl("All_Registration_Details", AuthenticationToken);

            var message = await Client.GetAsync(url);

            var responseString = await message.Content.ReadAsStringAsync();

            return message.IsSuccessStatusCode;
        }

        public async Task<ZohoResult> AddRecord(IBuildRecords record)
        {
            var url = UrlBuilder.BuildAddRecordUrl(record.SourceForm.FormName, record, AuthenticationToken);

            // The body is empty; every field value travels in the query string built from the
            // record.
            var message = await Client.PostAsync(url, new StringContent(""));

            var responseString = await message.Content.ReadAsStringAsync();
            
            return ZohoResult.ParseJson(message, responseString);
        }

        public async Task<bool> Authenticate()
        {
            var url = UrlBuilder.BuildAuthenticationUrl(Email, Password);

            var responseString = await Client.GetStringAsync(url);

            var response = HttpResponse.ParseResponseString(responseString);
            // The token is null when the reply lacks AUTHTOKEN, and later calls would then send no
            // token.
            AuthenticationToken = response.ResponseParams.TryGetValue("AUTHTOKEN", out var token) ? token : null;

            // RESULT must be present and read as true or false, in any letter case; otherwise this
            // throws KeyNotFoundException or FormatException.
            return bool.Parse(response.ResponseParams["RESULT"]);
        }
    }
}
