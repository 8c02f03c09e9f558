// Stand-in for the engine's PlayerPrefs (UnityEngine): string settings kept in memory and written
// to playerprefs.txt in the save folder by Save.
using System;
using System.Collections.Generic;
using System.IO;
using kairo.unity;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FILE = "playerprefs.txt";
        private static readonly object lock_ = new object();
        private static Dictionary<string, string> values_;
        private static string loadedFrom_;

        public static void SetString(string key, string value)
        {
            lock (lock_)
            {
                Values()[key] = value;
            }
        }

        /// <summary>The stored value, or "" for a missing key.</summary>
        public static string GetString(string key)
        {
            lock (lock_)
            {
                string value;
                return Values().TryGetValue(key, out value) ? value : "";
            }
        }

        public static void DeleteKey(string key)
        {
            lock (lock_)
            {
                Values().Remove(key);
            }
        }

        /// <summary>Writes all values, one "key\tvalue" line each (both escaped), and prints "save: playerprefs.txt".</summary>
        public static void Save()
        {
            lock (lock_)
            {
                List<string> lines = new List<string>();
                foreach (KeyValuePair<string, string> kv in Values())
                {
                    lines.Add(Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value));
                }
                File.WriteAllLines(Path.Combine(Host.SaveDir, FILE), lines);
                Host.Print("save: " + FILE);
            }
        }

        /// <summary>The values, read from the file of the current save folder when first needed there.</summary>
        private static Dictionary<string, string> Values()
        {
            string path = Path.Combine(Host.SaveDir, FILE);
            if (values_ == null || loadedFrom_ != path)
            {
                values_ = new Dictionary<string, string>();
                loadedFrom_ = path;
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab >= 0)
                        {
                            values_[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                        }
                    }
                }
            }
            return values_;
        }
    }
}
