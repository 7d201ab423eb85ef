// The layout and painting of parts, the strategy object that carries one painting/hit-test/mouse
// pass through a control, and the gadget drawing (backgrounds, buttons, progress bars) of the
// control library the tree control (014) uses.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Alnonix.Controls
{
	public enum SortStatusEnum { None, Ascending, Descending }

	/// <summary>One pass through a control: painting, hover test, mouse event or a dimension query.</summary>
	public class StrategyClass {
		public Graphics g;
		public StrategyReasonEnum reason;
		public Point pt;
		public MouseEventArgs evArgs;
		public AlnonixUserControl OwningControl;
		public Control ContainingControl;
		public Rectangle rClip;
		public bool ControlKey, ShiftKey;
		public GenericPartClass HighlightPart;
		public bool fAlwaysVisible;
		public bool MouseEventHandled;
		public int XTransform;
		public object objectDimensions;
		public Rectangle rDimensions;
		/// <summary>The cursor a hover test asks for.</summary>
		public Cursor HoverCursor;

		private StrategyClass(StrategyReasonEnum reason, Graphics g, AlnonixUserControl owner) {
			this.reason = reason; this.g = g; OwningControl = owner; ContainingControl = owner;
			ControlKey = (Control.ModifierKeys & Keys.Control) != 0;
			ShiftKey = (Control.ModifierKeys & Keys.Shift) != 0;
		}
		public bool IsMouseEvent {
			get { return reason == StrategyReasonEnum.MouseDown || reason == StrategyReasonEnum.MouseDown2 || reason == StrategyReasonEnum.MouseUp
				|| reason == StrategyReasonEnum.MouseMove || reason == StrategyReasonEnum.MouseDoubleClick || reason == StrategyReasonEnum.HoverTest; }
		}
		public bool IsDimensionCall { get { return objectDimensions != null; } }

		public static StrategyClass StrategyPaint(Graphics g, AlnonixUserControl owner, Control containing, Rectangle rClip) {
			StrategyClass s = new StrategyClass(StrategyReasonEnum.Paint, g, owner);
			s.ContainingControl = containing; s.rClip = rClip;
			return s;
		}
		public static StrategyClass StrategyDimensions(Graphics g, AlnonixUserControl owner, object o) {
			StrategyClass s = new StrategyClass(StrategyReasonEnum.HoverTest, g, owner);
			s.objectDimensions = o; s.pt = new Point(-100000, -100000);
			return s;
		}
		public static StrategyClass StrategyHover(Graphics g, AlnonixUserControl owner, Point pt) {
			StrategyClass s = new StrategyClass(StrategyReasonEnum.HoverTest, g, owner);
			s.pt = pt;
			return s;
		}
		public static StrategyClass StrategyMouse(StrategyReasonEnum reason, Graphics g, AlnonixUserControl owner, Point pt, MouseEventArgs e) {
			StrategyClass s = new StrategyClass(reason, g, owner);
			s.pt = pt; s.evArgs = e;
			return s;
		}
	}

	/// <summary>Sets the callbacks a rendering hands its parts' events to, for the pass that follows.</summary>
	public class StrategyEvents {
		public StrategyEvents(PartsRenderingClass pr, PartsEventCallback parts, HoverObject_OnStateChangeCallback hover,
			CaptureObject_OnMouseDownCallback down, CaptureObject_OnMouseMoveCallback move, CaptureObject_OnMouseUpCallback up,
			CaptureObject_OnKeyDownCallback keyDown, CaptureObject_OnKeyUpCallback keyUp, CaptureObject_OnKeyPressCallback keyPress,
			CaptureObject_OnStateChangeCallback state) {
			pr.Part_OnChange = parts;
		}
	}

	/// <summary>Lays out a parts collection in an area (edges, gaps, alignment, orientation) and runs strategies on it.</summary>
	public class PartsRenderingClass {
		private AlnonixUserControl m_Owner;
		public Gadgets m_Gadgets;
		public PartsEventCallback Part_OnChange;
		private int m_Left = 1, m_Top = 1, m_Right = 1, m_Bottom = 1;

		public PartsRenderingClass(AlnonixUserControl owner, Gadgets gadgets) {
			m_Owner = owner; m_Gadgets = gadgets;
		}
		public Font DefaultFont { get; set; }
		public int MaxLines { get; set; } = 1;
		public bool UnderlineHot { get; set; }
		public VAlignmentEnum VAlign { get; set; }
		public HAlignmentEnum HAlign { get; set; }
		public Size DefaultGapSize { get; set; } = new Size(2, 2);
		/// <summary>The colour text parts are drawn in during the current pass.</summary>
		public Color ForeColor { get; set; }

		public void SetEdges(int left, int top, int right, int bottom) {
			m_Left = left; m_Top = top; m_Right = right; m_Bottom = bottom;
		}

		/// <summary>The size the parts take in r, edges and gaps included.</summary>
		public Size CalcSize(Graphics g, Rectangle r, PartsCollectionClass parts, OrientationEnum orientation, CalcSizeEnum calc) {
			Size[] sizes = PartSizes(g, r, parts, calc);
			int w = 0, h = 0, n = 0;
			foreach (Size s in sizes) {
				if (s.Width == 0 && s.Height == 0) continue;
				if (orientation == OrientationEnum.LeftToRight) { w += s.Width; h = Math.Max(h, s.Height); }
				else { h += s.Height; w = Math.Max(w, s.Width); }
				n++;
			}
			if (n > 1) {
				if (orientation == OrientationEnum.LeftToRight) w += (n - 1) * DefaultGapSize.Width;
				else h += (n - 1) * DefaultGapSize.Height;
			}
			return new Size(w + m_Left + m_Right, h + m_Top + m_Bottom);
		}

		private Size[] PartSizes(Graphics g, Rectangle r, PartsCollectionClass parts, CalcSizeEnum calc) {
			int count = parts == null ? 0 : parts.Count;
			Size[] sizes = new Size[count];
			Rectangle inner = Rectangle.FromLTRB(r.Left + m_Left, r.Top + m_Top, Math.Max(r.Left + m_Left, r.Right - m_Right), Math.Max(r.Top + m_Top, r.Bottom - m_Bottom));
			for (int i = 0; i < count; i++)
				sizes[i] = parts[i].CalcSize(this, g, inner, calc);
			return sizes;
		}

		/// <summary>The rectangle of every part within rArea.</summary>
		public Rectangle[] Layout(Graphics g, Rectangle rArea, PartsCollectionClass parts, OrientationEnum orientation) {
			Size[] sizes = PartSizes(g, rArea, parts, CalcSizeEnum.BestDimensions);
			Size total = CalcSize(g, rArea, parts, orientation, CalcSizeEnum.BestDimensions);
			Rectangle inner = Rectangle.FromLTRB(rArea.Left + m_Left, rArea.Top + m_Top, rArea.Right - m_Right, rArea.Bottom - m_Bottom);
			int x = inner.X, y = inner.Y;
			int free = orientation == OrientationEnum.LeftToRight ? inner.Width - (total.Width - m_Left - m_Right) : inner.Height - (total.Height - m_Top - m_Bottom);
			if (orientation == OrientationEnum.LeftToRight && free > 0)
				x += HAlign == HAlignmentEnum.Center ? free / 2 : HAlign == HAlignmentEnum.Right ? free : 0;
			Rectangle[] rects = new Rectangle[sizes.Length];
			for (int i = 0; i < sizes.Length; i++) {
				Size s = sizes[i];
				if (orientation == OrientationEnum.LeftToRight) {
					int w = Math.Min(s.Width, Math.Max(0, inner.Right - x));
					int top = VAlign == VAlignmentEnum.Top ? inner.Y : VAlign == VAlignmentEnum.Bottom ? inner.Bottom - s.Height : inner.Y + (inner.Height - s.Height) / 2;
					rects[i] = new Rectangle(x, top, w, s.Height);
					if (s.Width > 0) x += s.Width + DefaultGapSize.Width;
				} else {
					rects[i] = new Rectangle(inner.X, y, Math.Min(s.Width, inner.Width), s.Height);
					if (s.Height > 0) y += s.Height + DefaultGapSize.Height;
				}
			}
			return rects;
		}

		/// <summary>Runs the strategy on each part; true when a part handled it.</summary>
		public bool StrategyRoutine(StrategyClass strat, Rectangle rCompleteArea, Rectangle rArea, PartsCollectionClass parts, OrientationEnum orientation, Color foreColor, bool fSelected) {
			if (parts == null || parts.Count == 0) return false;
			if (strat.IsDimensionCall) return false;
			ForeColor = foreColor;
			Rectangle[] rects = Layout(strat.g, rArea, parts, orientation);
			Region clip = null;
			if (strat.reason == StrategyReasonEnum.Paint) {
				clip = strat.g.Clip;
				strat.g.IntersectClip(rArea);
			}
			try {
				for (int i = 0; i < rects.Length; i++)
					if (parts[i].StrategyRoutine(strat, this, rects[i]))
						return true;
			} finally {
				if (clip != null) strat.g.Clip = clip;
			}
			return false;
		}

		/// <summary>Inverts the part that the strategy marks as highlighted (a drag image).</summary>
		public void HighlightPart(StrategyClass strat, GenericPartClass part, Rectangle r) {
			if (strat.HighlightPart == part && strat.reason == StrategyReasonEnum.Paint)
				using (Brush b = new SolidBrush(Color.FromArgb(96, SystemColors.Highlight)))
					strat.g.FillRectangle(b, r);
		}
	}

	/// <summary>Draws backgrounds, buttons and progress bars in the library's colours.</summary>
	public class Gadgets {
		public Color m_ItemButtonLightColor = SystemColors.ControlLight, m_ItemButtonLightLightColor = SystemColors.ControlLightLight,
			m_ItemButtonDarkColor = SystemColors.ControlDark, m_ItemButtonDarkDarkColor = SystemColors.ControlDarkDark, m_ItemButtonFaceColor = SystemColors.ButtonFace;
		public Color m_RowHeaderButtonLightColor = SystemColors.ControlLight, m_RowHeaderButtonLightLightColor = SystemColors.ControlLightLight,
			m_RowHeaderButtonDarkColor = SystemColors.ControlDark, m_RowHeaderButtonDarkDarkColor = SystemColors.ControlDarkDark, m_RowHeaderButtonFaceColor = SystemColors.ButtonFace;
		public LinearGradientMode m_ItemLinearGradientMode = LinearGradientMode.Vertical, m_RowHeaderLinearGradientMode = LinearGradientMode.Vertical;
		public SortIndicatorPositionEnum m_ItemSortIndicatorPosition, m_RowHeaderSortIndicatorPosition;

		private const int Edge = 2;

		private static bool IsButton(BackgroundAppearanceEnum a) {
			return a == BackgroundAppearanceEnum.ButtonPlain || a == BackgroundAppearanceEnum.ButtonRaised || a == BackgroundAppearanceEnum.HeaderEmptyArea;
		}

		public void DrawBackground(BackgroundAppearanceEnum appearance, SortIndicatorPositionEnum sortPos, Graphics g, Rectangle r, GadgetUsageEnum usage,
			bool fLeftEdge, bool fRightEdge, Color back, Color backEnd, bool fEnabled, bool fSelected, bool fHot, SortStatusEnum sort) {
			if (r.Width <= 0 || r.Height <= 0) return;
			bool rowHeader = usage == GadgetUsageEnum.RowHeader;
			if (back.IsEmpty) back = rowHeader ? m_RowHeaderButtonFaceColor : m_ItemButtonFaceColor;
			if (backEnd.IsEmpty)
				using (Brush b = new SolidBrush(back)) g.FillRectangle(b, r);
			else
				using (Brush b = new LinearGradientBrush(r, back, backEnd, rowHeader ? m_RowHeaderLinearGradientMode : m_ItemLinearGradientMode)) g.FillRectangle(b, r);
			if (IsButton(appearance))
				ControlPaint.DrawBorder3D(g, r, fSelected && appearance != BackgroundAppearanceEnum.ButtonPlain ? Border3DStyle.SunkenOuter : Border3DStyle.RaisedInner);
			if (sort != SortStatusEnum.None && r.Width > 16) {
				int cx = r.Right - 10, cy = r.Top + r.Height / 2;
				Point[] tri = sort == SortStatusEnum.Ascending
					? new[] { new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2), new Point(cx, cy - 2) }
					: new[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 2) };
				g.FillPolygon(SystemBrushes.ControlDark, tri);
			}
		}

		/// <summary>The area left for content inside a background of the given appearance.</summary>
		public Rectangle GetBackgroundContent(BackgroundAppearanceEnum appearance, SortIndicatorPositionEnum sortPos, Graphics g, Rectangle r,
			bool fLeftEdge, bool fRightEdge, bool fSelected, bool fHot) {
			if (IsButton(appearance)) r.Inflate(-Edge, -Edge);
			return r;
		}

		public void DrawProgressBar(GadgetAppearanceEnum appearance, Graphics g, Rectangle r, int min, int max, int pos, Color color, Color colorEnd, LinearGradientMode mode) {
			if (r.Width <= 2 || r.Height <= 2) return;
			ControlPaint.DrawBorder(g, r, SystemColors.ControlDark, ButtonBorderStyle.Solid);
			int range = max - min;
			int p = Math.Max(min, Math.Min(max, pos)) - min;
			int w = range <= 0 ? 0 : (int)((long)(r.Width - 2) * p / range);
			if (w <= 0) return;
			Rectangle fill = new Rectangle(r.X + 1, r.Y + 1, w, r.Height - 2);
			if (colorEnd.IsEmpty)
				using (Brush b = new SolidBrush(color)) g.FillRectangle(b, fill);
			else
				using (Brush b = new LinearGradientBrush(fill, color, colorEnd, mode)) g.FillRectangle(b, fill);
		}
	}
}
