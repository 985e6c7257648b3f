/*
 * Gives string-valued access to subkeys of HKEY_LOCAL_MACHINE or HKEY_CURRENT_USER. Each method
 * opens and disposes its own handle, so calls share no state. GetValue and SetValue need the key
 * to exist already, which CreateKey can arrange, and throw a KeyNotFoundException otherwise.
 */
using Microsoft.Win32;
using System.Collections.Generic;

namespace PointMap.Helpers
{
    public static class RegistryHelper
    {
        public static string GetValue(string key, string valueKey, RegisteryKeyTypes keyType)
        {
            if (!KeyExists(key, keyType))
            {
                throw new KeyNotFoundException(key);
            }

            using (RegistryKey registeryKey = GetRoot(keyType).OpenSubKey(key))
            {
                // A missing value makes GetValue return null, and ToString then throws;
                // KeyAndValueExists can check for this beforehand.
                return registeryKey.GetValue(valueKey).ToString();
            }
        }

        public static bool KeyExists(string key, RegisteryKeyTypes keyType)
        {
            using (RegistryKey registeryKey = GetRoot(keyType).OpenSubKey(key))
            {
                if (registeryKey != null)
                    return true;
            }
            return false;
        }

        public static bool KeyAndValueExists(string key, string valueKey, RegisteryKeyTypes keyType)
        {
            if (key == null)
                return false;

            using (RegistryKey registeryKey = GetRoot(keyType).OpenSubKey(key))
            {
                // A null valueKey or a missing key gives false rather than an exception.
                return ((registeryKey != null) && (valueKey != null) && (registeryKey.GetValue(valueKey) != null));
            }
        }

        public static void CreateKey(string key, RegisteryKeyTypes keyType)
        {
            if (KeyExists(key, keyType))
            {
                return;
            }
            // CreateSubKey creates every missing level of a nested path.
            GetRoot(keyType).CreateSubKey(key);
        }

        public static void SetValue(string key, string label, string value, RegisteryKeyTypes keyType)
        {
            if (!KeyExists(key, keyType))
            {
                throw new KeyNotFoundException(key);
            }
            // Opened as writable; the one-argument OpenSubKey overload returns a read-only key, on
            // which SetValue fails.
            using (RegistryKey registeryKey = GetRoot(keyType).OpenSubKey(key, true))
            {
                registeryKey.SetValue(label, value);
            }
            GetRoot(keyType).CreateSubKey(key);
        }

        private static RegistryKey GetRoot(RegisteryKeyTypes keyTypes)
        {
            switch (keyTypes)
            {
                case RegisteryKeyTypes.HKEY_LOCAL_MACHINE:
                    return Registry.LocalMachine;
                case RegisteryKeyTypes.HKEY_CURRENT_USER:
                // Any value other than HKEY_LOCAL_MACHINE, including an undefined enum value,
                // resolves to the current-user hive.
                default:
                    return Registry.CurrentUser;
            }
        }
    }
}
