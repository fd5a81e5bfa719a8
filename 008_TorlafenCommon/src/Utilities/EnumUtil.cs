using System;
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Common.Utilities
{
    public static class EnumUtil
    {
        public static IEnumerable<T> ToEnumerable<T>() => Enum.GetValues(typeof(T)).Cast<T>();

        public static List<T> ToList<T>() => ToEnumerable<T>().ToList();

        /// <summary>
        /// Maps a value onto the member of the other enum that has the same name (flags by their names).
        /// </summary>
        public static TTo CopyEnum<TFrom, TTo>(this TFrom value) => (TTo)Enum.Parse(typeof(TTo), value.ToString());
    }
}
