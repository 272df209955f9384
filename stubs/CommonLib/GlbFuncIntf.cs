// Stand-in for the maker's CommonLib.GlbFuncIntf: settings from the program's appSettings and a local
// user settings file, plus the small helpers the BLL calls. Written from its callers.
using System;
using System.Collections.Generic;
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

        /// <summary>Settings written in this run: under Mono, RefreshSection does not show them to AppSettings.</summary>
        private static readonly Dictionary<string, string> written = new Dictionary<string, string>();

        public static string GetDateFmt(DateTime dt)
        {
            return dt.ToString("yyyy-MM-dd");
        }

        public static object ReadCfgAsObj(string key)
        {
            return written.ContainsKey(key) ? written[key] : ConfigurationManager.AppSettings[key];
        }

        public static string ReadCfgAsString(string key)
        {
            return ReadCfgAsString(key, "");
        }

        public static string ReadCfgAsString(string key, string defaultValue)
        {
            return written.ContainsKey(key) ? written[key] : ConfigurationManager.AppSettings[key] ?? defaultValue;
        }

        public static void WriteCfgByString(string key, string value)
        {
            var map = new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile };
            Configuration cfg = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            cfg.AppSettings.Settings.Remove(key);
            cfg.AppSettings.Settings.Add(key, value);
            cfg.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
            written[key] = value;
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
