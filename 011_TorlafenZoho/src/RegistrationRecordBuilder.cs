/*
 * Gathers the values of a new registration record, one query builder per form field, and turns
 * them into the query string sent with an add-record request. BuildQueryString uses reflection to
 * find every public property whose type implements IAmQueryValue. Adding a field therefore means
 * adding a property of such a type; SourceForm is not one and is skipped.
 */
using System.Collections.Generic;

namespace Torlafen.Zoho
{
    public class RegistrationRecordBuilder : IBuildRecords
    {

        public RegistrationRecordBuilder(RegistrationDetailsForm form, 
                                         IEnumerable<ProductFamily> productFamilies)
        {
            SourceForm = form;

            Address = new AddressQueryBuilder("Address");
            Comments = new StringQueryBuilder("Comments");
            Company = new StringQueryBuilder("Company");
            ReceiveEmailsOptIn = new StringQueryBuilder("Opt_In");
            Email = new StringQueryBuilder("Email");
            Name = new NameQueryBuilder("Name");
            Other = new StringQueryBuilder("Other");
            PhoneNumber = new StringQueryBuilder("Phone_Number");
            // The drilldown starts with the first of productFamilies selected, and its printer and
            // industry choices add their own form keys to the query.
            ProductFamily = new ProductFamilyDrilldownBuilder("Product", productFamilies);
            SerialNumber = new StringQueryBuilder("Serial_Number");
            Title = new StringQueryBuilder("Title");
        }

        public AddressQueryBuilder Address { get; }
        public StringQueryBuilder Comments { get; }
        public StringQueryBuilder Company { get; }
        public StringQueryBuilder ReceiveEmailsOptIn { get; }
        public StringQueryBuilder Email { get; }
        public NameQueryBuilder Name { get; }
        public StringQueryBuilder Other { get; }
        public StringQueryBuilder PhoneNumber { get; }
        public ProductFamilyDrilldownBuilder ProductFamily { get; }
        public StringQueryBuilder SerialNumber { get; }
        public IZohoForm SourceForm { get; }
        public StringQueryBuilder Title { get; }

        /// <summary>
        /// Segments are joined with &amp; in the order reflection returns the properties. A
        /// property whose value is null or whose HasValue is false is left out.
        /// </summary>
        public string BuildQueryString()
        {
            return ZohoApiUtilities.ConcatQueryStringFromProperties(this);
        }
    }
}
