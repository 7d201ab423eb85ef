// Stand-in for ScrewTurn's DropDownPanel: a Panel with a clickable header that collapses it to the
// header's height and back, moving the managed controls below it by the same amount (no animation).
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ScrewTurn
{
    public enum AnimationSpeed { Medium }

    public enum HotTrackStyle { Standard }

    public partial class DropDownPanel : Panel
    {
        private readonly List<Control> managed = new List<Control>();
        private bool expanded = true;
        private int expandedHeight;

        public DropDownPanel() { SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true); }

        public int AutoCollapseDelay { get; set; }
        public bool EnableHeaderMenu { get; set; }
        public AnimationSpeed ExpandAnimationSpeed { get; set; }
        public Font HeaderFont { get; set; }
        public int HeaderHeight { get; set; } = 20;
        public Image HeaderIconNormal { get; set; }
        public Image HeaderIconOver { get; set; }
        public string HeaderText { get { return Text; } set { Text = value; Invalidate(); } }
        public Point HomeLocation { get; set; }
        public HotTrackStyle HotTrackStyle { get; set; }
        public bool ManageControls { get; set; }
        public bool Moveable { get; set; }
        public bool RoundedCorners { get; set; }

        public bool Expanded
        {
            get { return expanded; }
            set { if (value != expanded) SwitchStatus(); }
        }

        public void AddManagedControl(Control control) { managed.Add(control); }

        /// <summary>Collapses an expanded panel to its header or expands a collapsed one.</summary>
        public void SwitchStatus()
        {
            int oldHeight = Height;
            if (expanded) expandedHeight = oldHeight;
            expanded = !expanded;
            Height = expanded ? expandedHeight : HeaderHeight;
            int delta = Height - oldHeight;
            if (ManageControls)
                foreach (Control c in managed)
                    if (c.Top >= Top) c.Top += delta;
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Y < HeaderHeight) SwitchStatus();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle header = new Rectangle(0, 0, Width - 1, HeaderHeight - 1);
            e.Graphics.FillRectangle(SystemBrushes.ControlLight, header);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, header);
            TextRenderer.DrawText(e.Graphics, (expanded ? "\u25B2 " : "\u25BC ") + Text, HeaderFont ?? Font, header,
                ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }
}
