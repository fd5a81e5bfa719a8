using System;
using System.Collections.Generic;
using Torlafen.Common.Utilities;

namespace Torlafen.Print.Modules
{
    internal class ErrorHelper
    {
        // Need to pass in the none flag because we don't know what variables to define a flag
        internal static IList<PrinterError> CastErrors<TErrorFlags>(TErrorFlags flagsThatAreSet, TErrorFlags none) where TErrorFlags : struct, Enum
        {
            var errorList = new List<PrinterError>();
            var errorFlagList = EnumUtil.ToList<TErrorFlags>();
            foreach (var errorFlag in errorFlagList)
            {
                if (errorFlag.Equals(none))
                {
                    // skip no flags
                    continue;
                }

                if (flagsThatAreSet.HasFlag(errorFlag))
                {
                    try
                    {
                        errorList.Add((PrinterError)Enum.Parse(typeof(PrinterError), errorFlag.ToString()));
                    }
                    catch (Exception)
                    {
                        // This fails when a flag from one printer has no matching printer error
                        // i.e. LX2000 paper error flag is different than IP60
                    }
                }
            }

            return errorList;
        }
    }
}
