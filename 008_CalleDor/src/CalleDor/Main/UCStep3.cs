/*
 * Wizard step control whose InitSimple method has an empty body, so calling it changes nothing.
 */
using System.Windows.Forms;

namespace CalleDor.Main
{
	internal class UCStep3 : UserControl
	{
		public void InitSimple()
		{
		}
	}
}
