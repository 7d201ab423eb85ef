/*
 * RefreshFilters calls b on frmDateFilter first and then b on this control.
 */
using System.Windows.Forms;

namespace CalleDor._5Limit
{
    partial class UCStep4 : UserControl
    {
        internal void RefreshFilters()
        {
            frmDateFilter.b();
            this.b();
        }
    }
}
