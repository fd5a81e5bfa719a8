/*
 * Builds a "key=value" query segment, URL-encoding only the value; HasValue is true only when
 * Value is non-null and non-empty.
 */
namespace Torlafen.Zoho
{
    using System;
    using System.Web;

    public class StringQueryBuilder : IAmQueryValue
    {
        public StringQueryBuilder(string key)
        {
            Key = key;
        }

        public string Key { get; }

        public string Value { get; set; }

        public bool HasValue => !String.IsNullOrEmpty(Value);

        public string GetQuerySegment()
        {
            // Only Value is encoded, so "a b" gives "key=a+b".
            return Key + "=" + HttpUtility.UrlEncode(Value);
        }
    }
}
