namespace SitNGoWizard
{
    /// <summary>Options of this installation that are not shown in the options dialog (kept in the user settings).</summary>
    public class EnvironmentOptions
    {
        private static EnvironmentOptions _instance;

        public static EnvironmentOptions Instance
        {
            get { return _instance ?? (_instance = new EnvironmentOptions()); }
        }

        public bool DoNotShowTranslateIntroduction
        {
            get { return Properties.Settings.Default.DoNotShowTranslateIntroduction; }
            set { Properties.Settings.Default.DoNotShowTranslateIntroduction = value; }
        }

        public void Save()
        {
            Properties.Settings.Default.Save();
        }
    }
}
