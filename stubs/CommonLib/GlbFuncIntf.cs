// Stand-in for the maker's CommonLib.GlbFuncIntf: settings from the program's appSettings and a local
// user settings file, plus the small helpers the BLL calls. Written from its callers.
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace CommonLib
{
    public static class GlbFuncIntf
    {
        /// <summary>The local user settings file, beside the program.</summary>
        public static string LocalCfgFile
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LocalCfg.xml"); }
        }

        /// <summary>The value as an int; defaultValue where it is null, DBNull or no number.</summary>
        public static int GetIntByObj(object value, int defaultValue)
        {
            int result;
            return value == null || value is DBNull || !int.TryParse(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture), out result) ? defaultValue : result;
        }

        /// <summary>The value as a bool (a number is true where it is not 0); defaultValue where it is null, DBNull or neither.</summary>
        public static bool GetBoolByObject(object value, bool defaultValue)
        {
            if (value == null || value is DBNull)
                return defaultValue;
            string text = value.ToString().Trim();
            bool b;
            decimal d;
            if (bool.TryParse(text, out b))
                return b;
            return decimal.TryParse(text, out d) ? d != 0 : defaultValue;
        }

        /// <summary>Only the digits of the text ("978-7-302" gives "9787302").</summary>
        public static string GetDigit(string value)
        {
            return System.Text.RegularExpressions.Regex.Replace(value ?? "", "[^0-9]", "");
        }

        /// <summary>A date ("2024-01", "2024.1", "2024年1月", "202401", "2024/1/5") as the int yyyyMM; "" stays "" and passes.</summary>
        public static bool ConvertIntDateTime(string value, ref object result)
        {
            int date;
            result = value;
            if (string.IsNullOrEmpty(value))
                return true;
            if (!DateToInt(value, out date))
                return false;
            result = date / 100;
            return true;
        }

        public static string GetDateFmt(DateTime dt)
        {
            return dt.ToString("yyyy-MM-dd");
        }

        /// <summary>The date as the number yyyyMMdd (20240131).</summary>
        public static int GetDateFmtInt(DateTime dt)
        {
            return int.Parse(dt.ToString("yyyyMMdd"));
        }

        /// <summary>The settings written by this process, which it reads back before the config file's.</summary>
        private static readonly System.Collections.Generic.Dictionary<string, string> mWritten = new System.Collections.Generic.Dictionary<string, string>();

        public static object ReadCfgAsObj(string key)
        {
            lock (mWritten)
                return mWritten.ContainsKey(key) ? mWritten[key] : ConfigurationManager.AppSettings[key];
        }

        public static string ReadCfgAsString(string key)
        {
            return ReadCfgAsString(key, "");
        }

        public static string ReadCfgAsString(string key, string defaultValue)
        {
            return (string)ReadCfgAsObj(key) ?? defaultValue;
        }

        public static void WriteCfgByString(string key, string value)
        {
            var map = new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile };
            Configuration cfg = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            cfg.AppSettings.Settings.Remove(key);
            cfg.AppSettings.Settings.Add(key, value);
            cfg.Save(ConfigurationSaveMode.Modified);
            lock (mWritten)
                mWritten[key] = value;
        }

        public static string ReadLocalCfgAsString(string key, string defaultValue)
        {
            XmlDocument doc = LoadLocalCfg();
            XmlElement node = (XmlElement)doc.DocumentElement.SelectSingleNode("add[@key='" + key + "']");
            return node == null ? defaultValue : node.GetAttribute("value");
        }

        public static void WriteLocalCfgByString(string key, string value)
        {
            XmlDocument doc = LoadLocalCfg();
            XmlElement node = (XmlElement)doc.DocumentElement.SelectSingleNode("add[@key='" + key + "']");
            if (node == null)
            {
                node = doc.CreateElement("add");
                node.SetAttribute("key", key);
                doc.DocumentElement.AppendChild(node);
            }
            node.SetAttribute("value", value);
            doc.Save(LocalCfgFile);
        }

        private static JiebaNet.Segmenter.JiebaSegmenter mSegmenter;

        /// <summary>The text cut into words by jieba.NET (its dictionary in Resources/ beside the program), joined by spaces.</summary>
        public static string JiebaSegmenter(string text)
        {
            if (mSegmenter == null)
                mSegmenter = new JiebaNet.Segmenter.JiebaSegmenter();
            return string.Join(" ", mSegmenter.Cut(text ?? ""));
        }

        /// <summary>The text holds one of the characters.</summary>
        public static bool CheckContainChar(string value, char[] chars)
        {
            return StringUtil.CheckContainChar(value, chars);
        }

        /// <summary>The strings without repeats, in their first order.</summary>
        public static string[] RemoveTheSameStringInArray(string[] values)
        {
            return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Distinct(values));
        }

        /// <summary>Whether this program runs as the test system (setting IsTestSystem = 1).</summary>
        public static bool IsTestSystem
        {
            get { return ReadCfgAsString("IsTestSystem", "0") == "1"; }
        }

        /// <summary>The node of the XML file at the dotted path from its root element ("System.Version"), or null.</summary>
        public static XmlNode getNode(string file, string path, out XmlDocument doc)
        {
            doc = new XmlDocument();
            doc.Load(file);
            return doc.SelectSingleNode("/" + path.Replace('.', '/'));
        }

        public static string CharToHalf(string value)
        {
            return StringUtil.CharToHalf(value);
        }

        /// <summary>The text without blanks of any kind.</summary>
        public static string ClearSpace(string value)
        {
            return Regex.Replace(value ?? "", @"\s", "");
        }

        /// <summary>
        /// Chinese numerals as digits: a run with 十 or 百 by its value ("第十二版" → "第12版"), one
        /// without digit by digit ("二〇二四" → "2024").
        /// </summary>
        public static string ReplaceDigitCn(string value)
        {
            const string digits = "〇一二三四五六七八九";
            return Regex.Replace(value ?? "", "[零〇一二两三四五六七八九十百]+", m =>
            {
                string run = m.Value.Replace('零', '〇').Replace('两', '二');
                if (run.IndexOf('十') < 0 && run.IndexOf('百') < 0)
                    return string.Concat(run.Select(ch => digits.IndexOf(ch).ToString()));
                int total = 0, digit = 0;
                foreach (char ch in run)
                {
                    if (ch == '百' || ch == '十')
                    {
                        total += (digit == 0 ? 1 : digit) * (ch == '百' ? 100 : 10);
                        digit = 0;
                    }
                    else
                        digit = digits.IndexOf(ch);
                }
                return (total + digit).ToString();
            });
        }

        /// <summary>Every character is one of the valid ones.</summary>
        public static bool CheckContainAllChar(string valid, char[] chars)
        {
            return StringUtil.CheckContainAllChar(valid, chars);
        }

        /// <summary>The text without the characters given.</summary>
        public static string RemoveCharInString(string value, char[] chars)
        {
            return new string((value ?? "").Where(ch => Array.IndexOf(chars, ch) < 0).ToArray());
        }

        /// <summary>The text is Latin letters only (not empty).</summary>
        public static bool CheckOnlyLetter(string value)
        {
            return StringUtil.CheckOnlyLetter(value);
        }

        /// <summary>The text is digits only (not empty).</summary>
        public static bool CheckOnlyNumber(string value)
        {
            return Regex.IsMatch(value ?? "", "^[0-9]+$");
        }

        /// <summary>The length of the longest run of digits.</summary>
        public static int GetMaxCountOfContinuousNumber(string value)
        {
            return StringUtil.GetMaxCountOfContinuousNumber(value);
        }

        /// <summary>The circled number ① to ⑳.</summary>
        public static string GetCircleNumber(int number)
        {
            return StringUtil.GetCircleNumber(number);
        }

        /// <summary>A date and perhaps a time ("2024-01-05 10:30", "2024年1月5日", "20240105") as the int yyyyMMdd; "" stays "" and passes.</summary>
        public static bool ConvertDateTimeStringToInt(string value, ref object result)
        {
            int date;
            result = value;
            if (string.IsNullOrEmpty(value))
                return true;
            if (!DateToInt(value, out date))
                return false;
            result = date;
            return true;
        }

        /// <summary>yyyyMMdd of a date's text, the day 1 where it names only the month; an Excel day number (5 digits) its day.</summary>
        private static bool DateToInt(string value, out int date)
        {
            date = 0;
            if (Regex.IsMatch(value.Trim(), @"^\d{5}$"))
            {
                date = int.Parse(DateTime.FromOADate(int.Parse(value.Trim())).ToString("yyyyMMdd"));
                return true;
            }
            Match m = Regex.Match(CharToHalf(value).Trim(), @"^(\d{4})(?:(\d{2})(\d{2})?|[-./年](\d{1,2})月?(?:[-./](\d{1,2})日?|(\d{1,2})日)?)(?:\s.*)?$");
            if (!m.Success)
                return false;
            int year = int.Parse(m.Groups[1].Value);
            int month = int.Parse(m.Groups[2].Success ? m.Groups[2].Value : m.Groups[4].Value);
            string dayText = m.Groups[3].Success ? m.Groups[3].Value : m.Groups[5].Success ? m.Groups[5].Value : m.Groups[6].Value;
            int day = dayText == "" ? 1 : int.Parse(dayText);
            if (year < 1 || month < 1 || month > 12 || day < 1 || day > DateTime.DaysInMonth(year, month))
                return false;
            date = year * 10000 + month * 100 + day;
            return true;
        }

        /// <summary>The text as a whole number; "" gives 0.</summary>
        public static bool GetIntByString(string value, ref int result)
        {
            result = 0;
            return string.IsNullOrEmpty(value) || int.TryParse(value.Trim(), out result);
        }

        private static XmlDocument LoadLocalCfg()
        {
            XmlDocument doc = new XmlDocument();
            if (File.Exists(LocalCfgFile))
                doc.Load(LocalCfgFile);
            else
                doc.AppendChild(doc.CreateElement("settings"));
            return doc;
        }
    }
}
