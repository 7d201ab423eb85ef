/*
 * RefreshTable does nothing but call b on wi.
 */
using System.Windows.Forms;
using ZedGraph;

using CalleDor._5;

namespace CalleDor._5
{
    partial class UCStep2Advanced : UserControl
    {
        internal void RefreshTable()
        {
            wi.b();
        }
    }
}
