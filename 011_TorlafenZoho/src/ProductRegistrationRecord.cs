/*
 * Turns one record element from a GET_DATA XML response into an object of string properties. A
 * static table maps each field name to the property that receives it, and it is built once, on
 * first use of the type. ParseFromXml walks the record's child elements, looks each name up in
 * that table and writes the text of its value element by reflection. Fields without an entry are
 * ignored, and properties with no matching field stay null.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Linq;

namespace Torlafen.Zoho
{
    public class ProductRegistrationRecord
    {
        static ProductRegistrationRecord()
        {
            var typeProperty = typeof(ProductRegistrationRecord);

            // Keys are field names as they appear in the XML, and values are this class's
            // properties. Most differ only by underscores, but some are renamed:
            // Added_User_IP_Address fills IpAddress, Photo_Printer fills PhotoPrinters and
            // Healthcare fills HealthCare. GetProperty returns null for an unknown name, so every
            // property name here must match exactly.
            Mapping = new Dictionary<string, PropertyInfo>
                          {
                              {"Product", typeProperty.GetProperty("Product")},
                              {"Disc_Publisher_Industry", typeProperty.GetProperty("DiscPublisherIndustry")},
                              {"Label_Printer_Industry", typeProperty.GetProperty("LabelPrinterIndustry")},
                              {"Photo_Printer_Industry", typeProperty.GetProperty("PhotoPrinterIndustry")},
                              {"Signature_Printer_Industry", typeProperty.GetProperty("SignaturePrinterIndustry")},
                              {"Serial_Number", typeProperty.GetProperty("SerialNumber")},
                              {"Name", typeProperty.GetProperty("Name")},
                              {"Company", typeProperty.GetProperty("Company")},
                              {"Email", typeProperty.GetProperty("Email")},
                              {"Address", typeProperty.GetProperty("Address")},
                              {"Added_User_IP_Address", typeProperty.GetProperty("IpAddress")},
                              {"Phone_Number", typeProperty.GetProperty("PhoneNumber")},
                              {"Comments", typeProperty.GetProperty("Comments")},
                              {"Other", typeProperty.GetProperty("Other")},
                              {"Title", typeProperty.GetProperty("Title")},
                              {"Disc_Publishers", typeProperty.GetProperty("DiscPublishers")},
                              {"Label_Printers", typeProperty.GetProperty("LabelPrinters")},
                              {"Label_Applicators", typeProperty.GetProperty("LabelApplicators")},
                              {"Photo_Printer", typeProperty.GetProperty("PhotoPrinters")},
                              {"Healthcare", typeProperty.GetProperty("HealthCare")},
                              {"Decision_box", typeProperty.GetProperty("DecisionBox")}
                          };


        }


        public string Product { get; set; }
        public string DiscPublisherIndustry { get; set; }
        public string LabelPrinterIndustry { get; set; }
        public string PhotoPrinterIndustry { get; set; }
        public string SignaturePrinterIndustry { get; set; }
        public string DiscPublishers { get; set; }
        public string LabelPrinters { get; set; }
        public string LabelApplicators { get; set; }
        public string PhotoPrinters { get; set; }
        public string HealthCare { get; set; }
        public string DecisionBox { get; set; }
        public string SerialNumber { get; set; }
        public string Name { get; set; }
        public string Company { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string IpAddress { get; set; }
        public string PhoneNumber { get; set; }
        public string Comments { get; set; }
        public string Other { get; set; }
        public string Title { get; set; }

        /// <summary>
        /// Shared by every parse and mutable, so any change to it affects all later records.
        /// </summary>
        public static Dictionary<string, PropertyInfo> Mapping { get; }


        /// <summary>
        /// parse a xml element from the result of a GET_DATA request
        /// </summary>
        public static ProductRegistrationRecord ParseFromXml(XElement el)
        {
            var returnValue = new ProductRegistrationRecord();

            // iterate on each of the fields in the record element
            foreach (var field in el.Elements())
            {
                // find if we have a mapping for this field
                var nameAttribute = field.Attribute("name").Value;
                // Reading the name attribute on the line above throws NullReferenceException if a
                // field lacks one. Lookups are case-sensitive, and names without a mapping are
                // skipped.
                if (Mapping.ContainsKey(nameAttribute))
                {
                    // Example: a field named Serial_Number whose value child holds 123 sets
                    // SerialNumber to "123". A later field with the same name overwrites it, and a
                    // field with no value child makes the next call throw.
                    var property = Mapping[nameAttribute];

                    // set the property value to the "value" element of the field
                    property.SetValue(returnValue, field.Element("value").Value);
                }
            }


            // return our local
            return returnValue;
        }
    }
}
