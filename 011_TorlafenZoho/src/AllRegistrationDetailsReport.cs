/*
 * Names the report that lists every registration record and links it back to the application that
 * creates and owns it.
 */
namespace Torlafen.Zoho
{
    public class AllRegistrationDetailsReport : IZohoReport
    {
        internal AllRegistrationDetailsReport
            (IZohoApplication sourceView)
        {
            SourceView = sourceView;
        }

        public string ReportName => "All_Registration_Details";
        public IZohoApplication SourceView { get; }
    }
}
