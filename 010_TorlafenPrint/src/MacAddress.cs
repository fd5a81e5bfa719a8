/*
 * Immutable six-octet hardware address that can be parsed from and printed as colon-separated hex,
 * and matched against its first three octets. Parse and ToString use the same two-digit form, so
 * text written by ToString parses back to an equal value.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Torlafen.Print;

[DebuggerDisplay("{ToString()}")]
public record MacAddress
{
    private readonly byte _octet1;
    private readonly byte _octet2;
    private readonly byte _octet3;
    private readonly byte _octet4;
    private readonly byte _octet5;
    private readonly byte _octet6;

    protected virtual Type EqualityContract => typeof(MacAddress);

    public MacAddress(byte octet1, byte octet2, byte octet3, byte octet4, byte octet5, byte octet6)
    {
        _octet1 = octet1;
        _octet2 = octet2;
        _octet3 = octet3;
        _octet4 = octet4;
        _octet5 = octet5;
        _octet6 = octet6;
    }

    public byte Octet1 => _octet1;

    public byte Octet2 => _octet2;

    public byte Octet3 => _octet3;

    public byte Octet4 => _octet4;

    public byte Octet5 => _octet5;

    public byte Octet6 => _octet6;

    /// <summary>
    /// True when the first three octets match the arguments; the last three are ignored.
    /// </summary>
    public bool CompareOui(byte octet1, byte octet2, byte octet3)
    {
        return octet1 == Octet1 && octet2 == Octet2 && octet3 == Octet3;
    }

    public static MacAddress Parse(string macString)
    {
        if (macString is null) throw new ArgumentNullException(nameof(macString));

        var parts = macString.Split(':');
        if (parts.Count() != 6) throw new FormatException("Mac Address must have 6 octets");
        // Each part must be exactly two hex digits, so parts such as "a" or "0a1" are rejected.
        // Upper and lower case are both accepted.
        if (parts.Any(o => o.Length != 2 || !o.All(c => Uri.IsHexDigit(c))))
            throw new FormatException("All octets must contain 2 hexadecimal characters");

        byte[] octets = parts.Select(s => Convert.ToByte(s, 16)).ToArray();
        return new MacAddress(octets[0], octets[1], octets[2], octets[3], octets[4], octets[5]);
    }

    /// <summary>
    /// The first three octets are fixed and the last three come from the caller, so CompareOui with
    /// those fixed octets is true for every address built here.
    /// </summary>
    public static MacAddress TorlafenMac(byte octet4, byte octet5, byte octet6)
    {
        return new MacAddress(0xAC, 0x8B, 0x9C, octet4, octet5, octet6);
    }

    public override string ToString()
    {
        // Always gives lowercase, zero-padded hex, for example 0a:1b:2c:3d:4e:5f.
        return $"{Octet1:x2}:{Octet2:x2}:{Octet3:x2}:{Octet4:x2}:{Octet5:x2}:{Octet6:x2}";
    }

    /// <summary>
    /// Lists the octets in decimal, unlike ToString, which uses hex.
    /// </summary>
    protected virtual bool PrintMembers(StringBuilder builder)
    {
        builder.Append("Octet1 = ");
        builder.Append(Octet1.ToString());
        builder.Append(", Octet2 = ");
        builder.Append(Octet2.ToString());
        builder.Append(", Octet3 = ");
        builder.Append(Octet3.ToString());
        builder.Append(", Octet4 = ");
        builder.Append(Octet4.ToString());
        builder.Append(", Octet5 = ");
        builder.Append(Octet5.ToString());
        builder.Append(", Octet6 = ");
        builder.Append(Octet6.ToString());
        return true;
    }
}
