/*
 * Supplies an error source for fake printers. PrinterError values placed in a list are what the
 * device-error interface reports from.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.Printers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Print.Mock
{
    public class FakeErrorCollection : IEnumerable<PrinterError>
    {
        public Common.Collections.SynchronizedList<PrinterError> Items { get; } = new Common.Collections.SynchronizedList<PrinterError>();
        public bool HasFirmwareErrors { get; set; }

        /// <summary>
        /// Both enumerators read straight from Items, so enumerating the collection sees the list's
        /// current contents.
        /// </summary>
        public IEnumerator<PrinterError> GetEnumerator() => Items.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => Items.GetEnumerator();
    }

    public class FakeErrors : IDeviceErrors
    {
        public FakeErrorCollection FakesErrorList { get; } = new FakeErrorCollection();

        public IEnumerable<TAggregateError> GetAggregateErrors<TAggregateError>() where TAggregateError : struct, Enum => FakesErrorList.Items.CastEnumCollection<PrinterError, TAggregateError>();
        /// <summary>
        /// The result depends only on whether the list holds at least one item, so an empty list
        /// gives false. The collection's HasFirmwareErrors flag is not consulted.
        /// </summary>
        public bool HasFirmwareErrors() => FakesErrorList.Items.Any();
        public byte[] ErrorBytes { get; }
        public string LogString()
        {
            return "";
        }
    }
}
