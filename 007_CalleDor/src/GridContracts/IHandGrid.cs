using System.Drawing;
using System.Windows.Forms;

namespace GridContracts
{
    /// <summary>The grid the hand lists are shown in; with EnableHoverHighlight the row under the mouse is tinted.</summary>
    internal class IHandGrid : DevComponents.DotNetBar.Controls.DataGridViewX
    {
        public bool EnableHoverHighlight;

        protected override void OnCellMouseEnter(DataGridViewCellEventArgs e)
        {
            base.OnCellMouseEnter(e);
            if (EnableHoverHighlight && e.RowIndex >= 0) Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.LightYellow;
        }

        protected override void OnCellMouseLeave(DataGridViewCellEventArgs e)
        {
            base.OnCellMouseLeave(e);
            if (EnableHoverHighlight && e.RowIndex >= 0 && e.RowIndex < Rows.Count) Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.Empty;
        }
    }
}
