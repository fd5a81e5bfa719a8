/*
 * Abstracts the current time behind an interface that implementations supply.
 */
using System;

namespace Torlafen.Print
{
    public interface IDateTimeProvider
    {
        DateTime Now { get; }
    }
}
