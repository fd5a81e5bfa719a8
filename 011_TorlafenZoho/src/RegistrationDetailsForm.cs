/*
 * Names the registration form and links it to its owning application, whose owner and view names
 * go into add-record URLs.
 */
namespace Torlafen.Zoho
{
    public class RegistrationDetailsForm : IZohoForm
    {
        internal RegistrationDetailsForm(IZohoApplication sourceView)
        {
            SourceView = sourceView;
        }

        public string FormName => "Registration_Details";
        public IZohoApplication SourceView { get; }
    }
}
