/*
 * StartExport runs PrepareExport first and only then starts exportWorker asynchronously, so the
 * export begins from prepared state.
 */
using Npgsql;
using System.Resources;
using System.Windows.Forms;

namespace CalleDor._5
{
	internal partial class LBExporter : Form
	{
		internal void StartExport()
		{
			PrepareExport();
			exportWorker.RunWorkerAsync();
        }
    }
}
