/*
 * Exposes the local system clock through IDateTimeProvider; each Now read is fresh.
 */
using System;

namespace Torlafen.Print
{
    internal class DateTimeProvider : IDateTimeProvider
    {
#pragma warning disable IDE1006 // Naming Styles
        public DateTime Now => DateTime.Now;
#pragma warning restore IDE1006 // Naming Styles
    }
}
