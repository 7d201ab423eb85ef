/*
 * Builds CulminStakeDialog: sets components to null, then calls InitializeComponent.
 */
using Npgsql;
using System.Windows.Forms;

namespace CalleDor._5
{
	internal partial class CulminStakeDialog : Form
	{
		public CulminStakeDialog()
		{
			components = null;
			InitializeComponent();
        }
    }
}
