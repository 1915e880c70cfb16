// Stand-in for the runtime that loads the screen: its translation table, "key=value" lines in the
// file at the path in LANGUAGE_FILE.
using System;
using System.IO;
using System.Linq;

namespace LanguageEditor
{
    public static class LanguageRuntime
    {
        /// <summary>
        /// The translation of the key, or the key itself where there is no such file or entry.
        /// </summary>
        public static string GetValue(string key)
        {
            string path = Environment.GetEnvironmentVariable("LANGUAGE_FILE");
            if (path == null || !File.Exists(path))
            {
                return key;
            }
            string line = File.ReadLines(path).FirstOrDefault(l => l.StartsWith(key + "="));
            return line == null ? key : line.Substring(key.Length + 1);
        }
    }
}
