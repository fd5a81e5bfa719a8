/*
 * Builds a robot display string of at most four lines of up to 20 characters each, joined with
 * CRLF. It accepts either four separate lines or one CRLF-separated string.
 */
using System;
using System.Linq;

namespace Torlafen.Print.Modules.Autoloader;

/// <summary>
///     Struct which contains a robot display string formatted to 4 lines.
/// </summary>
public record DisplayString
{
    private DisplayString(string value) => Value = value;

    public static DisplayString ParseLines(HopperValue<string> lines)
    {
        // Rejects input when any line is over 20 characters or every line is empty. Empty lines
        // are then dropped before joining, so Value never contains a blank line.
        if (!lines.All(s => s.Length <= 20) || !lines.Any(s => s.Length > 0))
        {
            throw new ArgumentException(
                "Lines given were incorrectly formatted. Max line length is 20 and at least one line must have a value");
        }

        return new DisplayString(lines.Where(s => !string.IsNullOrEmpty(s)).Aggregate((a, b) => a + "\r\n" + b));
    }

    public static DisplayString ParseLines(string displayString)
    {
        // The split removes blank lines, so "A\r\n\r\nB" counts as two lines and ends up as
        // "A\r\nB". The remaining lines are padded with empty strings to four entries.
        var lines = displayString.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

        if (lines.Count() > 4)
        {
            throw new ArgumentException($"Display string cannot have more than 4 lines. LineCount = {lines.Count()}");
        }

        var hopperValue = HopperValue<string>.Parse(lines.PadWith("", 4));

        return ParseLines(hopperValue);
    }

    public string Value { get; }
}
