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

        /// <summary>The text is all ASCII: letters, digits, spaces and ASCII signs only.</summary>
        public static bool CheckOnlyEnglish(string value)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(value ?? "", @"^[\x00-\x7F]+$");
        }

        /// <summary>The text holds a Latin letter (a-z, A-Z).</summary>
        public static bool CheckContainLetter(string value)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(value ?? "", "[A-Za-z]");
        }

        /// <summary>The text is Latin letters only, at least one.</summary>
        public static bool CheckOnlyLetter(string value)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(value ?? "", "^[A-Za-z]+$");
        }

        /// <summary>The text holds a digit 0-9.</summary>
        public static bool CheckContainNumber(string value)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(value ?? "", "[0-9]");
        }

        /// <summary>The text without its digits 0-9.</summary>
        public static string RemoveAllNumber(string value)
        {
            return System.Text.RegularExpressions.Regex.Replace(value ?? "", "[0-9]", "");
        }

        /// <summary>The text without punctuation and symbols (half- and full-width); letters, digits and spaces stay.</summary>
        public static string RemoveAllSymbol(string value)
        {
            return System.Text.RegularExpressions.Regex.Replace(value ?? "", @"[\p{P}\p{S}]", "");
        }

        /// <summary>Every match of the pattern replaced.</summary>
        public static string ReplaceString_Regex(string value, string pattern, string replacement)
        {
            return System.Text.RegularExpressions.Regex.Replace(value ?? "", pattern, replacement);
        }
    }
}
