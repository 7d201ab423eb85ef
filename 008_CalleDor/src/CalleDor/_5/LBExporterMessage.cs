/*
 * Export message form. Its constructor is internal to this assembly and clears b before calling a.
 */
using System.Windows.Forms;
using ZedGraph;


using Npgsql;


namespace CalleDor._5
{
    partial class LBExporterMessage : Form
    {
        internal LBExporterMessage()
        {
            b = null;
            a();
        }
    }
}
