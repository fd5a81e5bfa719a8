/*
 * Bit flags that combine, so Extract with Download gives 6.
 */
using System;

namespace Torlafen.WEB
{
    [Flags]
    public enum FileOperationsRequired : byte
    {
        Copy = 1,
        Extract = 2,
        Download = 4
    }
}
