/*
 * Stores and loads settings as values under one subkey of a given registry base key. The typed
 * setters write values through `ToString` (except `SetObject` and `SetStringValue`), and the typed
 * getters read the string back and parse it. Value names are uppercased on write and read. When
 * the base key, subkey or value is missing, or parsing fails, reads fall back to null, -1, false
 * or -1f. For example, `SetBoolValue("Foo", true)` stores "True" under "FOO", and
 * `GetBoolValue("foo")` parses it back to true.
 */
using System;
using Microsoft.Win32;
using System.Globalization;

namespace Jalrivo.DemoParser.GUI
{
    public class RegistryManager
    {
        #region Attributes

        private string SubKey { get; set; }

        private RegistryKey BaseRegistryKey { get; set; }

        CultureInfo culture = CultureInfo.InvariantCulture;

        NumberStyles numberStyles = NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent;

        #endregion Attributes

        #region Constructor

        public RegistryManager(string subKey, RegistryKey baseKey)
        {
            SubKey = subKey;
            BaseRegistryKey = baseKey;
        }

        #endregion Constructor

        #region Helper

        /// <summary>
        /// Opens the subkey read-only and returns null when the base key or the subkey is absent.
        /// The name check is case-insensitive, so a lowercase key still finds the value stored
        /// under its uppercased name.
        /// </summary>
        private object Read(string KeyName)
        {
            // Opening the registry key
            if (BaseRegistryKey == null)
                return null;

            // Open a subKey as read-only
            RegistryKey rk = BaseRegistryKey.OpenSubKey(SubKey);

            // If the RegistrySubKey doesn't exist -> (null)
            if (rk == null) return null;

            if (!ContainsValue(rk, KeyName))
            {
                rk.Close();
                return null;
            }

            // Get the Value
            object value = rk.GetValue(KeyName.ToUpper());

            // Closing the registry
            rk.Close();
            BaseRegistryKey.Close();

            // If the RegistryKey exists I'll return the value(s), otherwise -> (null)
            return value;
        }

        /// <summary>
        /// `CreateSubKey` opens the subkey for writing and creates it if it does not exist yet, so
        /// the first write of a setting needs no setup.
        /// </summary>
        private void Write(string KeyName, object Value)
        {
            // Opening the registry key
            if (BaseRegistryKey == null)
                return;

            // Open a subKey with write-access
            RegistryKey rk = BaseRegistryKey.CreateSubKey(SubKey);

            // If the RegistrySubKey doesn't exist -> (null)
            if (rk == null) return;

            // Save the value
            rk.SetValue(KeyName.ToUpper(), Value);

            // Closing the registry
            rk.Close();
            BaseRegistryKey.Close();
        }

        /// <summary>
        /// Compares value names by lowercasing both sides, matching the uppercase names written by
        /// `Write` regardless of the caller's casing.
        /// </summary>
        private bool ContainsValue(RegistryKey regkey, string valueName)
        {
            foreach (string keyString in regkey.GetValueNames())
            {
                if (keyString.ToLower().Equals(valueName.ToLower()))
                    return true;
            }
            return false;
        }

        #endregion Helper

        #region Interface

        public int GetIntValue(string key)
        {
            int val = -1;
            // A missing value makes `GetStringValue` return null, which `TryParse` rejects, so
            // this returns -1. A stored "-1" gives the same result, so callers cannot tell the two
            // apart.
            bool suc = Int32.TryParse(GetStringValue(key), out val);
            if (!suc)
                val = -1;
            return val;
        }

        public object GetObject(string key)
        {
            return Read(key);

        }

        public bool GetBoolValue(string key)
        {
            bool val = false;
            bool suc = Boolean.TryParse(GetStringValue(key), out val);
            if (!suc)
                val = false;

            return val;
        }

        public float GetFloatValue(string key)
        {
            float val = -1f;

            string str = GetStringValue(key);

            // The style allows a sign, a decimal point and an exponent but not thousands
            // separators or surrounding whitespace. For example, "1.5e3" parses to 1500. The null
            // format provider means the current culture's decimal separator is used.
            bool suc = float.TryParse(str, numberStyles, null, out val);
            if (!suc)
                val = -1f;
            
            return val;
        }

        public string GetStringValue(string key)
        {
            return (string)Read(key);
        }

        public void SetIntValue(string key, int value)
        {
            Write(key, value.ToString());
        }

        public void SetObject(string key, object value)
        {
            Write(key, value);
        }

        public void SetBoolValue(string key, bool value)
        {
            Write(key, value.ToString());
        }

        public void SetFloatValue(string key, float value)
        {
            Write(key, value.ToString());
        }

        public void SetStringValue(string key, string value)
        {
            Write(key, value);
        }

        #endregion Interface
    }
}
