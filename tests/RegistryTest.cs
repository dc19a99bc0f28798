/*
 * Gives each test a registry snapshot: every value under the settings key plus the Run value is
 * recorded, and then Dispose writes it back. Parallel runs are off because all tests share these
 * keys and the one Settings.Instance.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Arma2BetaList.Tests
{
    /// <summary>
    /// Starts each test as Main does, with Settings.Instance.LoadSettings(), and afterwards puts back
    /// the values of the settings key and the Run value that the test touched.
    /// </summary>
    public abstract class RegistryTest : IDisposable
    {
        protected const string RUN_LOCATION = @"Software\Microsoft\Windows\CurrentVersion\Run";

        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly object runValue;

        protected RegistryTest()
        {
            // CreateSubKey opens or creates the key, so a first run with no key yields an empty
            // snapshot rather than failing.
            RegistryKey key = Registry.CurrentUser.CreateSubKey(Settings.NAME);
            foreach (string name in key.GetValueNames())
                this.values[name] = key.GetValue(name);
            // GetValue gives null when the Run value is absent, and Dispose takes that null to
            // mean delete it.
            this.runValue = Registry.CurrentUser.CreateSubKey(RUN_LOCATION).GetValue(Settings.NAME);

            // Reloads the shared Instance so state left by an earlier test is replaced by what is
            // stored.
            Settings.Instance.LoadSettings();
        }

        protected static object StoredValue(string location, string name)
        {
            return Registry.CurrentUser.CreateSubKey(location).GetValue(name);
        }

        protected static void ClearSettingsKey()
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey(Settings.NAME);
            foreach (string name in key.GetValueNames())
                key.DeleteValue(name);
        }

        public void Dispose()
        {
            // Clearing first removes values a test added; writing the snapshot back alone would
            // leave them behind.
            ClearSettingsKey();
            RegistryKey key = Registry.CurrentUser.CreateSubKey(Settings.NAME);
            foreach (KeyValuePair<string, object> value in this.values)
                key.SetValue(value.Key, value.Value);

            RegistryKey run = Registry.CurrentUser.CreateSubKey(RUN_LOCATION);
            if (this.runValue == null)
                run.DeleteValue(Settings.NAME, false);
            else
                run.SetValue(Settings.NAME, this.runValue);
        }
    }
}
