/*
 * Holds one product family along with the printers and industries a user may choose within it.
 * PrinterKey and IndustryKey name the form fields that ProductFamilyDrilldownBuilder uses as query
 * keys once a printer or industry is chosen.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Torlafen.Zoho
{
    [DebuggerDisplay("{ProductFamilyName}")]
    public class ProductFamily
    {
        public ProductFamily(string productFamilyName,
                             IEnumerable<string> printerSelection,
                             IEnumerable<string> industrySelection)
        {
            ProductFamilyName = productFamilyName;
            PrinterSelection = printerSelection;
            IndustrySelection = industrySelection;
        }

        public string ProductFamilyName { get; }
        /// <summary>
        /// This is not a constructor parameter, so it is filled through its setter, as the JSON
        /// deserialization in SelectionFactory does.
        /// </summary>
        public string PrinterKey { get; set; }
        public string IndustryKey { get; set; }
        public IEnumerable<string> PrinterSelection { get; }
        public IEnumerable<string> IndustrySelection { get; }

        public override string ToString()
        {
            return ProductFamilyName;
        }
    }
}
