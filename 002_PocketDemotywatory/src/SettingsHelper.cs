using System;
using Microsoft.Win32;

namespace PocketDemotywatory
{
    /// <summary>
    /// Pomocnnik ustawień.
    /// </summary>
    internal static class SettingsHelper
    {
        /// <summary>
        /// Klucze.
        /// </summary>
        internal enum Keys
        {
            /// <summary>
            /// Buforowanie na karcie pamięci.
            /// </summary>
            CacheOnCard
        }

        /// <summary>
        /// Nazwa rejestru.
        /// </summary>
        private const string RegistryKeyName = @"Software\Belvovik\PocketDemotywatory";
        /// <summary>
        /// Domyślna wartość buforowania na karcie pamięci.
        /// </summary>
        private const bool DefaultCacheOnCard = false;

        /// <summary>
        /// Reads a flag from HKLM\Software\Belvovik\PocketDemotywatory. If the key cannot be opened,
        /// does not exist, or the value is missing or empty, the per-key default is returned
        /// instead of an error.
        /// </summary>
        internal static bool GetBoolean(Keys key)
        {
            RegistryKey registryKey;
            try
            {
                registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SettingsHelper.RegistryKeyName);
            }
            catch 
            {
                // Any failure opening the key is treated like a missing key and gives the default.
                switch (key)
                {
                    case SettingsHelper.Keys.CacheOnCard:
                        return SettingsHelper.DefaultCacheOnCard;
                    default: 
                        return false;
                }
            }
            if (registryKey == null)
            {
                switch (key)
                {
                    case SettingsHelper.Keys.CacheOnCard:
                        return SettingsHelper.DefaultCacheOnCard;
                    default:
                        return false;
                }
            }
            // A failed read leaves value null, which the check below turns into the default.
            object value = null;
            try
            {
                value = registryKey.GetValue(key.ToString());
                registryKey.Close();
            }
            catch (Exception)
            {
            }
            if (value == null || value.ToString().Length == 0)
            {
                switch (key)
                {
                    case SettingsHelper.Keys.CacheOnCard:
                        return SettingsHelper.DefaultCacheOnCard;
                    default:
                        return false;
                }
            }
            // Set stores the bool by value name, and Convert.ToBoolean turns the stored value back
            // into a bool. A non-empty value it cannot parse throws here.
            return Convert.ToBoolean(value);
        }

        /// <summary>
        /// Creates the key when it is absent. If the key cannot be created or closing cannot save it,
        /// the setting is silently not saved.
        /// </summary>
        internal static void Set(Keys key, bool value)
        {
            RegistryKey registryKey;
            try
            {
                registryKey = Registry.LocalMachine.CreateSubKey(SettingsHelper.RegistryKeyName);
            }
            catch (Exception)
            {
                return;
            }
            if (registryKey == null)
            {
                return;
            }
            registryKey.SetValue(key.ToString(), value);
            try
            {
                registryKey.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
