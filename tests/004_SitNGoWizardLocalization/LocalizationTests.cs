using System.ComponentModel;
using System.IO;
using System.Reflection;
using SitNGoWizard.General;
using SitNGoWizard.Localization;
using Xunit;

namespace Tests.SitNGoWizardLocalization
{
    // An ILocalizable like 011's *Strings classes; its defaults come from RegisterAssembly.
    public class SampleViewStrings : ILocalizable
    {
        [LocalizedString(DefaultValue = "Sample title")] public string Title { get; set; }
        [LocalizedString(DefaultValue = "Fold")] public string FoldLabel { get; set; }
        [LocalizedString(LinkTo = "SampleViewStrings.FoldLabel")] public string FoldButton { get; set; }
        public int Begins, Ends;
        public void OnBeginLocalize() { Begins++; }
        public void OnEndLocalize() { Ends++; }
    }

    public class SampleOptions
    {
        [LocalizedDisplayName("SampleViewStrings.Title")] public int Value { get; set; }
    }

    public class LocalizationTests
    {
        static LocalizationManager Manager()
        {
            LocalizationManager.Instance.RegisterAssembly(Assembly.GetExecutingAssembly());
            return LocalizationManager.Instance;
        }

        [Fact]
        public void Resource_strings_come_from_the_embedded_table_and_gaps_show_as_markers()
        {
            Assert.Equal("Very Tight", Resources.GetString("OpponentModel_VeryTight"));
            Assert.Equal("Options", Resources.GetString(Resources.Key.Options_Title));
            Assert.Equal("___HandRangeSurvey_Position_UTG___", Resources.GetString("HandRangeSurvey_Position_UTG"));
        }

        [Fact]
        public void Registered_items_get_defaults_links_and_feed_property_attributes()
        {
            var m = Manager();
            var strings = new SampleViewStrings();
            m.RegisterLocalizableItem(strings);
            Assert.Equal("Sample title", strings.Title);
            Assert.Equal("Fold", strings.FoldButton);
            Assert.Equal(1, strings.Ends);
            Assert.Contains("SampleViewStrings", m.ContextNames);

            var attr = (DisplayNameAttribute)typeof(SampleOptions).GetProperty("Value").GetCustomAttributes(typeof(DisplayNameAttribute), false)[0];
            Assert.Equal("Sample title", attr.DisplayName);
            Assert.Equal("Sample View", m.ToDisplayString("SampleViewStrings"));
        }

        [Fact]
        public void Language_switch_reads_the_application_file_and_localizes_files()
        {
            var m = Manager();
            var strings = new SampleViewStrings();
            m.RegisterLocalizableItem(strings);
            string folder = Directory.CreateDirectory(Path.Combine(FileUtil.DataFolder, "Languages")).FullName;
            string appFile = Path.Combine(folder, "AppStrings_de.xml");
            string src = Path.GetTempFileName(), dst = Path.GetTempFileName();
            try
            {
                File.WriteAllText(appFile, "<LocalizedStrings language='de'><Context name='SampleViewStrings'>" +
                    "<String name='Title'>Beispiel</String><String name='FoldLabel'>Passen und noch viel mehr Text dazu</String></Context></LocalizedStrings>");
                m.LanguageName = "de";
                Assert.Equal("Beispiel", strings.Title);
                // Longer than twice the default (+5): dropped on load, the default stays.
                Assert.Equal("Fold", strings.FoldButton);
                Assert.Equal(1, m.TranslatedStringCount); // other assemblies registered in this process add untranslated strings
                Assert.Equal(100 / m.TotalStringCount, m.PercentTranslated);
                Assert.True(m.AllowTranslation("SampleViewStrings"));

                File.WriteAllText(src, "<h1>{SampleViewStrings.Title}</h1>\n<p>{Unknown.Key} {SampleViewStrings.FoldButton}</p>\n");
                m.LocalizeFile(src, dst);
                Assert.Equal("<h1>Beispiel</h1>\n<p>{Unknown.Key} Fold</p>\n", File.ReadAllText(dst).Replace("\r", ""));

                // French has no application file and no download server answers: no German is left.
                Assert.False(File.Exists(Path.Combine(folder, "AppStrings_fr.xml")));
                m.LanguageName = "fr";
                Assert.Equal("Sample title", strings.Title);
                m.LanguageName = "de";
                Assert.Equal("Beispiel", strings.Title);

                // Back to English: the German table is dropped and the items show the defaults again.
                m.LanguageName = "en";
                Assert.Equal("Sample title", strings.Title);
                Assert.Equal("Sample title", m.GetLocalizedString("SampleViewStrings", "Title"));
            }
            finally
            {
                m.LanguageName = "en";
                File.Delete(appFile);
                File.Delete(src);
                File.Delete(dst);
            }
        }

        [Fact]
        public void CurrentLanguageName_climbs_to_the_neutral_culture_and_stops_at_the_invariant_one()
        {
            var saved = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-AT");
                Assert.Equal("de", LanguageUtil.CurrentLanguageName);
                System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
                Assert.Equal("iv", LanguageUtil.CurrentLanguageName);
            }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = saved; }
        }
    }
}
