// Stand-in for System.IO.IsolatedStorage.IsolatedStorageSettings: the app's settings, read from
// a file of its isolated storage on first use and written back to it by Save.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        const string FileName = "__ApplicationSettings";
        static readonly object gate = new object();
        static IsolatedStorageSettings applicationSettings;
        readonly Dictionary<string, object> items = new Dictionary<string, object>();

        public static IsolatedStorageSettings ApplicationSettings
        {
            get { lock (gate) return applicationSettings ?? (applicationSettings = Load()); }
        }

        /// <summary>Forgets the settings read: the next use reads the store again (a new start of the app).</summary>
        internal static void Reset()
        {
            lock (gate)
                applicationSettings = null;
        }

        public object this[string key]
        {
            get { lock (gate) return items[key]; }
            set { lock (gate) items[key] = value; }
        }

        public bool Contains(string key)
        {
            lock (gate)
                return items.ContainsKey(key);
        }

        /// <summary>
        /// Each value is written as its type's name and its invariant-culture text, and Load turns
        /// that back with Convert.ChangeType, so in this stub only values of convertible types
        /// round-trip; the platform class serializes its dictionary with DataContractSerializer
        /// instead.
        /// </summary>
        public void Save()
        {
            lock (gate)
                using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                using (var writer = new StreamWriter(store.OpenFile(FileName, FileMode.Create)))
                    foreach (KeyValuePair<string, object> item in items)
                        writer.WriteLine(item.Key + "\t" + item.Value.GetType().FullName + "\t" + Convert.ToString(item.Value, CultureInfo.InvariantCulture));
        }

        static IsolatedStorageSettings Load()
        {
            var settings = new IsolatedStorageSettings();
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!store.FileExists(FileName))
                    return settings;
                using (var reader = new StreamReader(store.OpenFile(FileName, FileMode.Open)))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        string[] fields = line.Split('\t');
                        settings.items[fields[0]] = Convert.ChangeType(fields[2], Type.GetType(fields[1]), CultureInfo.InvariantCulture);
                    }
                }
            }
            return settings;
        }
    }
}
