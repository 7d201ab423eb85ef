/*
 * Builds the serial key dialog: creates a KeyGenerate instance, stores a fixed encoded string, and
 * starts the user name, serial key and machine code as empty strings, all before
 * InitializeComponent runs.
 */
using System.Resources;
using System.Security.Cryptography;
using System.Web.UI.WebControls;
using System.Windows.Forms;
using KeyGenerateClassLibrary;
namespace CalleDor.Main
{
	internal partial class SerialKeyForm : Form
	{
		public SerialKeyForm()
		{
			this.keyGenerator = new KeyGenerate();
			encodedText = "핖읈앎읈\uFB0CЛȝ롇뙙둛ﬄ띘뙉롏뱇굒녲뙹롻걳덴鹡鹡魤ꡫ饾\uDB24ꑫ险险툭";
			userName = "";
			serialKey = "";
			machineCode = string.Empty;
			components = null;
			this.InitializeComponent();
        }
    }
}
