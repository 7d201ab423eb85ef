/*
 * The static constructor sets type-wide values once, before Mainf is first used: a version number,
 * a startup label, a license validator and a mode dialog.
 */
using System.Drawing.Printing;
using System.Windows.Forms;
using ZaltaVex.Licensing.v3;
using ZedGraph;

namespace ElbeNex
{
    public partial class Mainf : UserControl
    {
        #region variable
        static Mainf()
        {
            currentVersion = 500;
            startupLabel = Localization.StringTable.Get(545224);
            licenseValidator = new vYVHLOZrWdehgyebvdP.LicenseValidator(false);
            protectionMonitor = new ModeDialog(true);
        }
        #endregion
    }
}
