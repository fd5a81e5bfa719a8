/*
 * Gathers unrelated static helpers: a reachability check by ping, moving and swapping list items,
 * XML round-tripping in the SVG namespace, lenient integer parsing, listing enum values and
 * looking up enum descriptions. ToXElement and FromXElement use the same serializer namespace, so
 * each reverses the other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;


namespace Torlafen.Common
{
    public static class Utils
    {
        /// <summary>
        /// Pings three hosts in turn, waiting up to nTimeout milliseconds for each, and stops at
        /// the first success. If any ping throws, the check ends with false and the later hosts are
        /// not tried.
        /// </summary>
        public static bool CheckForInternetConnection(int nTimeout)
        {
            var myPing      = new Ping();
            var success     = false;

            try
            {
                var reply = myPing.Send("www.yahoo.com", nTimeout);
                if (reply != null && reply.Status == IPStatus.Success)
                {
                    success = true;
                }

                if (!success)
                {
                    reply = myPing.Send("www.torlafen.com", nTimeout);
                    if (reply != null && reply.Status == IPStatus.Success)
                        success = true;
                }

                if (!success)
                {
                    reply = myPing.Send("www.google.com", nTimeout);
                    if (reply != null && reply.Status == IPStatus.Success)
                        success = true;
                }
                
            }
            catch (Exception)
            {
                success = false;
            }
            finally
            {
                myPing.Dispose();
            }
            return success;
        }


        public static void MoveListItem(IList myList, int index, MoveDirection direction)
        {
            // A move is allowed only if the item stays inside the list: Down needs an index below
            // the last position, and Up needs an index above 0. In any other case the list is left
            // unchanged.
            var isCorrectIndexForDirection = myList.Count > 0 &&
                ((direction == MoveDirection.Down && index < (myList.Count - 1)) ||
                (direction == MoveDirection.Up && index > 0));
            if(!isCorrectIndexForDirection) return;
            var item = myList[index];
            myList.RemoveAt(index);
            myList.Insert(index + (int) direction, item);
        }


        public static bool Swap<T>(this BindingList<T> list, int index1, int index2)
        {
            var retVal = false;
            // Only negative indexes and an index2 past the end are rejected here. An index1 past
            // the end throws on the first read, before any element changes, and the catch turns
            // that into false.
            if (index1 < 0 || index2 < 0 || list.Count <= index2) return false;
            try
            {
                var wrk = list[index1];
                list[index1] = list[index2];
                list[index2] = wrk;
                retVal = true;
            }
            catch
            {
                
            }
            return retVal;
        }


        public static XElement ToXElement<T>(this object obj)
        {
            using (var memoryStream = new MemoryStream())
            {
                using (TextWriter streamWriter = new StreamWriter(memoryStream))
                {
                    var namespaces = new XmlSerializerNamespaces();
                    namespaces.Add(string.Empty, "http://www.w3.org/2000/svg");
                    var serializer = new XmlSerializer(typeof(T), "http://www.w3.org/2000/svg");
                    serializer.Serialize(streamWriter, obj, namespaces);                    
                    var xml         = XElement.Parse(Encoding.UTF8.GetString(memoryStream.ToArray()));
                    // Every attribute on the root element is dropped, including namespace
                    // declarations and any members of T serialized as attributes. The element
                    // names still carry the namespace.
                    xml.RemoveAttributes();
                    return xml;
                }
            }
        }


        /// <summary>
        /// Reverses ToXElement by writing the element's text as UTF-8 and deserializing it as T
        /// with the same default namespace.
        /// </summary>
        public static T FromXElement<T>(this XElement xElement)
        {
            using (var memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(xElement.ToString())))
            {
                var serializer = new XmlSerializer(typeof(T), "http://www.w3.org/2000/svg");
                return (T)serializer.Deserialize(memoryStream);
            }
        }


        /// <summary>
        /// Returns 0 for any input int.Parse rejects, such as null, "12a" or a number beyond int's
        /// range, while "42" gives 42.
        /// </summary>
        public static int StringToInt(string sValue)
        {
            var retVal = 0;
            try
            {
                retVal = int.Parse(sValue);

            }
            catch
            {
                retVal = 0;
            }

            return retVal;
        }


        public static IEnumerable<T> EnumToList<T>()
        {
            var enumType = typeof(T);
            if (enumType.BaseType != typeof(Enum)) throw new ArgumentException("T must be of type System.Enum");
            var enumValArray = Enum.GetValues(enumType);
            var enumValList = new List<T>(enumValArray.Length);
            // Each value is cast to int, turned into its number string and parsed back into T, so
            // a value of 2 becomes "2" and then the matching member.
            enumValList.AddRange(enumValArray.Cast<int>().Select(val => (T)Enum.Parse(enumType, val.ToString())));

            return enumValList;
        }


        /// <summary>
        /// Returns the text of the first DescriptionAttribute on the enum member that value names,
        /// or the member's name if it has none.
        /// </summary>
        public static string GetEnumDescription(Enum value)
        {
            var fi = value.GetType().GetField(value.ToString());
            var attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }
    }
}
