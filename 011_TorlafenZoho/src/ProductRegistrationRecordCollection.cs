/*
 * Collects the records of a GET_DATA XML response in a list. Every IList member forwards to a
 * private List, so ordering, index bounds and exceptions are those of List. ParseFromXml builds
 * the collection by parsing each record element in turn.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Torlafen.Zoho
{
    public class ProductRegistrationRecordCollection : IList<ProductRegistrationRecord>
    {
        private List<ProductRegistrationRecord> BackingList { get; } =
            new List<ProductRegistrationRecord>();

        public ProductRegistrationRecord this[int index]
        {
            get { return BackingList[index]; }
            set { BackingList[index] = value; }
        }

        public int Count => BackingList.Count;

        /// <summary>
        /// List reports false here, so callers may always add, insert and remove.
        /// </summary>
        public bool IsReadOnly => ((IList<ProductRegistrationRecord>) BackingList).IsReadOnly;

        public void Add(ProductRegistrationRecord item)
        {
            BackingList.Add(item);
        }

        public void Clear()
        {
            BackingList.Clear();
        }

        /// <summary>
        /// Contains, IndexOf and Remove compare by reference, because the record type does not
        /// override Equals.
        /// </summary>
        public bool Contains(ProductRegistrationRecord item)
        {
            return BackingList.Contains(item);
        }

        public void CopyTo(ProductRegistrationRecord[] array,
                           int arrayIndex)
        {
            BackingList.CopyTo(array, arrayIndex);
        }

        public IEnumerator<ProductRegistrationRecord> GetEnumerator()
        {
            return ((IList<ProductRegistrationRecord>) BackingList).GetEnumerator();
        }

        public int IndexOf(ProductRegistrationRecord item)
        {
            return BackingList.IndexOf(item);
        }

        public void Insert(int index,
                           ProductRegistrationRecord item)
        {
            BackingList.Insert(index, item);
        }

        public bool Remove(ProductRegistrationRecord item)
        {
            return BackingList.Remove(item);
        }

        public void RemoveAt(int index)
        {
            BackingList.RemoveAt(index);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IList<ProductRegistrationRecord>) BackingList).GetEnumerator();
        }


        /// <summary>
        /// Only direct children named record are read, in document order; other children are
        /// ignored, and an element with none yields an empty collection. If a malformed field makes
        /// a record fail to parse, the exception passes straight out and no partial collection is
        /// returned.
        /// </summary>
        public static ProductRegistrationRecordCollection ParseFromXml(XElement el)
        {
            var returnValue = new ProductRegistrationRecordCollection();

            // iterate on each record
            foreach (var record in el.Elements("record"))
            {
                // parse it into a record
                var parsedRecord = ProductRegistrationRecord.ParseFromXml(record);


                // add it to our return value
                returnValue.Add(parsedRecord);
            }


            // return our retval
            return returnValue;
        }
    }
}
