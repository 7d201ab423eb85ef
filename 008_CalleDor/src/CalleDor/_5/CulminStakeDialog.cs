/*
 * Stake dialog form. Its constructor clears ky and then calls a, the same clear-then-call order
 * the other dialogs use.
 */
using System.Windows.Forms;
using ZedGraph;


using Npgsql;

using CalleDor.Forms;

namespace CalleDor._5
{
    partial class CulminStakeDialog : Form
    {
        public CulminStakeDialog()
        {
            ky = null;
            a();
        }
    }
}
