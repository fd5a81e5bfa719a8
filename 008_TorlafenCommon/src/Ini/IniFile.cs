/*
 * Every read and write goes straight to the file: IniReadValue scans the lines once, and
 * IniWriteValue rewrites the whole file, with no cache kept between calls. Section headers and
 * keys match without regard to case, a missing file reads as "", and lines starting with ';' are
 * never taken as keys.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Torlafen.Common.Ini
{
    /// <summary>
    /// Reads and writes the key=value lines of an INI file's [section]s.
    /// </summary>
    public class IniFile
    {
        public IniFile(string path)
        {
            Path = path;
        }

        private string Path { get; }

        public string IniReadValue(string section, string key)
        {
            if (!File.Exists(Path)) return "";
            var inSection = false;
            foreach (var line in File.ReadAllLines(Path).Select(l => l.Trim()))
            {
                if (line.StartsWith("["))
                {
                    inSection = IsSection(line, section);
                }
                else if (inSection && KeyOf(line) is string name && string.Equals(name, key, StringComparison.OrdinalIgnoreCase))
                {
                    // The value is everything after the first '=', trimmed, so the line "Host =
                    // a=b " yields "a=b".
                    return line.Substring(line.IndexOf('=') + 1).Trim();
                }
            }
            return "";
        }

        public void IniWriteValue(string section, string key, string value)
        {
            var lines = File.Exists(Path) ? File.ReadAllLines(Path).ToList() : new List<string>();
            // Only the first header for the section is edited; any later duplicate headers are
            // left untouched.
            var sectionStart = lines.FindIndex(l => IsSection(l.Trim(), section));
            if (sectionStart < 0)
            {
                lines.Add($"[{section}]");
                lines.Add($"{key}={value}");
            }
            else
            {
                var end = lines.FindIndex(sectionStart + 1, l => l.Trim().StartsWith("["));
                if (end < 0) end = lines.Count;
                var keyLine = lines.FindIndex(sectionStart + 1, end - sectionStart - 1,
                    l => string.Equals(KeyOf(l.Trim()), key, StringComparison.OrdinalIgnoreCase));
                // A new key is placed at the end of its section, just before the next header.
                if (keyLine < 0) lines.Insert(end, $"{key}={value}");
                else lines[keyLine] = $"{key}={value}";
            }
            File.WriteAllLines(Path, lines);
        }

        private static bool IsSection(string line, string section) =>
            string.Equals(line, $"[{section}]", StringComparison.OrdinalIgnoreCase);

        private static string KeyOf(string line)
        {
            var index = line.IndexOf('=');
            return index < 0 || line.StartsWith(";") ? null : line.Substring(0, index).Trim();
        }
    }
}
