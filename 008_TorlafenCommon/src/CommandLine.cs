/*
 * Reads exact, case-sensitive flags and key=value settings from an argument array; a setting's
 * value is the text between its first and second '=', with each '~' turned into a space, so
 * "out=My~Files" gives "My Files".
 */
using System.Linq;

namespace Torlafen.Common
{
    internal static class CommandLine
    {
        public static bool ParseFlag(string flag, string[] args) => args.Contains(flag);

        public static string ParseSetting(string setting, string[] args)
        {
            string keyValue = null;

            // Matching is by substring, so the first argument containing "setting=" anywhere wins;
            // null when none does.
            if ((keyValue = args.FirstOrDefault(arg => arg.Contains(setting + "="))) is null)
            {
                return null;
            }
            return keyValue.Split('=')[1].Replace('~', ' ');
        }
    }
}
