// Stand-in for the maker's CommonLib.IniHelper: reads of an INI file ([section] and key=value lines).
using System;
using System.Collections.Generic;
using System.IO;

namespace CommonLib
{
    public static class IniHelper
    {
        /// <summary>The key=value lines of the section (its name matched without case), in file order.</summary>
        private static List<KeyValuePair<string, string>> Section(string section, string path)
        {
            List<KeyValuePair<string, string>> lines = new List<KeyValuePair<string, string>>();
            bool inSection = false;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                    inSection = string.Equals(line.Substring(1, line.Length - 2), section, StringComparison.OrdinalIgnoreCase);
                else if (inSection && line.Contains("=") && !line.StartsWith(";"))
                    lines.Add(new KeyValuePair<string, string>(line.Substring(0, line.IndexOf('=')).Trim(), line.Substring(line.IndexOf('=') + 1).Trim()));
            }
            return lines;
        }

        /// <summary>The key's value in the section; def where the file, the section or the key is missing.</summary>
        public static string ReadIniData(string section, string key, string def, string path)
        {
            if (!File.Exists(path))
                return def;
            foreach (KeyValuePair<string, string> kv in Section(section, path))
                if (string.Equals(kv.Key, key, StringComparison.OrdinalIgnoreCase))
                    return kv.Value;
            return def;
        }

        /// <summary>The keys of the section, in file order.</summary>
        public static List<string> ReadSingleSection(string section, string path)
        {
            return Section(section, path).ConvertAll(kv => kv.Key);
        }
    }
}
