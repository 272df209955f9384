// Stand-in for the maker's CommonLib.BookCommonProcess: the normalising of a book's fields (ISBN, price,
// title, series, edition, names, theme word, CIP, publishing date, introductions). Written from its callers.
using System;
using System.Globalization;
using System.Linq;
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

        /// <summary>The price in the value's text, as formatPrice(string).</summary>
        public static decimal formatPrice(object price)
        {
            return formatPrice(price == null || price == DBNull.Value ? "" : price.ToString());
        }

        // the symbols a title or series title may not end with
        private static readonly char[] TitleTailSymbols = " \t\u3000,，.。;；:：、!！?？《》〈〉<>\"“”'‘’-—_·/\\|".ToCharArray();

        /// <summary>
        /// The title without the symbols it may not end with (book-title marks included); a series named at
        /// its end in brackets ("三体（中国科幻基石丛书）": a part ending in 丛书, 系列, 文库 or 书系) is taken off
        /// into seriesTitle.
        /// </summary>
        public static string FormatTitle(string title, ref string seriesTitle)
        {
            string t = (title ?? "").Trim();
            Match m = Regex.Match(t, @"[(（\[【]([^()（）\[\]【】]*(丛书|系列|文库|书系))[)）\]】]$");
            if (m.Success && m.Index > 0)
            {
                seriesTitle = m.Groups[1].Value;
                t = t.Substring(0, m.Index);
            }
            t = t.TrimEnd(TitleTailSymbols);
            return t.IndexOf('》') < 0 ? t.TrimStart('《', '〈') : t;
        }

        /// <summary>The series title without its surrounding book-title marks or brackets and trailing symbols.</summary>
        public static string FormatSeriesTitle(string seriesTitle)
        {
            string t = (seriesTitle ?? "").Trim();
            Match m = Regex.Match(t, @"^[《〈(（\[【](.*)[》〉)）\]】]$");
            if (m.Success)
                t = m.Groups[1].Value.Trim();
            return t.TrimEnd(TitleTailSymbols).TrimStart('《', '〈');
        }

        /// <summary>The edition a title names ("第2版", "第二版", "(修订第3版)") as "N版"; "" where it names none.</summary>
        public static string formatBookVersionInTitle(object title)
        {
            Match m = Regex.Match(title == null ? "" : title.ToString(), @"第?([0-9０-９一二三四五六七八九十]+)版");
            return m.Success ? ToNumber(m.Groups[1].Value) + "版" : "";
        }

        /// <summary>
        /// An edition and printing ("第2版第3次印刷", "2版3次", "第二版") as "N版N次", or the part that is there
        /// ("2版", "3次"); the text as it is where it names neither.
        /// </summary>
        public static string FormatBookVersion(object version)
        {
            string text = version == null ? "" : version.ToString().Trim();
            Match ed = Regex.Match(text, @"([0-9０-９一二三四五六七八九十]+)版");
            Match pr = Regex.Match(text, @"([0-9０-９一二三四五六七八九十]+)次");
            if (!ed.Success && !pr.Success)
                return text;
            return (ed.Success ? ToNumber(ed.Groups[1].Value) + "版" : "") + (pr.Success ? ToNumber(pr.Groups[1].Value) + "次" : "");
        }

        // digits (half- or full-width) or Chinese numerals up to 99 as a number
        private static string ToNumber(string text)
        {
            text = text.Normalize(NormalizationForm.FormKC);
            if (Regex.IsMatch(text, @"^\d+$"))
                return int.Parse(text).ToString();
            const string digits = "零一二三四五六七八九";
            int ten = text.IndexOf('十');
            if (ten < 0)
                return digits.IndexOf(text[0]).ToString();
            int high = ten == 0 ? 1 : digits.IndexOf(text[ten - 1]);
            int low = ten == text.Length - 1 ? 0 : digits.IndexOf(text[ten + 1]);
            return (high * 10 + low).ToString();
        }

        /// <summary>A two-character Chinese name written with spaces between its characters ("张　三") closed up ("张三").</summary>
        public static string FormatTwoCharChineseName(string names)
        {
            return Regex.Replace(names ?? "", @"(?<![\u4e00-\u9fa5])([\u4e00-\u9fa5])[ \u3000]+([\u4e00-\u9fa5])(?![\u4e00-\u9fa5])", "$1$2");
        }

        /// <summary>A theme word in its standard form "词-词-词": each dash half-width and single, no spaces around them, none at the ends.</summary>
        public static string FormatThemeWord(string themeWord)
        {
            string t = Regex.Replace(themeWord ?? "", @"[ \u3000]*[-－—]+[ \u3000]*", "-");
            return t.Trim().Trim('-');
        }

        /// <summary>A CIP class code half-width, upper-case, without spaces, its long dashes and colons as "-" and ":".</summary>
        public static string FormatCIP(string cip)
        {
            return Regex.Replace(StringUtil.CharToHalf(cip ?? ""), @"\s", "").Replace("—", "-").ToUpper();
        }

        /// <summary>A publishing date ("2015-06", "2015年6月", "2015.6.1", "20150601", a date) as yyyyMM; "" where it is none.</summary>
        public static string formatPublishDate(object date)
        {
            if (date == null || date == DBNull.Value)
                return "";
            if (date is DateTime)
                return ((DateTime)date).ToString("yyyyMM");
            string text = StringUtil.CharToHalf(date.ToString()).Trim();
            if (Regex.IsMatch(text, @"^\d{6}(\d{2})?$"))
                return text.Substring(0, 6);
            Match m = Regex.Match(text, @"^(\d{4})\s*[年\-/.]\s*(\d{1,2})(?!\d)");
            if (m.Success)
                return m.Groups[1].Value + m.Groups[2].Value.PadLeft(2, '0');
            DateTime value;
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out value) ? value.ToString("yyyyMM") : "";
        }

        /// <summary>
        /// Authors as written in a book ("（美）约翰·史密斯，李四、王五"): brackets as "[ ]" (so "[美]"), the names
        /// separated by single commas, without spaces around them.
        /// </summary>
        public static string FormatOriAuthor(object author)
        {
            if (author == null || author == DBNull.Value)
                return "";
            string t = StringUtil.ReplaceString(author.ToString(), new[] { "（", "(", "【", "〔" }, "[");
            t = StringUtil.ReplaceString(t, new[] { "）", ")", "】", "〕" }, "]");
            return string.Join(",", Regex.Split(t, "[,，、;；]").Select(n => n.Trim(' ', '\u3000')).Where(n => n != ""));
        }

        /// <summary>An introduction's text: each paragraph trimmed (full-width spaces too), empty lines dropped, lines joined by CRLF.</summary>
        public static string StandardIntroduction(string text)
        {
            return string.Join("\r\n", Regex.Split(text ?? "", @"\r\n|\r|\n").Select(l => l.Trim(' ', '\t', '\u3000')).Where(l => l != ""));
        }

        /// <summary>
        /// An author's name as stored: invisible characters dropped, full-width letters and digits made
        /// half-width, the dots between the parts of a foreign name made "·", runs of spaces made one, trimmed.
        /// </summary>
        public static string StandardAuthorName(string name)
        {
            string value = StringUtil.RemoveSpecialUnvisibleChar(Regex.Replace(name ?? "", @"[\s\u3000]+", " "));
            value = Regex.Replace(value, "[Ａ-Ｚａ-ｚ０-９]", m => ((char)(m.Value[0] - 0xFEE0)).ToString());
            return Regex.Replace(value, "[•・‧･∙]", "·").Trim();
        }

        /// <summary>A foreign name as stored: invisible characters dropped, full-width signs made half-width, runs of spaces made one, trimmed.</summary>
        public static string StandardAuthor_E(string name)
        {
            string value = StringUtil.RemoveSpecialUnvisibleChar(Regex.Replace(name ?? "", @"[\s\u3000]+", " "));
            return Regex.Replace(value, "[！-～]", m => ((char)(m.Value[0] - 0xFEE0)).ToString()).Trim();
        }

    }
}
