/*
 * Joins the query segments of an object's IAmQueryValue properties into one query string.
 * Properties come from typeof(T), the static type at the call site, not the runtime type.
 */
using System.Reflection;

namespace Torlafen.Zoho
{
    public static class ZohoApiUtilities
    {
        public static string ConcatQueryStringFromProperties<T>(this T obj)
        {
            var properties = typeof(T).GetProperties();
            var returnValue = "";
            foreach (var prop in properties)
            {
                if (typeof(IAmQueryValue).IsAssignableFrom(prop.PropertyType))
                {
                    var val = prop.GetValue(obj) as IAmQueryValue;
                    // A null property, or one whose HasValue is false, adds nothing.
                    if(val?.HasValue != true) continue;

                    // Segments A and B give A&B. The & is added only once the result is nonempty,
                    // so an empty first segment leaves no leading &.
                    if (!string.IsNullOrEmpty(returnValue))
                    {
                        returnValue += "&";
                    }
                    returnValue += val.GetQuerySegment();
                }
            }
            return returnValue;
        }
    }
}
