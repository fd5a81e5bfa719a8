/*
 * Checks the Zoho registration record and ZohoCreatorApi. The record builder turns the fields that
 * hold values into a form-encoded query. Its product family drilldown only accepts a printer or
 * industry of the selected family. The API tests run against a local ZohoCreatorService:
 * authenticating yields the token that adding and listing records need, and with a wrong password
 * nothing reaches the server.
 */
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml.Linq;
using Torlafen.Stubs.ZohoCreator;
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
            // The printer name matches regardless of case: lx910 selects the Label Printers family
            // and the LX910 printer.
            Assert.True(record.ProductFamily.SelectProductFamilyFromPrinter("lx910"));
            Assert.True(record.ProductFamily.SelectIndustry("Retail"));

            // Values are URL-encoded, with @ as %40 and spaces as +, and an empty field such as
            // Company is left out.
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
            // A new record starts on Label Printers, so a printer from another family is refused
            // until that family is selected.
            Assert.False(record.ProductFamily.SelectPrinter("SlideEVO"));
            Assert.False(record.ProductFamily.SelectProductFamilyFromPrinter("nothing-like-it"));
            Assert.All(new SelectionFactory().GetProductFamilies(), f => Assert.False(string.IsNullOrEmpty(f.PrinterKey + f.IndustryKey)));

            // Moving to another family drops the printer and industry of the old one.
            Assert.True(record.ProductFamily.SelectProductFamilyFromPrinter("lx910"));
            Assert.True(record.ProductFamily.SelectIndustry("Retail"));
            // Selecting a printer of another family switches the family and clears the LX910 and
            // Retail choices.
            Assert.True(record.ProductFamily.SelectProductFamilyFromPrinter("SlideEVO"));
            var query = record.BuildQueryString();
            Assert.Contains("Healthcare=SlideEVO", query);
            Assert.DoesNotContain("Label_Printer", query);
        }

        private static ZohoCreatorApi NewApi(ZohoCreatorService zoho, string password) =>
            new ZohoCreatorApi(new HttpClient()) { Email = zoho.Email, Password = password, UrlBuilder = { AccountsHost = zoho.Root, CreatorHost = zoho.Root } };

        [Fact]
        public async Task TheAccountsTokenAddsTheRecordThatTheReportLists()
        {
            using var zoho = new ZohoCreatorService(0, "registration@example.com", "local-password");
            var api = NewApi(zoho, zoho.Password);
            var record = NewRecord();
            record.SerialNumber.Value = "SN1";

            Assert.True(await api.Authenticate());
            Assert.True((await api.AddRecord(record)).Success);
            Assert.True(await api.GetData());

            // The report is fetched with the same token and parsed as XML, which confirms the
            // record the server stored.
            var report = await api.Client.GetStringAsync(api.UrlBuilder.BuildGetDataUrl("All_Registration_Details", api.AuthenticationToken));
            var listed = ProductRegistrationRecordCollection.ParseFromXml(XElement.Parse(report)).Single();
            Assert.Equal("SN1", listed.SerialNumber);
            Assert.Equal("Label Printers", listed.Product);

            // A password with query characters reaches the server as typed.
            using var other = new ZohoCreatorService(0, "registration@example.com", "p&ss+word 1");
            // The characters &, + and space must be escaped in the request for this password to
            // match.
            Assert.True(await NewApi(other, other.Password).Authenticate());
        }

        [Fact]
        public async Task AnotherAccountGetsNoTokenAndNothingIsAddedWithoutOne()
        {
            using var zoho = new ZohoCreatorService(0, "registration@example.com", "local-password");
            var api = NewApi(zoho, "wrong");

            Assert.False(await api.Authenticate());
            Assert.Null(api.AuthenticationToken);
            var result = await api.AddRecord(NewRecord());
            Assert.False(result.Success);
            // Without a token, AddRecord reports Failure first in its status list and the stub
            // stores no record.
            Assert.Equal("Failure", result.StatusList.First());
            Assert.False(await api.GetData());
            Assert.Empty(zoho.Records);
        }
    }
}
