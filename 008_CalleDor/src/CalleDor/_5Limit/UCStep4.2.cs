/*
 * ApplyDateFilter applies the filter in frmDateFilter first, then calls ReloadData so the reloaded
 * data uses that filter.
 */
using CalleDor._5;
using System.Windows.Forms;

namespace CalleDor._5Limit
{
	internal partial class UCStep4 : UserControl
	{
		internal void ApplyDateFilter()
		{
			frmDateFilter.ApplyFilter();
			ReloadData();
        }
    }
}
