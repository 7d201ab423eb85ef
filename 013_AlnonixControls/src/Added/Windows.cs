// The owned windows of the control library: scroll bars, tooltip/scroll tip, and the translucent
// drag image and drag bar shown while a column is moved.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alnonix.Controls
{
	/// <summary>
	/// A horizontal scroll bar owned by a library control. Visible reads back the value last set, not
	/// the effective visibility (which stays false while the owner's window is hidden).
	/// </summary>
	public class HScrollBar : System.Windows.Forms.HScrollBar {
		private bool m_fVisible = true;
		public HScrollBar(AlnonixUserControl owner) { SetStyle(ControlStyles.Selectable, false); TabStop = false; }
		public new bool Visible { get { return m_fVisible; } set { m_fVisible = value; base.Visible = value; } }
	}

	/// <summary>A vertical scroll bar owned by a library control; Visible as for HScrollBar.</summary>
	public class VScrollBar : System.Windows.Forms.VScrollBar {
		private bool m_fVisible = true;
		public VScrollBar(AlnonixUserControl owner) { SetStyle(ControlStyles.Selectable, false); TabStop = false; }
		public new bool Visible { get { return m_fVisible; } set { m_fVisible = value; base.Visible = value; } }
	}

	/// <summary>The control's tooltip (or scroll tip): shows a text over an area and tells whether it is up.</summary>
	public class ToolTipClass {
		private AlnonixUserControl m_Owner;
		private UsageEnum m_Usage;
		private ToolTip m_Tip;
		private Rectangle m_Area;

		internal ToolTipClass(AlnonixUserControl owner, UsageEnum usage) {
			m_Owner = owner;
			m_Usage = usage;
		}
		public ToolTipAppearanceEnum Style { get; set; }
		public bool ShowAlways { get; set; } = true;
		public ToolTipIcon ToolTipIcon { get; set; }
		public string ToolTipTitle { get; set; } = "";
		public PositionEnum Position { get; set; } = m_DefaultPosition;
		private const PositionEnum m_DefaultPosition = PositionEnum.Left;
		/// <summary>True while a tip is shown; AreaCovered is the screen area it was shown for, in owner coordinates.</summary>
		public bool HaveToolTip { get; private set; }
		public Rectangle AreaCovered { get { return m_Owner.RectangleToClient(m_Area); } }

		private void ShowText(Point screenPt, ToolTipAppearanceEnum style, ToolTipIcon icon, string title, string text) {
			if (m_Tip == null) m_Tip = new ToolTip();
			m_Tip.IsBalloon = style == ToolTipAppearanceEnum.Balloon;
			m_Tip.ToolTipIcon = icon;
			m_Tip.ToolTipTitle = title ?? "";
			Point p = m_Owner.PointToClient(screenPt);
			m_Tip.Show(text ?? "", m_Owner, p);
			HaveToolTip = true;
		}
		/// <summary>Shows the tip for an object over its screen area.</summary>
		public void Show(object o, Point screenPt, Size area, Size tip, Rectangle screenArea, ToolTipAppearanceEnum style, ToolTipIcon icon, string title, string text) {
			m_Area = screenArea;
			if (string.IsNullOrEmpty(text) && o is CellBaseClass) text = ((CellBaseClass)o).Text;
			ShowText(screenPt, style, icon, title, text);
		}
		/// <summary>Shows a scroll tip at a screen point.</summary>
		public void Show(Point screenPt, ToolTipAppearanceEnum style, ToolTipIcon icon, string title, string text) {
			m_Area = new Rectangle(screenPt, Size.Empty);
			ShowText(screenPt, style, icon, title, text);
		}
		public void Hide() {
			if (m_Tip != null && HaveToolTip) m_Tip.Hide(m_Owner);
			HaveToolTip = false;
		}
		public override string ToString() { return ""; }
	}

	/// <summary>A translucent borderless window that follows the mouse.</summary>
	public class DragWindow : Form {
		protected DragWindow() {
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			TopMost = true;
		}
		protected override bool ShowWithoutActivation { get { return true; } }
	}

	/// <summary>The picture of a cell being dragged, made from the cell's own painting.</summary>
	public class DragImage : DragWindow {
		private Bitmap m_Image;
		public DragImage(AlnonixUserControl owner, CellBaseClass cell) {
			Size s = new Size(Math.Max(1, cell.RealWidth), Math.Max(1, cell.RealHeight));
			Size = s;
			m_Image = new Bitmap(s.Width, s.Height);
			using (Graphics g = Graphics.FromImage(m_Image)) cell.Paint(g, new Rectangle(Point.Empty, s), true, null);
			BackgroundImage = m_Image;
		}
		protected override void Dispose(bool disposing) {
			if (disposing && m_Image != null) { m_Image.Dispose(); m_Image = null; }
			base.Dispose(disposing);
		}
	}

	/// <summary>The thin bar marking where a dragged column will go.</summary>
	public class DragBar : DragWindow {
		public DragBar(AlnonixUserControl owner, int height) {
			BackColor = SystemColors.Highlight;
			Size = new Size(2, Math.Max(1, height));
		}
	}
}
