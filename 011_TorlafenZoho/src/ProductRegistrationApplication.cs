/*
 * Builds the product registration application with one form and one report, each given this
 * instance as its source view. That lets each of them reach back to OwnerName and ViewName, which
 * BuildAddRecordUrl reads through a form's SourceView to form the request path.
 */
using System.Collections.Generic;

namespace Torlafen.Zoho
{
    public class ProductRegistrationApplication : IZohoApplication
    {
        /// <summary>
        /// Internal, so code outside this assembly gets the instance from TorlafenZohoApplications.
        /// </summary>
        internal ProductRegistrationApplication()
        {
            RegistrationDetailsForm = new RegistrationDetailsForm(this);
            AllRegistrationDetailsReport = new AllRegistrationDetailsReport(this);

            Forms = new List<IZohoForm>
                        {
                            RegistrationDetailsForm
                        };

            Reports = new List<IZohoReport>
                          {
                              AllRegistrationDetailsReport
                          };
        }

        public string OwnerName => "sampleowner";
        public string ViewName => "product-registration";
        public RegistrationDetailsForm RegistrationDetailsForm { get; }
        public AllRegistrationDetailsReport AllRegistrationDetailsReport { get; }
        public IEnumerable<IZohoForm> Forms { get; }
        public IEnumerable<IZohoReport> Reports { get; }
    }
}
