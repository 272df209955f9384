// Stand-in for the maker's CommonLib.StringUtil: the string helpers the BLL calls.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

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

        /// <summary>Only the letters (Chinese included) and digits of the text.</summary>
        public static string RemoveAllSymbol(string value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in value ?? "")
                if (char.IsLetterOrDigit(c))
                    sb.Append(c);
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

        /// <summary>The text without its parts in round brackets, half- or full-width, nested ones included.</summary>
        public static string RemoveStringInParentheses(string value)
        {
            string result = value ?? "", last;
            do
            {
                last = result;
                result = Regex.Replace(result, @"[(（][^()（）]*[)）]", "");
            } while (result != last);
            return result;
        }

        /// <summary>The longest text that both hold.</summary>
        public static string CatchLongestTheSameString(string a, string b)
        {
            a = a ?? "";
            b = b ?? "";
            int[,] len = new int[a.Length + 1, b.Length + 1];
            int best = 0, end = 0;
            for (int i = 1; i <= a.Length; i++)
                for (int j = 1; j <= b.Length; j++)
                    if (a[i - 1] == b[j - 1] && (len[i, j] = len[i - 1, j - 1] + 1) > best)
                    {
                        best = len[i, j];
                        end = i;
                    }
            return a.Substring(end - best, best);
        }

        /// <summary>The text holds one of the words.</summary>
        public static bool CheckContainString(string value, string[] words)
        {
            return !string.IsNullOrEmpty(value) && words.Any(w => value.IndexOf(w) > -1);
        }

        /// <summary>Two of the texts are equal (empty ones count only with includeEmpty).</summary>
        public static bool CheckContainTheSameString(string[] values, bool includeEmpty)
        {
            string same = "";
            return CheckContainTheSameString(values, ref same, includeEmpty);
        }

        /// <summary>Two of the texts are equal (empty ones count only with includeEmpty); same is the text found twice.</summary>
        public static bool CheckContainTheSameString(string[] values, ref string same, bool includeEmpty)
        {
            HashSet<string> seen = new HashSet<string>();
            foreach (string v in values)
            {
                if (string.IsNullOrEmpty(v) && !includeEmpty)
                    continue;
                if (!seen.Add(v ?? ""))
                {
                    same = v ?? "";
                    return true;
                }
            }
            return false;
        }

        /// <summary>Every one of the texts in olds replaced by newValue.</summary>
        public static string ReplaceString(string value, string[] olds, string newValue)
        {
            foreach (string old in olds)
                value = value.Replace(old, newValue);
            return value;
        }

        /// <summary>The text ends with one of the endings.</summary>
        public static bool EndWithStringArray(string value, string[] endings)
        {
            return !string.IsNullOrEmpty(value) && endings.Any(e => value.EndsWith(e));
        }

        public static bool CheckContainChineseCharactor(string value)
        {
            return Regex.IsMatch(value ?? "", @"[\u4e00-\u9fa5]");
        }

        /// <summary>The text of an HTML fragment: tags dropped, entities decoded.</summary>
        public static string ClearHtmlString(string value)
        {
            return WebUtility.HtmlDecode(Regex.Replace(value ?? "", @"<[^>]*>", ""));
        }

        /// <summary>Full-width characters (and the ideographic space) as their half-width forms.</summary>
        public static string CharToHalf(string value)
        {
            return new string((value ?? "").Select(c => c == '\u3000' ? ' ' : c >= '\uFF01' && c <= '\uFF5E' ? (char)(c - 0xFEE0) : c).ToArray());
        }

        public static string RemoveChar(string value, char[] chars)
        {
            return new string(value.Where(c => !chars.Contains(c)).ToArray());
        }

        /// <summary>Every one of the characters is in allowed.</summary>
        public static bool CheckContainAllChar(string allowed, char[] chars)
        {
            return chars.All(c => allowed.IndexOf(c) > -1);
        }

        public static bool CheckContainChar(string value, char[] chars)
        {
            return (value ?? "").IndexOfAny(chars) > -1;
        }

        /// <summary>The text is Latin letters only.</summary>
        public static bool CheckOnlyLetter(string value)
        {
            return Regex.IsMatch(value ?? "", "^[A-Za-z]+$");
        }

        /// <summary>The length of the longest run of digits.</summary>
        public static int GetMaxCountOfContinuousNumber(string value)
        {
            return Regex.Matches(value ?? "", @"\d+").Cast<Match>().Select(m => m.Length).DefaultIfEmpty(0).Max();
        }

        /// <summary>The circled number ① … ⑳ of 1 … 20; "" for any other.</summary>
        public static string GetCircleNumber(int number)
        {
            return number >= 1 && number <= 20 ? ((char)('\u2460' + number - 1)).ToString() : "";
        }

        /// <summary>The characters HTML writes as entities (&amp;amp; &amp;lt; &amp;quot; &amp;#39; …) as themselves.</summary>
        public static string ReplaceSpecialCharInHtml(string value)
        {
            return System.Net.WebUtility.HtmlDecode(value ?? "");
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

        /// <summary>The text with each match of the regular expression replaced.</summary>
        public static string ReplaceString_Regex(string value, string pattern, string replacement)
        {
            return System.Text.RegularExpressions.Regex.Replace(value ?? "", pattern, replacement);
        }
    }
}
