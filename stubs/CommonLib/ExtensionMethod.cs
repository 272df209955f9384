// Stand-in for the maker's CommonLib.ExtensionMethod: conversions the BLL calls.
namespace CommonLib
{
    public static class ExtensionMethod
    {
        /// <summary>The number in the text, or 0 where it is none.</summary>
        public static int ToInt32(this string value)
        {
            int result;
            return int.TryParse(value, out result) ? result : 0;
        }

        /// <summary>The number in the text, or defaultValue where it is none.</summary>
        public static int ToInt32(this string value, int defaultValue)
        {
            int result;
            return int.TryParse(value, out result) ? result : defaultValue;
        }

        public static int ToInt32(this double value)
        {
            return System.Convert.ToInt32(value);
        }

        /// <summary>The decimal number in the text, or 0 where it is none.</summary>
        public static decimal ToDecimal(this string value)
        {
            decimal result;
            return decimal.TryParse(value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out result) ? result : 0m;
        }

        /// <summary>An ASCII digit.</summary>
        public static bool IsNumberChar(byte b)
        {
            return b >= (byte)'0' && b <= (byte)'9';
        }

        /// <summary>The text without control, format and other invisible characters.</summary>
        public static string RemoveInvalidChar(this string value)
        {
            return StringUtil.RemoveSpecialUnvisibleChar(value ?? "");
        }

        /// <summary>The text without every trailing repeat of trim.</summary>
        public static string TrimEnd(this string s, string trim)
        {
            if (string.IsNullOrEmpty(trim))
                return s;
            while (s.EndsWith(trim))
                s = s.Substring(0, s.Length - trim.Length);
            return s;
        }

        /// <summary>The start of the text that fits in length bytes, a Chinese (non-ASCII) character counting two.</summary>
        public static string SubStringChinese(this string value, int length)
        {
            int bytes = 0;
            for (int i = 0; i < value.Length; i++)
            {
                bytes += value[i] > 127 ? 2 : 1;
                if (bytes > length)
                    return value.Substring(0, i);
            }
            return value;
        }

        /// <summary>The text is a number, such as "12", "-3" or "12.50".</summary>
        public static bool IsNumberic(this string value)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(value ?? "", @"^[+-]?\d+(\.\d+)?$");
        }
    }
}
