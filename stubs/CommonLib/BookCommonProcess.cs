// Stand-in for the maker's CommonLib.BookCommonProcess: the normalising of a book's ISBN, price and
// measurement text. Written from its callers.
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

        /// <summary>The check digit of the first 12 digits of an ISBN-13.</summary>
        public static string GetISBNCheckCode(string isbn12)
        {
            int sum = 0;
            for (int i = 0; i < 12; i++)
                sum += (isbn12[i] - '0') * (i % 2 == 0 ? 1 : 3);
            return ((10 - sum % 10) % 10).ToString();
        }

        /// <summary>
        /// A book's measurement in one form, "185mm×260mm" (cm as mm): from "185*260", "18.5cm x 26cm",
        /// "185×260×15mm"; a text without two numbers comes back trimmed.
        /// </summary>
        public static string FormatMeasurement(string value)
        {
            string text = (value ?? "").Normalize(NormalizationForm.FormKC).Trim();
            MatchCollection numbers = Regex.Matches(text, @"(\d+(?:\.\d+)?)\s*(cm|mm|厘米|毫米)?", RegexOptions.IgnoreCase);
            if (numbers.Count < 2)
                return text;
            string[] parts = new string[numbers.Count];
            for (int i = 0; i < numbers.Count; i++)
            {
                decimal n = decimal.Parse(numbers[i].Groups[1].Value, CultureInfo.InvariantCulture);
                string unit = numbers[i].Groups[2].Value.ToLowerInvariant();
                if (unit == "cm" || unit == "厘米" || unit == "" && Regex.IsMatch(text, "cm|厘米", RegexOptions.IgnoreCase))
                    n *= 10;
                parts[i] = n.ToString("0.##", CultureInfo.InvariantCulture) + "mm";
            }
            return string.Join("×", parts);
        }
    }
}
