// Stand-in for the phone itself: the state that the platform and device stand-ins read and
// write (named values, the registry), the device log, and the hardware keys.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.IsolatedStorage;

namespace PhoneState
{
    public static class Phone
    {
        static readonly object gate = new object();
        static readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, object> registry = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        static readonly List<string> log = new List<string>();
        // The phone a thread's work belongs to: an app started on an earlier phone in this
        // process (its timers, its threads) is gone and writes nothing to this one's log.
        static readonly System.Threading.AsyncLocal<int> owner = new System.Threading.AsyncLocal<int>();
        static int phone;

        /// <summary>Each phone (process) has isolated storage of its own.</summary>
        static Phone()
        {
            string data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "phone-" + Environment.ProcessId);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
            AppDomain.CurrentDomain.ProcessExit += (s, e) =>
            {
                try { System.IO.Directory.Delete(data, true); } catch (System.IO.IOException) { }
            };
        }

        /// <summary>Raised (on any thread) for a hardware key the phone itself sends.</summary>
        public static event Action<int> KeySent;

        public static void Reset()
        {
            lock (gate)
            {
                values.Clear();
                registry.Clear();
                log.Clear();
                owner.Value = ++phone;
            }
            AllKeys = false;
            IsolatedStorageSettings.Reset();
            try
            {
                using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    foreach (string file in store.GetFileNames("*"))
                        store.DeleteFile(file);
                    foreach (string dir in store.GetDirectoryNames("*"))
                        DeleteDirectory(store, dir);
                }
            }
            catch (IsolatedStorageException) { }
        }

        static void DeleteDirectory(IsolatedStorageFile store, string dir)
        {
            foreach (string file in store.GetFileNames(dir + "/*"))
                store.DeleteFile(dir + "/" + file);
            foreach (string sub in store.GetDirectoryNames(dir + "/*"))
                DeleteDirectory(store, dir + "/" + sub);
            store.DeleteDirectory(dir);
        }

        /// <summary>A line of `set NAME=VALUE`: a registry value when NAME starts with a hive
        /// (HKLM\Path\Name, VALUE "dword:hex" for a DWORD), else a named value.</summary>
        public static void SetLine(string assignment)
        {
            int eq = assignment.IndexOf('=');
            if (eq <= 0)
                throw new FormatException("expected NAME=VALUE: " + assignment);
            string name = assignment.Substring(0, eq).Trim(), value = assignment.Substring(eq + 1);
            if (HiveOf(name) >= 0)
            {
                int slash = name.LastIndexOf('\\');
                object data = value.StartsWith("dword:", StringComparison.OrdinalIgnoreCase)
                    ? (object)uint.Parse(value.Substring(6), NumberStyles.HexNumber) : value;
                SetRegistry(name.Substring(0, slash), name.Substring(slash + 1), data);
            }
            else
                Set(name, value);
        }

        public static string Get(string name, string defaultValue = null)
        {
            lock (gate)
                return values.TryGetValue(name, out string value) ? value : defaultValue;
        }

        public static int GetInt(string name, int defaultValue = 0)
        {
            string value = Get(name);
            return value != null && int.TryParse(value, out int n) ? n : defaultValue;
        }

        public static double GetDouble(string name, double defaultValue = 0)
        {
            string value = Get(name);
            return value != null && double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double n) ? n : defaultValue;
        }

        public static void Set(string name, string value)
        {
            lock (gate)
                values[name] = value;
        }

        public static void Set(string name, int value)
        {
            Set(name, value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>HKEY_CLASSES_ROOT 0, HKEY_CURRENT_USER 1, HKEY_LOCAL_MACHINE 2, HKEY_USERS 3.</summary>
        public static readonly string[] Hives = { "HKCR", "HKCU", "HKLM", "HKU" };

        static int HiveOf(string path)
        {
            string head = path.Split('\\')[0];
            return Array.FindIndex(Hives, h => string.Equals(h, head, StringComparison.OrdinalIgnoreCase));
        }

        static string Key(string path, string name)
        {
            return path.TrimEnd('\\') + "\\" + name;
        }

        /// <summary>The value at KEY (hive first, e.g. HKLM\Ident) and NAME: a string, a uint (DWORD) or null.</summary>
        public static object GetRegistry(string key, string name)
        {
            lock (gate)
                return registry.TryGetValue(Key(key, name), out object value) ? value : null;
        }

        public static object GetRegistry(int hive, string path, string name)
        {
            return GetRegistry(Hives[hive] + "\\" + path, name);
        }

        public static void SetRegistry(string key, string name, object value)
        {
            lock (gate)
                registry[Key(key, name)] = value;
        }

        public static void SetRegistry(int hive, string path, string name, object value)
        {
            SetRegistry(Hives[hive] + "\\" + path, name, value);
        }

        public static void Log(string line)
        {
            lock (gate)
                if (owner.Value == phone)
                    log.Add(line);
        }

        /// <summary>The device log: one line for each call a stand-in took.</summary>
        public static List<string> DeviceLog
        {
            get { lock (gate) return new List<string>(log); }
        }

        /// <summary>While set, the phone hands every hardware key, Back included (0x1B), to the app as a key.</summary>
        public static bool AllKeys { get; set; }

        /// <summary>A hardware key the phone sends to the app (0x1B: Back).</summary>
        public static void SendKey(int code)
        {
            KeySent?.Invoke(code);
        }
    }
}
