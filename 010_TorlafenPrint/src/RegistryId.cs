/*
 * Holds a USB identifier fragment, such as a vendor, product or interface number, as text and
 * compares it without regard to case. FromString normalises device-id text by upper-casing it and
 * cutting a leading marker. The implicit string conversion stores the text as given, which is how
 * the string constants below become RegistryId values.
 */
using System;
using System.Collections.Generic;

namespace Torlafen.Print;

public struct RegistryId
{
    public const string Interface_Debug = "02";
    public const string Interface_Status = "00";
    
    public const string Product_Cassette = "0029";
    public const string Product_CassetteEvo = "0048";
    public const string Product_Catalyst = "0046";
    public const string Product_Eddie = "0044";
    public const string Product_Freddie = "8001";
    public const string Product_IP60 = "0039";
    public const string Product_LX2000 = "0031";
    public const string Product_LX3000 = "0047";
    public const string Product_LX500 = "0032";
    public const string Product_LX600 = "0043";
    public const string Product_LX610 = "0040";
    public const string Product_LX910 = "0037";
    public const string Product_RX500 = "0032";
    public const string Product_Slide = "0028";
    public const string Product_SlideEvo = "0049";
    public const string Vendor_Torlafen = "0F25";

    private RegistryId(string stringValue)
    {
        StringValue = stringValue;
    }

    public string StringValue { get; }

    /// <summary>
    /// Upper-cases the text first. It then drops the first four characters if VID_ or PID_ appears
    /// anywhere, or the first three if only MI_ appears. For example, "vid_0f25" becomes "0F25" and
    /// "MI_02" becomes "02", while text with neither marker is kept whole.
    /// </summary>
    public static RegistryId FromString(string usbId)
    {
        usbId = usbId.ToUpperInvariant();
        if (usbId.Contains("VID_") || usbId.Contains("PID_"))
        {
            usbId = usbId.Substring("VID_".Length);
        }
        else if (usbId.Contains("MI_"))
        {
            usbId = usbId.Substring("MI_".Length);
        }
        return new RegistryId(usbId);
    }

    public static RegistryId Product_DateCoder { get; } = FromString("0051");
    
    /// <summary>
    /// Unlike FromString, this conversion keeps case and any prefix, and it throws
    /// ArgumentNullException for null or empty text.
    /// </summary>
    public static implicit operator RegistryId(string value)
    {
        if (string.IsNullOrEmpty(value)) throw new ArgumentNullException("Cannot create ID from null string value");
        return new RegistryId(value);
    }

    public override bool Equals(object obj)
    {
        // Comparison ignores case, so "0f25" from the conversion equals "0F25" from FromString.
        return obj is RegistryId id &&
               string.Equals(StringValue, id.StringValue, StringComparison.InvariantCultureIgnoreCase);
    }

    public override int GetHashCode()
    {
        return 861544945 + (StringValue == null ? 0 : StringComparer.InvariantCultureIgnoreCase.GetHashCode(StringValue));
    }

    public override string ToString()
    {
        return StringValue;
    }
}
