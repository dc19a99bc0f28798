/*
 * Checks that Settings setters write through to the registry at once, that an empty key gives
 * defaults, and that the autostart flag follows the Run value. Results are read through a fresh
 * Settings and LoadSettings, as a restart would read them.
 */
using System.Windows.Forms;
using Xunit;

namespace Arma2BetaList.Tests
{
    public class SettingsTests : RegistryTest
    {
        [Fact]
        public void Setters_WriteValuesThatANewSettingsReadsBack()
        {
            Settings.Instance.AlwasyOnTop = true;
            Settings.Instance.Skin = "dark";
            Settings.Instance.RefreshDelay = 60000;

            Settings restarted = new Settings();
            restarted.LoadSettings();
            Assert.True(restarted.AlwasyOnTop);
            Assert.Equal("dark", restarted.Skin);
            Assert.Equal(60000, restarted.RefreshDelay);
        }

        [Fact]
        public void Setter_BeforeLoadSettings_WritesNothing()
        {
            // Instance was loaded by RegistryTest, so this write reaches the registry and gives
            // the baseline 10.
            Settings.Instance.PositionLeft = 10;

            Settings notLoaded = new Settings();
            // notLoaded never ran LoadSettings, so the stored value must stay 10, not 123.
            notLoaded.PositionLeft = 123;

            Assert.Equal(10, StoredValue(Settings.NAME, "PositionLeft"));
        }

        [Fact]
        public void LoadSettings_OnEmptyKey_GivesDefaults()
        {
            // An emptied key stands in for the first run of the program.
            ClearSettingsKey();

            Settings firstRun = new Settings();
            firstRun.LoadSettings();
            Assert.False(firstRun.AlwasyOnTop);
            Assert.Equal(0, firstRun.PositionLeft);
            Assert.Equal(0, firstRun.LastestBetaBuild);
            Assert.Equal("", firstRun.Skin);
            Assert.Equal(300000, firstRun.RefreshDelay);
        }

        [Fact]
        public void AutoStartWithOS_WritesAndRemovesRunValue()
        {
            string path = Application.ExecutablePath;

            Settings.Instance.AutoStartWithOS = true;
            Assert.Equal(path, StoredValue(RUN_LOCATION, Settings.NAME));
            Assert.True(Settings.IsAutoStartEnabled(Settings.NAME, path));

            Settings.Instance.AutoStartWithOS = false;
            Assert.Null(StoredValue(RUN_LOCATION, Settings.NAME));
            Assert.False(Settings.IsAutoStartEnabled(Settings.NAME, path));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void LoadSettings_TakesFlagFromRunValueAndRemovesOneThatPointsElsewhere(bool samePath)
        {
            string path = samePath ? Application.ExecutablePath : "/elsewhere/program.exe";
            // SetAutoStart writes the Run value directly, leaving every Settings flag untouched.
            Settings.SetAutoStart(Settings.NAME, path);

            Settings restarted = new Settings();
            restarted.LoadSettings();
            // With samePath the flag reads true and the value stays; with "/elsewhere/program.exe"
            // the flag reads false and LoadSettings deletes the value, so StoredValue gives null.
            Assert.Equal(samePath, restarted.AutoStartWithOS);
            Assert.Equal(samePath ? path : null, StoredValue(RUN_LOCATION, Settings.NAME));
        }
    }
}
