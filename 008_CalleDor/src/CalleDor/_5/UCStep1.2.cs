/*
 * ResetLaterSteps clears the results held by steps 4, 5 and 6, reaching each one through its
 * shared Current instance.
 */
using CalleDor._5Limit;
using System.Windows.Forms;

namespace CalleDor._5
{
	internal class UCStep1 : UserControl
	{
		private void ResetLaterSteps()
		{
			UCStep4.Current.ClearResults();
			UCStep5.Current.ClearResults();
			UCStep6.Current.ClearResults();
        }
    }
}
