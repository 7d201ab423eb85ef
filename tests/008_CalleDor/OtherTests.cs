using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CalleDor._5;
using Imaging;
using LicenseState;
using PatchToolkit;
using Xunit;

namespace Tests.CalleDor5
{
    [Collection("CalleDor5")]
    public class OtherTests
    {
        [Fact]
        public void Settings_are_saved_and_loaded_as_xml()
        {
            DesignTimeGuard.PATH_USER_SAVE = DesignTimeGuard.PATH_ZALVOTRAPRO = Priv.TempDir();
            DesignTimeGuard.PATH_SAVED_SETTINGS = Path.Combine(DesignTimeGuard.PATH_ZALVOTRAPRO, "settings.xml");
            Assert.Null(LBSettings.Load());
            Assert.True(LBSettings.GetShowAnalysisOnStartup()); // default without a file
            LBSettings.SetShowAnalysisOnStartup(false);
            Assert.False(LBSettings.GetShowAnalysisOnStartup());
            new LBSettings { Language = Translations.Languages.German, GameType6Max = false }.Save();
            LBSettings loaded = LBSettings.Load();
            Assert.Equal(Translations.Languages.German, loaded.Language);
            Assert.False(loaded.GameType6Max);
            Assert.True(loaded.ShowAnalysisOnStartup);
        }

        [Fact]
        public void Host_settings_section_is_only_added_when_registered()
        {
            // The host settings file's path is a hidden string: its placeholder, relative to the working folder.
            string old = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(Priv.TempDir());
            try
            {
                LicenseManager.Registered = false;
                File.WriteAllText("str15240", "<settings><str15276><str15164/></str15276></settings>");
                Assert.True(PatchResources.InjectXmlElement(false)); // already there
                Assert.False(PatchResources.InjectXmlElement(true)); // missing, and the advisor is unregistered
                Assert.False(File.Exists("str15294"));
            }
            finally { Directory.SetCurrentDirectory(old); }
        }

        [Fact]
        public void Screen_and_control_are_captured_to_bitmaps()
        {
            Bitmap screen = ScreenCapture.CaptureScreen();
            Assert.Equal(Screen.PrimaryScreen.Bounds.Size, screen.Size);
            Assert.Equal(ScreenCapture.GetScreenSize(), screen.Size);

            Form f = new Form { ClientSize = new Size(200, 120), StartPosition = FormStartPosition.Manual, Location = new Point(10, 10) };
            Panel p = new Panel { Bounds = new Rectangle(0, 0, 120, 80), BackColor = Color.Red };
            f.Controls.Add(p);
            f.Show();
            Application.DoEvents();
            Bitmap shot = ScreenCapture.CaptureControl(p);
            Assert.Equal(new Size(120, 80), shot.Size);
            ScreenCapture.SetCaptureDelay(5000);
            Assert.Equal(1000, ScreenCapture.GetCaptureDelay());
            f.Close();
        }
    }
}
