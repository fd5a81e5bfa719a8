/*
 * The software settings record ('S', the hex software dump). Its field layout is not in the
 * repository; the class keeps the sequential layout that ByteStructParser sizes with Marshal.
 */
using System.Runtime.InteropServices;

namespace Torlafen.Print.PrinterDefinitions.Freddie
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class FreddieSoftwareSettings
    {
    }
}
