/*
 * Builds the Temp form: sets components to null, then calls InitializeComponent.
 */
using System.Windows.Forms;
namespace CalleDor._5
{
	internal partial class Temp : Form
	{
		public Temp()
		{
			components = null;
			InitializeComponent();
		}
	}
}
