/*
 * Reads the product families from a JSON resource embedded in this assembly. Json.NET builds each
 * ProductFamily by passing JSON properties to its constructor parameters by name.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Torlafen.Zoho
{
    public class SelectionFactory
    {
        public Stream GetSelectionDefinitionJson()
        {
            // Returns null if no resource has this name, and that null makes the StreamReader
            // constructor below throw.
            return Assembly.GetExecutingAssembly()
                           .GetManifestResourceStream("Torlafen.Zoho.ProductRegistrationSelectionDefinitions.json");
        }

        /// <summary>
        /// The product families of the selection definitions, with their printer and industry keys.
        /// </summary>
        public IReadOnlyList<ProductFamily> GetProductFamilies()
        {
            using (var reader = new StreamReader(GetSelectionDefinitionJson()))
            {
                return JsonConvert.DeserializeObject<List<ProductFamily>>(reader.ReadToEnd());
            }
        }
    }
}
