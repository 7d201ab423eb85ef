/*
 * License form. Its constructor creates a new KeyGenerate instance for b, fills bfy with a fixed
 * string, sets bfz, bga and bgc empty, clears bgd, and only then calls a, so a sees all of these
 * set.
 */
using System.Windows.Forms;
using KeyGenerateClassLibrary;

namespace CalleDor.Forms
{
    partial class LicenseDialog : Form
    {
        public LicenseDialog()
        {
            this.b = new KeyGenerate();
            bfy = "핖읈앎읈\uFB0CЛȝ롇뙙둛ﬄ띘뙉롏뱇굒녲뙹롻걳덴鹡鹡魤ꡫ饾\uDB24ꑫ险险툭";
            bfz = "";
            bga = "";
            bgc = string.Empty;
            bgd = null;
            this.a();
        }
    }
}
