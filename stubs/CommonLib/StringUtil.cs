// Stand-in for the maker's CommonLib.StringUtil: the string helpers the BLL calls.
using System.Globalization;
using System.Text;

namespace CommonLib
{
    public static class StringUtil
    {
        /// <summary>Drops control, format and other invisible characters (zero-width spaces, BOM, …).</summary>
        public static string RemoveSpecialUnvisibleChar(string value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                UnicodeCategory cat = char.GetUnicodeCategory(c);
                if (cat != UnicodeCategory.Control && cat != UnicodeCategory.Format && cat != UnicodeCategory.OtherNotAssigned)
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>Only the digits of the text.</summary>
        public static string CatchOnlyNumberInString(string value)
        {
            return System.Text.RegularExpressions.Regex.Replace(value ?? "", "[^0-9]", "");
        }

        /// <summary>The text is a whole or decimal number, negative ones included ("12", "12.00", "-3").</summary>
        public static bool CheckOnlyNumber(string value)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(value ?? "", @"^-?\d+(\.\d+)?$");
        }

        /// <summary>Whether the text holds any of the characters.</summary>
        public static bool CheckContainChar(string value, char[] chars)
        {
            return (value ?? "").IndexOfAny(chars) >= 0;
        }

        /// <summary>The text with each match of the regular expression replaced.</summary>
        public static string ReplaceString_Regex(string value, string pattern, string replacement)
        {
            return System.Text.RegularExpressions.Regex.Replace(value ?? "", pattern, replacement);
        }
    }
}
