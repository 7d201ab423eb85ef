/*
 * Declares RowScoreComparer, whose only state is the private integer sortOrder.
 */
using System.Windows.Forms;
namespace CalleDor.Main
{
	internal class RowScoreComparer
	{
		private int sortOrder;
    }
}
