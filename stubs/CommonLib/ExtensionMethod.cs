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

        /// <summary>The text without the trailing repeats of the string.</summary>
        public static string TrimEnd(this string value, string trimString)
        {
            while (!string.IsNullOrEmpty(trimString) && value.EndsWith(trimString))
                value = value.Substring(0, value.Length - trimString.Length);
            return value;
        }
    }
}
