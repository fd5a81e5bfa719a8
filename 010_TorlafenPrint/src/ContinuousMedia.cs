/*
 * Media types identified by a byte code, with Description text for display.
 */
using System.ComponentModel;

namespace Torlafen.Print
{
    public enum ContinuousMedia : byte
    {
        /// <summary>
        /// Zero and one mark absent or unrecognised media; the real stocks use higher codes.
        /// </summary>
        [Description("Missing")]
        Missing = 0,
        [Description("Unknown")]
        Unknown = 1,
        [Description("057350 Glossy")]
        Glossy = 0b01_0_00_000, //64
        [Description("057351 Luster")]
        Luster = 0b01_0_00_001, //65
        [Description("057352 Repositionable Luster")]
        RepositionableLuster = 0b01_0_00_010, //66
        [Description("057355 Magnetic")]
        Magnetic = 0b01_0_00_011, //67 
        [Description("057357 5x7 Perf Photo")]
        Perf_5x7 = 0b01_0_00_100, //68
        [Description("057358 Metallic Photo")]
        Metallic = 0b01_0_00_101, //69
        /// <summary>
        /// The stocks from here on have 11 in the top two bits (192 and up), while the ones above
        /// have 01 (64 and up).
        /// </summary>
        [Description("DTM Glossy Tag 260g")]
        TagGlossyDTM = 0b11_0_00_000, //192
        [Description("057356 Postcard")]
        Postcard = 0b11_0_00_001, //193

    }
}
