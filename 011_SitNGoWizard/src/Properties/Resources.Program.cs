using System.Drawing;

namespace SitNGoWizard.Properties
{
    /// <summary>
    /// The program's own resources: the XSLT views, the new-game template, the log4net
    /// configuration, the HTML notes (all from Resources.resx), and the images, which are blank
    /// placeholders of the original sizes made here.
    /// </summary>
    internal partial class Resources
    {
        internal static string Analysis { get { return Get("Analysis"); } }
        internal static string Common { get { return Get("Common"); } }
        internal static string GameSummaryView { get { return Get("GameSummaryView"); } }
        internal static string GameTableView { get { return Get("GameTableView"); } }
        internal static string HandPicker { get { return Get("HandPicker"); } }
        internal static string Home { get { return Get("Home"); } }
        internal static string Quiz { get { return Get("Quiz"); } }
        internal static string Tournament { get { return Get("Tournament"); } }
        internal static string new_game { get { return Get("new_game"); } }
        internal static string SitNGoWizard_exe { get { return Get("SitNGoWizard_exe"); } }
        internal static string OpponentModelingWarning { get { return Get("OpponentModelingWarning"); } }
        internal static string BugReportInstructions { get { return Get("BugReportInstructions"); } }

        internal static Bitmap translate { get { return new Bitmap(16, 16); } }
        internal static Bitmap browse { get { return new Bitmap(16, 16); } }
        internal static Bitmap title_logo { get { return new Bitmap(320, 60); } }
    }
}
