using System;
using System.IO;
using System.Text;

namespace BELVOLOR.Construction.Util
{
    /// <summary>
    /// Reads the INI files that Parameter and WellDeployParameter write: "[section]" headers and
    /// "key=value" lines, in Encoding.Default.
    /// </summary>
    public static class INIHelper
    {
        /// <summary>
        /// The value of key in section, keys and values trimmed, or defaultValue when the file,
        /// the section or the key is missing.
        /// </summary>
        public static string Read(string section, string key, string defaultValue, string path)
        {
            if (!File.Exists(path))
            {
                return defaultValue;
            }
            bool inSection = false;
            foreach (string raw in File.ReadAllLines(path, Encoding.Default))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    continue;
                }
                int equals = line.IndexOf('=');
                if (inSection && equals > 0 && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(equals + 1).Trim();
                }
            }
            return defaultValue;
        }
    }
}
