/*
 * Query builders for compound form fields, each implementing IAmQueryValue so ZohoApiUtilities can
 * fold it into a record's query string. The address and name builders derive one sub-key per part
 * from the field key, for example Address.district_city. ProductFamilyDrilldownBuilder keeps a
 * chosen family and, within it, a chosen printer and industry. Each choice is its own builder,
 * keyed by the family's field names, and switching family clears the printer and industry choices.
 */
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Zoho
{
    public class AddressQueryBuilder : IAmQueryValue
    {
        public AddressQueryBuilder(string key)
        {
            Key = key;
            Line1 = new StringQueryBuilder(Key + ".address_line_1");
            Line2 = new StringQueryBuilder(Key + ".address_line_2");
            DistrictCity = new StringQueryBuilder(Key + ".district_city");
            StateProvince = new StringQueryBuilder(Key + ".state_province");
            PostalCode = new StringQueryBuilder(Key + ".postal_Code");
            Country = new StringQueryBuilder(Key + ".country");
        }

        public string Key { get; }
        /// <summary>
        /// Always true, so the address segment is always requested; which lines appear depends on
        /// each line's own HasValue.
        /// </summary>
        public bool HasValue => true;
        public StringQueryBuilder Line1 { get; }
        public StringQueryBuilder Line2 { get; }
        public StringQueryBuilder DistrictCity { get; }
        public StringQueryBuilder StateProvince { get; }
        public StringQueryBuilder PostalCode { get; }
        public StringQueryBuilder Country { get; }

        /// <summary>
        /// Reflects over this class's properties, so the six line builders are joined in reflection
        /// order and Key, being a string, is skipped.
        /// </summary>
        public string GetQuerySegment()
        {
            return ZohoApiUtilities.ConcatQueryStringFromProperties(this);
        }
    }

    public class NameQueryBuilder : IAmQueryValue
    {
        public NameQueryBuilder(string key)
        {
            Key = key;
            First = new StringQueryBuilder(Key + ".first_name");
            Last = new StringQueryBuilder(Key + ".last_name");
        }

        public bool HasValue => true;

        public string Key { get; }
        public StringQueryBuilder First { get; }
        public StringQueryBuilder Last { get; }

        public string GetQuerySegment()
        {
            // Unlike the address, both parts are always written, joined by a single &.
            return First.GetQuerySegment() + "&" + Last.GetQuerySegment();
        }
    }

    public class ProductFamilyDrilldownBuilder : IAmQueryValue
    {
        public bool HasValue { get; } = true;

        public ProductFamilyDrilldownBuilder(string key, IEnumerable<ProductFamily> families)
        {
            Key = key;
            ProductSelection = families;

            // This must exist before the first selection, because SelectProductFamily writes the
            // chosen family's name into its Value.
            SelectedProductFamilyBuilder = new StringQueryBuilder(key);

            // Starts on the first family; with no families, SelectProductFamily receives null and
            // returns false, so nothing is selected.
            SelectProductFamily(ProductSelection.FirstOrDefault());
        }

        public string Key { get; }
        public IEnumerable<string> IndustrySelection => SelectedProductFamily?.IndustrySelection;
        public IEnumerable<string> PrinterSelection => SelectedProductFamily?.PrinterSelection;
        public IEnumerable<ProductFamily> ProductSelection { get; }
        public StringQueryBuilder SelectedIndustry { get; private set; }
        public StringQueryBuilder SelectedPrinter { get; private set; }

        public ProductFamily SelectedProductFamily { get; private set; }
        public StringQueryBuilder SelectedProductFamilyBuilder { get; }

        public string GetQuerySegment()
        {
            // Covers SelectedIndustry, SelectedPrinter and SelectedProductFamilyBuilder; an
            // industry or printer that is still null is skipped.
            return ZohoApiUtilities.ConcatQueryStringFromProperties(this);
        }

        /// <summary>
        /// Accepts only an industry listed by the selected family, and keys the new builder with
        /// that family's IndustryKey. The same industry text can therefore go to a different field
        /// in each family.
        /// </summary>
        public bool SelectIndustry(string industry)
        {
            if (IndustrySelection?.Contains(industry) ?? industry == null)
            {
                SelectedIndustry = new StringQueryBuilder(SelectedProductFamily.IndustryKey) {Value = industry};
                return true;
            }
            return false;
        }

        /// <summary>
        /// Searches families in order, and the printers within each in order, case-insensitively,
        /// for the first listed printer containing the given text. Example: abc matches a listed
        /// printer named XABC-1, which is then selected under its full listed name.
        /// </summary>
        public bool SelectProductFamilyFromPrinter(string printer)
        {
            foreach (var family in ProductSelection)
            {
                foreach (var productPrinter in family.PrinterSelection)
                {
                    if (productPrinter.ToLower().Contains(printer.ToLower()))
                    {
                        // Must come before SelectPrinter, which checks the selected family's list;
                        // switching family also clears the printer, so the reverse order would
                        // lose it.
                        SelectProductFamily(family);
                        SelectPrinter(productPrinter);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Works like SelectIndustry, but uses the printer list and PrinterKey. A printer that is
        /// not listed leaves the previous choice in place and returns false.
        /// </summary>
        public bool SelectPrinter(string printer)
        {
            if (PrinterSelection?.Contains(printer) ?? printer == null)
            {
                SelectedPrinter = new StringQueryBuilder(SelectedProductFamily.PrinterKey) {Value = printer};
                return true;
            }

            return false;
        }

        public bool SelectProductFamily(ProductFamily toSelect)
        {
            if (toSelect == null)
                return false;
            // Contains uses ProductFamily's Equals, which that class does not override, so only
            // the instances passed to the constructor can be selected.
            if (ProductSelection.Contains(toSelect))
            {
                // Printer and industry choices and their keys belong to one family, so they are
                // dropped on a switch; reselecting the current family keeps them.
                if (!Equals(SelectedProductFamily, toSelect))
                {
                    SelectedIndustry = null;
                    SelectedPrinter = null;
                }
                SelectedProductFamily = toSelect;
                SelectedProductFamilyBuilder.Value = toSelect.ProductFamilyName;
                return true;
            }
            return false;
        }
    }


}
