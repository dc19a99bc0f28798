/*
 * Keeps the program's user settings in the current user's registry hive, and keeps one of them,
 * starting with the operating system, as a value under the Windows Run key. A single shared
 * instance opens the settings subkey when the type is first used. LoadSettings then reads every
 * value into fields and marks the object loaded. Each property setter stores its field and calls
 * SaveSettings, which rewrites all values and the Run entry, but only once loading has happened.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Arma2BetaList
{
    public sealed class Settings
    {
        #region singleton

        /// <summary>
        /// Built during type initialization, so the settings subkey is already created or opened
        /// when Instance first returns.
        /// </summary>
        private static readonly Settings instance = new Settings();

        #endregion

        #region constants

        public const string NAME = "Arma 2 Beta List";
        public const string VERSION = "1.15";
        public const string DEVELOPER = "Marek Horvath";
        public DateTime LAST_CHANGE = new DateTime(2013,01,08);

        #endregion

        #region variables

        /// <summary>
        /// The path is relative to HKEY_CURRENT_USER, so starting with the system applies only to
        /// the current user.
        /// </summary>
        private const string RUN_LOCATION = @"Software\Microsoft\Windows\CurrentVersion\Run";

        /// <summary>
        /// This value is not stored under the settings key; it persists only as the Run entry that
        /// LoadSettings checks.
        /// </summary>
        private bool autoStartWithOS;
        private bool alwasyOnTop;
        private bool visibleTaskIcon;
        private int positionLeft;
        private int positionTop;
        private bool visibleChangeLog;
        private int lastestBetaBuild;
        private int refreshDelay;
        private string skin;

        /// <summary>
        /// Stays false until LoadSettings finishes. A property set before then changes only the
        /// field, and LoadSettings later overwrites it.
        /// </summary>
        private bool loaded;
        private RegistryKey key; 

        #endregion

        #region properties

        /// <summary>
        /// Like every setter below, this writes the whole set of values back, so setting one
        /// property also persists all the others.
        /// </summary>
        public bool AutoStartWithOS
        {
            get
            {
                return autoStartWithOS;
            }
            set
            {
                autoStartWithOS = value;      
                SaveSettings();            
            }
        }
        public bool AlwasyOnTop
        {
            get
            {
                return alwasyOnTop;
            }
            set
            {
                alwasyOnTop = value;
                SaveSettings(); 
            }
        }
        public bool VisibleTaskIcon
        {
            get
            {
                return visibleTaskIcon;
            }
            set
            {
                visibleTaskIcon = value;
                SaveSettings();   
            }
        }
        public int PositionLeft
        {
            get
            {
                return positionLeft;
            }
            set
            {  
                positionLeft = value;
                SaveSettings();   
            }
        }
        public int PositionTop
        {
            get
            {
                return positionTop;
            }
            set
            {
                positionTop = value;
                SaveSettings();   
            }
        }
        public bool VisibleChangeLog 
        {
            get
            {
                return visibleChangeLog;
            }
            set
            {
                visibleChangeLog = value;
                SaveSettings();   
            }        
        } 
        public int LastestBetaBuild
        {
            get
            {
                return lastestBetaBuild;
            }
            set
            {
                lastestBetaBuild = value;
                SaveSettings();   
            } 
        }
        public string Skin
        { 
            get
            {
                return skin;
            }
            set
            {
                skin = value;
                SaveSettings();
            }
        }
        public int RefreshDelay
        {
            get
            {
                return refreshDelay;
            }
            set
            {
                refreshDelay = value;
                SaveSettings();
            }
        }
        public static Settings Instance
        {
            get 
            {
                return instance;
            }
        }

        #endregion
        
        public Settings()
        {
            // CreateSubKey opens the subkey if it exists and creates it otherwise, so on a first
            // run every read in LoadSettings falls back to its default.
            key = Registry.CurrentUser.CreateSubKey(Settings.NAME);
            loaded = false;
        }
        public void LoadSettings()
        {
            autoStartWithOS  = Settings.IsAutoStartEnabled(Settings.NAME,Application.ExecutablePath);
            // SetValue stores non-integer values as text, so bools come back as the strings True
            // and False, and Convert.ToBoolean parses them. A missing value gives false.
            alwasyOnTop       = Convert.ToBoolean(key.GetValue("AlwasyOnTop",false));
            visibleTaskIcon   = Convert.ToBoolean(key.GetValue("VisibleTaskIcon",false));
            positionLeft      = Convert.ToInt32(key.GetValue("PositionLeft",0));
            positionTop       = Convert.ToInt32(key.GetValue("PositionTop",0));
            visibleChangeLog  = Convert.ToBoolean(key.GetValue("VisibleChangeLog",false));
            // A missing value gives the default false, which converts to 0.
            lastestBetaBuild  = Convert.ToInt32(key.GetValue("LastestBetaBuild",false));
            skin              = Convert.ToString(key.GetValue("Skin",""));
            refreshDelay      = Convert.ToInt32(key.GetValue("RefreshDelay", 300000));
            
            // Rewrites or removes the Run entry to match the flag; an entry that points at another
            // path gave a false flag above, so it is removed.
            Update_AutoStartWithOS();
            loaded = true;
        }
        /// <summary>
        /// Does nothing before LoadSettings. After that, it writes every field, with ints as DWORD
        /// values and the rest as strings.
        /// </summary>
        public void SaveSettings()
        {
            if (loaded)
            {
                key.SetValue("AlwasyOnTop",alwasyOnTop);
                key.SetValue("VisibleTaskIcon",visibleTaskIcon);
                key.SetValue("PositionLeft",positionLeft);
                key.SetValue("PositionTop",positionTop);
                key.SetValue("VisibleChangeLog",visibleChangeLog);
                key.SetValue("LastestBetaBuild",lastestBetaBuild);
                key.SetValue("Skin",skin);
                key.SetValue("RefreshDelay",refreshDelay);

                // Each save also brings the Run entry in line with the flag: turning
                // AutoStartWithOS off deletes the entry, and turning it on writes the current
                // executable path.
                Update_AutoStartWithOS();
            }        
        }
        private void Update_AutoStartWithOS()
        {
            if (AutoStartWithOS)
                Settings.SetAutoStart(Settings.NAME, Application.ExecutablePath);
            else
                Settings.UnSetAutoStart(Settings.NAME);
        }

        #region static methods

        /// <summary>
        /// CreateSubKey opens the Run key for writing and creates it if it is absent. An existing
        /// value with the same name is overwritten.
        /// </summary>
        public static void SetAutoStart(string keyName, string assemblyLocation)
        {
            RegistryKey rkeyAssemblyRunCollection =
                Registry.CurrentUser.CreateSubKey(RUN_LOCATION);

            rkeyAssemblyRunCollection.SetValue(keyName, assemblyLocation);
            rkeyAssemblyRunCollection.Close();
        }
        /// <summary>
        /// OpenSubKey opens the key read-only, so checking never creates the Run key.
        /// </summary>
        public static bool IsAutoStartEnabled(string keyName, string assemblyLocation)
        {
            RegistryKey rkeyAssemblyRunCollection =
                Registry.CurrentUser.OpenSubKey(RUN_LOCATION);

            if (rkeyAssemblyRunCollection == null)
                return false;

            string keyValue =
                (string)rkeyAssemblyRunCollection.GetValue(keyName);
            rkeyAssemblyRunCollection.Close();

            if (keyValue == null)
                return false;

            // This is an exact, case-sensitive comparison. An entry with the same name that points
            // to another path, or differs only in letter case, counts as disabled.
            return keyValue == assemblyLocation;
        }
        public static void UnSetAutoStart(string keyName)
        {
            RegistryKey rkeyAssemblyRunCollection =
                Registry.CurrentUser.CreateSubKey(RUN_LOCATION);

            // DeleteValue throws when the name is absent. Any exception is ignored here, so
            // removing a missing entry does nothing.
            try
            {
                rkeyAssemblyRunCollection.DeleteValue(keyName);
            }
            catch (Exception)
            { }
            rkeyAssemblyRunCollection.Close();
        }

        #endregion
    }
}
