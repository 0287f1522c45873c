/*
 * xUnit tests for AppSettings.Default. They cover a save-then-load round trip, how a damaged file
 * is handled, and the registry Run entry that LaunchOnStartup controls. Values set in one test
 * remain in the shared object for the tests that follow.
 */
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using IpHlpApidotnet;
using Microsoft.Win32;
using Xunit;

// One class: the tests share the static AppSettings.Default, so they run one after another.
public class AppSettingsTests
{
    private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";

    [Fact]
    public void LoadOfASavedFileRestoresItsValues()
    {
        // GetTempFileName creates an empty file. The finally block deletes it even if an assertion
        // fails.
        string file = Path.GetTempFileName();
        try
        {
            AppSettings.Default.PricePerMegabyte = 3.5;
            AppSettings.Default.GridColor = Color.Orange;
            AppSettings.Default.CoordX = 12;
            AppSettings.Default.MonitoredApplicationsList.Add("skype.exe");
            AppSettings.Default.ProxiesList.Add(new IPEndPoint(IPAddress.Parse("127.0.0.1"), 3128));
            AppSettings.Default.Save(file);

            // The scalar values are changed after saving, so the assertions can only pass if Load
            // brings back the saved values.
            AppSettings.Default.PricePerMegabyte = 1;
            AppSettings.Default.GridColor = Color.Black;
            AppSettings.Default.CoordX = 0;
            AppSettings.Default.Load(file);

            // Load updates Default in place, so the checks read the same instance.
            AppSettings loaded = AppSettings.Default;
            Assert.Equal(3.5, loaded.PricePerMegabyte);
            Assert.Equal(Color.Orange, loaded.GridColor);
            Assert.Equal(12, loaded.CoordX);
            Assert.True(loaded.MonitoredApplicationsList.Contains("skype.exe"));
            Assert.True(loaded.ProxiesList.Contains(new IPEndPoint(IPAddress.Parse("127.0.0.1"), 3128)));
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void LoadOfADamagedFileDeletesItAndKeepsTheSettings()
    {
        string file = Path.GetTempFileName();
        // This text is not a saved settings file, so Load must reject it.
        File.WriteAllText(file, "not settings");
        AppSettings.Default.PricePerMegabyte = 7.25;

        AppSettings.Default.Load(file);

        // A file that cannot be read is deleted, and the value already in memory (7.25) is kept.
        Assert.False(File.Exists(file));
        Assert.Equal(7.25, AppSettings.Default.PricePerMegabyte);
    }

    [Fact]
    public void LaunchOnStartupWritesAndRemovesTheRunEntry()
    {
        // The Run key is created first, so OpenSubKey below returns a key rather than null.
        Registry.CurrentUser.CreateSubKey(RunKey).Close();
        AppSettings.Default.KeyName = "";

        AppSettings.Default.LaunchOnStartup = true;
        using (RegistryKey run = Registry.CurrentUser.OpenSubKey(RunKey))
            Assert.Equal(Assembly.GetEntryAssembly().Location, run.GetValue("AppTraffMonitorLite"));

        AppSettings.Default.LaunchOnStartup = false;
        // Turning startup off removes the value, and GetValue returns null for a missing value.
        using (RegistryKey run = Registry.CurrentUser.OpenSubKey(RunKey))
            Assert.Null(run.GetValue("AppTraffMonitorLite"));
    }
}
