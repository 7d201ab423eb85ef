/*
 * Builds the RequestNewSerial form: sets components to null, then calls InitializeComponent.
 */
using System.Windows.Forms;

namespace CalleDor._5
{
	internal partial class RequestNewSerial : Form
	{
		public RequestNewSerial()
		{
			components = null;
			InitializeComponent();
		}
    }
}
