/*
 * Static helpers that recognize command-line switches and read their values. IsOption strips the
 * leading marker, and the other methods test the rest against full or short switch names, ignoring
 * case.
 */
using System;
using System.IO;

namespace DradeZo.TemplateEngine.XsltCompile
{
    internal sealed class CmdLineOptionParser
    {
        /// <summary>
        /// An argument counts as an option when it starts with '-' or '/', unless that first
        /// character is the platform path separator. So on Unix "/out" is taken as a path, while
        /// "-out" gives "out".
        /// </summary>
        public static bool IsOption(string arg, ref string option)
        {
            if (!string.IsNullOrEmpty(arg))
            {
                if (arg[0] == '-' || arg[0] == '/')
                {
                    if (arg[0] != Path.DirectorySeparatorChar)
                    {
                        option = arg.Substring(1);
                        return true;
                    }
                }
            }
            return false;
        }

        public static bool GetSimpleOption(string option, string prefix)
        {
            return string.Compare(option, prefix, StringComparison.OrdinalIgnoreCase) == 0;
        }

        public static bool GetSimpleOption(string option, string fullForm, string shortForm)
        {
            return GetSimpleOption(option, fullForm) || GetSimpleOption(option, shortForm);
        }

        /// <summary>
        /// Accepts the bare name, or the name with one trailing '+' or '-'. With prefix "debug",
        /// "debug" and "debug+" set true, "debug-" sets false, and "debugx" returns false and
        /// leaves the value unchanged.
        /// </summary>
        public static bool GetBoolOption(string option, string prefix, ref bool optionValue)
        {
            int len = option.Length;
            int prefixLength = prefix.Length;
            if (len == prefixLength && string.Compare(option, prefix, StringComparison.OrdinalIgnoreCase) == 0)
            {
                optionValue = true;
                return true;
            }
            if (len == prefixLength + 1 && string.Compare(option, 0, prefix, 0, prefix.Length, StringComparison.OrdinalIgnoreCase) == 0)
            {
                if (option[prefix.Length] == '+')
                {
                    optionValue = true;
                    return true;
                }
                if (option[prefix.Length] == '-')
                {
                    optionValue = false;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Matches any option that starts with the prefix, with no boundary check, and returns the
        /// rest as the value. For example, prefix "out:" on "OUT:a.dll" gives "a.dll".
        /// </summary>
        public static bool GetStringOption(string option, string prefix, ref string optionValue)
        {
            int prefixLength = prefix.Length;
            if (string.Compare(option, 0, prefix, 0, prefixLength, StringComparison.OrdinalIgnoreCase) == 0)
            {
                optionValue = option.Substring(prefixLength);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The full form is tried first and the short form only when that fails; the value stays
        /// unchanged when neither matches.
        /// </summary>
        public static bool GetStringOption(string option, string fullForm, string shortForm, ref string optionValue)
        {
            return GetStringOption(option, fullForm, ref optionValue) || GetStringOption(option, shortForm, ref optionValue);
        }
    }
}
