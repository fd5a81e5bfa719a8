using System.Linq;
using System.Threading.Tasks;
using Torlafen.Zoho;
using Xunit;

namespace Torlafen.Tests.Zoho
{
    public class ZohoTests
    {
        private static RegistrationRecordBuilder NewRecord() =>
            new RegistrationRecordBuilder(TorlafenZohoApplications.ProductRegistrations.RegistrationDetailsForm,
                new SelectionFactory().GetProductFamilies());

        [Fact]
        public void ARecordBuildsItsQueryFromTheFieldsThatHaveValues()
        {
            var record = NewRecord();
            record.Email.Value = "a@b.example";
            record.Name.First.Value = "Ann";
            record.Name.Last.Value = "Lee";
            Assert.True(record.ProductFamily.SelectProductFamilyFromPrinter("lx910"));
            Assert.True(record.ProductFamily.SelectIndustry("Retail"));

            var query = record.BuildQueryString();

            Assert.Contains("Email=a%40b.example", query);
            Assert.Contains("Name.first_name=Ann&Name.last_name=Lee", query);
            Assert.Contains("Product=Label+Printers", query);
            Assert.Contains("Label_Printers=LX910", query);
            Assert.Contains("Label_Printer_Industry=Retail", query);
            Assert.DoesNotContain("Company=", query);
        }

        [Fact]
        public void TheDrilldownRefusesChoicesOutsideTheSelectedFamily()
        {
            var record = NewRecord();
            Assert.Equal("Label Printers", record.ProductFamily.SelectedProductFamily.ProductFamilyName);
            Assert.False(record.ProductFamily.SelectPrinter("SlideEVO"));
            Assert.False(record.ProductFamily.SelectProductFamilyFromPrinter("nothing-like-it"));
            Assert.All(new SelectionFactory().GetProductFamilies(), f => Assert.False(string.IsNullOrEmpty(f.PrinterKey + f.IndustryKey)));
        }

        [Fact]
        public async Task AddRecordPostsTheRecordToItsFormAndReadsTheStatus()
        {
            using var server = new LoopbackHttpServer(r => LoopbackHttpServer.Text(
                "{\"formname\":[\"Registration_Details\",{\"operation\":[\"add\",{\"values\":{},\"status\":\"Success\"}]}]}"));
            var api = new ZohoCreatorApi(server.NewClient());
            var record = NewRecord();
            record.SerialNumber.Value = "SN1";

            var result = await api.AddRecord(record);

            Assert.True(result.Success);
            var request = server.Requests.Single();
            Assert.StartsWith("POST /api/sampleowner/json/product-registration/form/Registration_Details/record/add?scope=creatorapi", request);
            Assert.Contains("Serial_Number=SN1", request);
        }

        [Fact]
        public async Task AuthenticateReadsTheResultLine()
        {
            using var server = new LoopbackHttpServer(r => LoopbackHttpServer.Text("#comment\nAUTHTOKEN=abc\nRESULT=TRUE\n"));
            var api = new ZohoCreatorApi(server.NewClient());

            Assert.True(await api.Authenticate());
            Assert.StartsWith("GET /apiauthtoken/nb/create?SCOPE=ZohoCreator/creatorapi", server.Requests.Single());
        }
    }
}
