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

        /// <summary>Full-width characters (！ to ～, the ideographic space) as their half-width forms.</summary>
        public static string CharToHalf(string value)
        {
            char[] c = (value ?? "").ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == '\u3000')
                    c[i] = ' ';
                else if (c[i] >= '\uFF01' && c[i] <= '\uFF5E')
                    c[i] = (char)(c[i] - 0xFEE0);
            }
            return new string(c);
        }

        /// <summary>The text without its parts in brackets, () or （）: "书名(英文)" → "书名".</summary>
        public static string RemoveStringInParentheses(string value)
        {
            string result = value ?? "", last;
            do
            {
                last = result;
                result = System.Text.RegularExpressions.Regex.Replace(result, @"\([^()（）]*\)|（[^()（）]*）", "");
            } while (result != last);
            return result;
        }

        /// <summary>The text with each of the old strings replaced by the new one.</summary>
        public static string ReplaceString(string value, string[] olds, string replacement)
        {
            foreach (string old in olds)
                if (!string.IsNullOrEmpty(old))
                    value = value.Replace(old, replacement);
            return value;
        }
    }
}
