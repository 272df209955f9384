// Stand-in for the maker's CommonLib.GlbFuncIntf: settings from the program's appSettings and a local
// user settings file, plus the small helpers the BLL calls. Written from its callers.
using System;
using System.Configuration;
using System.IO;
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

        /// <summary>
        /// A date written as a number into a date text: yyyyMMdd gives "yyyy-MM-dd", yyyyMM gives
        /// "yyyy-MM", an Excel day number (up to 5 digits) its day "yyyy-MM-dd"; value is left as it is
        /// where the text is no such number.
        /// </summary>
        public static void ConvertIntDateTime(string text, ref object value)
        {
            string s = (text ?? "").Trim();
            DateTime dt;
            if (!System.Text.RegularExpressions.Regex.IsMatch(s, @"^\d+$"))
                return;
            if (s.Length == 8 && DateTime.TryParseExact(s, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dt))
                value = dt.ToString("yyyy-MM-dd");
            else if (s.Length == 6 && DateTime.TryParseExact(s, "yyyyMM", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dt))
                value = dt.ToString("yyyy-MM");
            else if (s.Length <= 5 && int.Parse(s) > 0)
                value = DateTime.FromOADate(int.Parse(s)).ToString("yyyy-MM-dd");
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
