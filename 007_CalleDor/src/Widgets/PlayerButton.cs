using System.Drawing;
using System.Windows.Forms;

namespace Widgets
{
    /// <summary>One cell of the starting-hand grid: a label that draws a thick frame while selected.</summary>
    internal class PlayerButton : Label
    {
        public bool IsSelected;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (IsSelected)
                using (Pen pen = new Pen(Color.Orange, 3)) e.Graphics.DrawRectangle(pen, 1, 1, Width - 3, Height - 3);
        }
    }
}
