/*
 * A Windows Forms label that can draw a black rectangle outline before the base label painting,
 * with the outline off until the public ShowBorder field is set.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Timers;
using System.Runtime.CompilerServices;

namespace App.Controls
{
    class BorderedLabel : Label
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPaint(PaintEventArgs e)
        {
            if (ShowBorder)
            {
                Pen rectPen = new Pen(Brushes.Black);
                // For a 100x20 label this outlines 0..97 by 0..17.
                e.Graphics.DrawRectangle(rectPen, 0, 0, this.Width - 3, this.Height - 3);
            }
            base.OnPaint(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BorderedLabel()
        {
            ShowBorder = false;
        }
        /// <summary>
        /// Setting this plain field does not trigger a repaint by itself.
        /// </summary>
        public bool ShowBorder;
    }
}
