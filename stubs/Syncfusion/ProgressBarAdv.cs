// Stand-in for Syncfusion's ProgressBarAdv: a ProgressBar painted as a gradient tube
// (GradientStartColor to GradientEndColor) over a gradient background, with a border.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
    public partial class ProgressBarAdv : ProgressBar, ISupportInitialize
    {
        public ProgressBarAdv() { SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true); }

        public Color BackGradientStartColor { get; set; } = Color.LightGray;
        public Color BackGradientEndColor { get; set; } = Color.White;
        public Color[] BackMultipleColors { get; set; }
        public bool BackSegments { get; set; }
        public Color BackTubeStartColor { get; set; }
        public Color BackTubeEndColor { get; set; }
        public Color BorderColor { get; set; } = Color.Black;
        public bool CustomWaitingRender { get; set; }
        public Color FontColor { get; set; }
        public Image ForegroundImage { get; set; }
        public Color GradientStartColor { get; set; } = Color.Red;
        public Color GradientEndColor { get; set; } = Color.Lime;
        public Color[] MultipleColors { get; set; }
        public int SegmentWidth { get; set; }
        public bool ThemesEnabled { get; set; }
        public Color TubeStartColor { get; set; }
        public Color TubeEndColor { get; set; }
        public int WaitingGradientWidth { get; set; }

        public new int Value { get { return base.Value; } set { base.Value = value; Invalidate(); } }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
            if (r.Width <= 0 || r.Height <= 0) return;
            using (var back = new LinearGradientBrush(r, BackGradientStartColor, BackGradientEndColor, LinearGradientMode.Vertical))
                e.Graphics.FillRectangle(back, r);
            int span = Maximum - Minimum;
            int w = span > 0 ? r.Width * (Value - Minimum) / span : 0;
            if (w > 0)
                using (var bar = new LinearGradientBrush(new Rectangle(0, 0, r.Width, r.Height), GradientStartColor, GradientEndColor, LinearGradientMode.Horizontal))
                    e.Graphics.FillRectangle(bar, 0, 0, w, r.Height);
            using (var pen = new Pen(BorderColor)) e.Graphics.DrawRectangle(pen, r);
        }
    }
}
