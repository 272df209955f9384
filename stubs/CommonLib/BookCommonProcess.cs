// Stand-in for the maker's CommonLib.BookCommonProcess: the normalising of a book's ISBN and price
// text. Written from its callers.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace CommonLib
{
    public static class BookCommonProcess
    {
        /// <summary>
        /// The price in a text such as "39.80", "￥39.8元" or "CNY 39.80"; 0 where it holds no number.
        /// </summary>
        public static decimal formatPrice(string price)
        {
            Match m = Regex.Match((price ?? "").Normalize(NormalizationForm.FormKC), @"\d+(\.\d+)?");
            decimal value;
            return m.Success && decimal.TryParse(m.Value, NumberStyles.Number, CultureInfo.InvariantCulture, out value) ? value : 0m;
        }

        /// <summary>
        /// The ISBN in a text ("ISBN 7-302-12345-6", "978-7-302-…", full-width digits), as 13 digits
        /// with its check digit (is13) or as the 12 digits before it; "非书" where the text holds no
        /// ISBN (neither 978/979 with 12 or more digits nor 7 with 9 or more).
        /// </summary>
        public static string FormatISBN(string isbn, bool is13)
        {
            string digits = Regex.Replace((isbn ?? "").Normalize(NormalizationForm.FormKC), @"[^0-9]", "");
            string isbn12;
            if (digits.Length >= 12 && (digits.StartsWith("978") || digits.StartsWith("979")))
                isbn12 = digits.Substring(0, 12);
            else if (digits.Length >= 9 && digits.StartsWith("7"))
                isbn12 = "978" + digits.Substring(0, 9);
            else
                return "非书";
            if (!is13)
                return isbn12;
            return isbn12 + GetISBNCheckCode(isbn12);
        }

        /// <summary>
        /// The page count in the form "320页": a bare number ("320", full-width too) or a number with a
        /// page unit ("320 页", "320p", "320 pages"); any other text (several volumes, a wrong value) is
        /// left as it is for the database to sort out. title: the book's title, which none of these
        /// forms needs.
        /// </summary>
        public static string FormatPages(string pages, string title)
        {
            string text = (pages ?? "").Normalize(NormalizationForm.FormKC).Trim();
            Match m = Regex.Match(text, @"^(\d+)\s*(页|pp?|pages?)?\.?$", RegexOptions.IgnoreCase);
            return m.Success ? int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) + "页" : pages;
        }

        /// <summary>The check digit of the first 12 digits of an ISBN-13.</summary>
        public static string GetISBNCheckCode(string isbn12)
        {
            int sum = 0;
            for (int i = 0; i < 12; i++)
                sum += (isbn12[i] - '0') * (i % 2 == 0 ? 1 : 3);
            return ((10 - sum % 10) % 10).ToString();
        }
    }
}
