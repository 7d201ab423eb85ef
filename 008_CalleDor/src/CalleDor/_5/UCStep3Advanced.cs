/*
 * RefreshGraph forwards to b on gy and does nothing else.
 */
using System.Windows.Forms;
using CalleDor._5;

namespace CalleDor._5
{
    partial class UCStep3Advanced : UserControl
    {
        internal void RefreshGraph() { gy.b(); }
    }
}
