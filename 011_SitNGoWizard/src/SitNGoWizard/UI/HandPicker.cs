using System.Drawing;
using System.Windows.Forms;

namespace SitNGoWizard.UI
{
    /// <summary>
    /// A small modeless window with the 13×13 hand grid, opened at the cursor; clicking a hand
    /// closes it and reports the hand (with the picker's Tag) through HandPickerClosed.
    /// </summary>
    public class HandPicker : BaseForm
    {
        public delegate void HandPickerClosedHandler(object sender, HandPickerEventArgs e);
        public event HandPickerClosedHandler HandPickerClosed;

        private readonly HandPickerControl m_control = new HandPickerControl();

        public HandPicker(string hand, Point center, Rectangle parentRect) : base(null, "HandPicker")
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(260, 260);
            m_control.Dock = DockStyle.Fill;
            m_control.CurrentSelectionMode = HandPickerControl.SelectionModeEnum.SingleHand;
            m_control.SelectedHand = hand;
            m_control.HandChanged += delegate { Close(); };
            Controls.Add(m_control);
            Location = new Point(
                System.Math.Max(parentRect.Left, System.Math.Min(parentRect.Right - Width, center.X - Width / 2)),
                System.Math.Max(parentRect.Top, System.Math.Min(parentRect.Bottom - Height, center.Y - Height / 2)));
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (null != HandPickerClosed)
                HandPickerClosed(this, new HandPickerEventArgs(m_control.SelectedHand) { Tag = Tag });
        }
    }
}
