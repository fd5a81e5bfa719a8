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
            return Assembly.GetExecutingAssembly()
                           .GetManifestResourceStream("Torlafen.Zoho.ProductRegistrationSelectionDefinitions.json");
        }

    }
}
