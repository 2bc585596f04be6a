/*
 * Looks up options written with a leading dash or slash in an argument array, skipping element 0.
 * GetPath returns what GetValueByOption finds, and HasOption uses the same matching without
 * reading a value.
 */
using System;

namespace Gardavik.Framework.Utils
{
    public static class CommandLine
    {
        public static string GetValueByOption(string[] commandLine, string option)
        {
            string value = null;

            // Starting at 1 means element 0 is never examined as an option.
            for (int i = 1; i < commandLine.Length; i++)
            {
                string cmd = commandLine[i];

                if (cmd.StartsWith("-") || cmd.StartsWith("/"))
                {
                    // Only one prefix character is removed, so "--out" matches option "-out", not
                    // "out". A match in last position has no following value and leaves the result
                    // unchanged.
                    if (cmd.Substring(1) == option && i + 1 < commandLine.Length)
                    {
                        // The pre-increment consumes the value. Because the scan continues
                        // afterwards, a later repeat of the option overrides an earlier one.
                        value = commandLine[++i];
                        value = value.Trim('"', '\'');
                    }
                }
            }

            return value;
        }


        public static string GetPath(string[] commandLine, string option)
        {
            return GetValueByOption(commandLine, option)?.Trim('"', '\'');
        }

        public static bool HasOption(string[] commandLine, string option)
        {
            for (int i = 1; i < commandLine.Length; i++)
            {
                var cmd = commandLine[i];
                if (cmd.StartsWith("-") || cmd.StartsWith("/"))
                {
                    if (cmd.Substring(1) == option)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

    }

}
