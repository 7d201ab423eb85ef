using System.ComponentModel;
using System.Windows.Forms;

namespace Diagnostics2
{
    /// <summary>Tells whether a control is being shown by a forms designer rather than run.</summary>
    internal static class DesignModeChecker
    {
        public static bool IsDesignMode(Control control)
        {
            return LicenseManager.UsageMode == LicenseUsageMode.Designtime || (control.Site != null && control.Site.DesignMode);
        }
    }
}
