/*
 * Builds the note dialog, starting noteText as an empty string before InitializeComponent runs.
 */
using System.Windows.Forms;
namespace CalleDor.Main
{
	internal partial class NoteForm : Form
	{
		public NoteForm()
		{
			components = null;
			noteText = "";
			this.InitializeComponent();
		}
	}
}
