using System;
using System.Drawing;
using System.Windows.Forms;

namespace SitNGoWizard
{
    /// <summary>
    /// A slider with two thumbs: LowValue (the exclude range) and HighValue (the include range).
    /// Dragging moves the nearer enabled thumb, kept inside its limits and, when
    /// MaximumLowToHighValueRatio is set, the low value at most that share of the high value.
    /// </summary>
    public class TrackBarRangeControl : Control
    {
        private int m_low, m_high = 100, m_dragging = -1;

        public event LowValueChangingHandler LowValueChanging;
        public event LowValueChangedHandler LowValueChanged;
        public event HighValueChangingHandler HighValueChanging;
        public event HighValueChangedHandler HighValueChanged;

        public TrackBarRangeControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public int Minimum { get; set; }
        public int Maximum { get; set; } = 100;
        public int SmallChange { get; set; } = 1;
        public int LargeChange { get; set; } = 5;
        public int TickFrequency { get; set; } = 1;
        public TickStyle TickStyle { get; set; }
        public bool LowValueEnabled { get; set; } = true;
        public bool HighValueEnabled { get; set; } = true;
        public int MinimumLowValue { get; set; }
        public int MaximumLowValue { get; set; } = int.MaxValue;
        public int MinimumHighValue { get; set; } = int.MinValue;
        public int MaximumHighValue { get; set; } = int.MaxValue;
        public double MaximumLowToHighValueRatio { get; set; }

        public int LowValue { get { return m_low; } set { m_low = value; Invalidate(); } }
        public int HighValue { get { return m_high; } set { m_high = value; Invalidate(); } }

        private int ToX(int value)
        {
            return 5 + (int)((long)(Width - 10) * (value - Minimum) / Math.Max(1, Maximum - Minimum));
        }

        private int ToValue(int x)
        {
            return Minimum + (int)((long)(x - 5) * (Maximum - Minimum) / Math.Max(1, Width - 10));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            int y = Height / 2;
            e.Graphics.DrawLine(SystemPens.ControlDark, 5, y, Width - 5, y);
            e.Graphics.FillRectangle(SystemBrushes.Highlight, ToX(m_low), y - 2, Math.Max(0, ToX(m_high) - ToX(m_low)), 4);
            foreach (int v in new[] { m_low, m_high })
                e.Graphics.FillRectangle(SystemBrushes.ControlDarkDark, ToX(v) - 3, y - 8, 6, 16);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            bool low = LowValueEnabled && (!HighValueEnabled || Math.Abs(e.X - ToX(m_low)) < Math.Abs(e.X - ToX(m_high)));
            m_dragging = low ? 0 : HighValueEnabled ? 1 : -1;
            Move(e.X, false);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Move(e.X, false);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Move(e.X, true);
            m_dragging = -1;
        }

        private void Move(int x, bool done)
        {
            int value = Math.Max(Minimum, Math.Min(Maximum, ToValue(x)));
            if (0 == m_dragging)
            {
                value = Math.Max(MinimumLowValue, Math.Min(Math.Min(MaximumLowValue, m_high), value));
                if (0 < MaximumLowToHighValueRatio) value = Math.Min(value, (int)(MaximumLowToHighValueRatio * m_high));
                LowValue = value;
                if (done) { if (null != LowValueChanged) LowValueChanged(this, new TrackBarRangeEventArgs(value)); }
                else if (null != LowValueChanging) LowValueChanging(this, new TrackBarRangeEventArgs(value));
            }
            else if (1 == m_dragging)
            {
                value = Math.Max(Math.Max(MinimumHighValue, m_low), Math.Min(MaximumHighValue, value));
                HighValue = value;
                if (done) { if (null != HighValueChanged) HighValueChanged(this, new TrackBarRangeEventArgs(value)); }
                else if (null != HighValueChanging) HighValueChanging(this, new TrackBarRangeEventArgs(value));
            }
        }
    }
}
