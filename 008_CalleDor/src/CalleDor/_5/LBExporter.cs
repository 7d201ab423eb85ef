/*
 * Export form. StartExport runs b to completion first, then calls RunWorkerAsync on ss, so b
 * always finishes before that work begins.
 */
using System.Windows.Forms;
using ZedGraph;



using CalleDor.Forms;

namespace CalleDor._5
{
    partial class LBExporter : Form
    {
        internal void StartExport()
        {
            this.b();
            this.ss.RunWorkerAsync();
        }
    }
}
