/*
 * Builds the InfoMessage form: sets components to null, then calls InitializeComponent.
 */
using System.Windows.Forms;

namespace CalleDor._5
{
	internal partial class InfoMessage : Form
	{
		public InfoMessage()
		{
			components = null;
			InitializeComponent();
        }
    }
}
