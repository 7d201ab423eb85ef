// Smaller pieces of the control library the tree control (014) uses: the SaveProps attribute,
// the timer, the designer, window helpers and the sub-control mouse forwarding.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("Alnonix.SftTreeNET")]

namespace Alnonix.Controls
{
	/// <summary>Marks a property saved with the control's contents (SerializeSupport); false excludes it.</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class SavePropsAttribute : Attribute {
		public SavePropsAttribute() : this(true) { }
		public SavePropsAttribute(bool save) { Save = save; }
		public bool Save { get; private set; }
	}

	/// <summary>The library's timer (a WinForms timer).</summary>
	public class Timer : System.Windows.Forms.Timer { }

	public class ControlDesigner : System.Windows.Forms.Design.ControlDesigner { }

	/// <summary>Window functions of user32, answered through WinForms where Mono has no user32.</summary>
	internal static class NativeMethods {
		public const int WM_NCHITTEST = 0x0084, WM_NCLBUTTONDOWN = 0x00A1, WM_NCLBUTTONDBLCLK = 0x00A3, WM_NCRBUTTONDOWN = 0x00A4, WM_NCRBUTTONDBLCLK = 0x00A6,
			WM_NCMBUTTONDOWN = 0x00A7, WM_NCMBUTTONDBLCLK = 0x00A9, WM_NCXBUTTONDOWN = 0x00AB, WM_NCXBUTTONDBLCLK = 0x00AD,
			WM_LBUTTONDOWN = 0x0201, WM_LBUTTONDBLCLK = 0x0203, WM_RBUTTONDOWN = 0x0204, WM_RBUTTONDBLCLK = 0x0206,
			WM_MBUTTONDOWN = 0x0207, WM_MBUTTONDBLCLK = 0x0209, WM_XBUTTONDOWN = 0x020B, WM_XBUTTONDBLCLK = 0x020D;
		public const int SW_INVALIDATE = 0x0002;
		public static IntPtr GetDesktopWindow() { return IntPtr.Zero; }
		public static IntPtr GetCapture() {
			foreach (Form f in Application.OpenForms) {
				Control c = Captured(f);
				if (c != null) return c.Handle;
			}
			return IntPtr.Zero;
		}
		private static Control Captured(Control c) {
			if (c.Capture) return c;
			foreach (Control child in c.Controls) { Control r = Captured(child); if (r != null) return r; }
			return null;
		}
		public static bool IsChild(IntPtr parent, IntPtr child) {
			Control p = Control.FromHandle(parent), c = Control.FromHandle(child);
			for (c = c == null ? null : c.Parent; c != null; c = c.Parent) if (c == p) return true;
			return false;
		}
		public static string GetClassName(IntPtr hWnd) {
			Control c = Control.FromHandle(hWnd);
			return c == null ? "" : c.GetType().Name;
		}
		/// <summary>Scrolls a window's contents: here nothing is moved and the whole scrolled area is reported for repainting.</summary>
		public static int ManagedScrollWindow(IntPtr hWnd, int dx, int dy, Rectangle rScroll, Rectangle rClip, Region rgnUpdate, ref Rectangle rUpdate, int flags, int time) {
			rUpdate = rClip.IsEmpty ? rScroll : Rectangle.Intersect(rScroll, rClip);
			return 1;
		}
	}

	public static class HelperFunctions {
		/// <summary>A rectangle of window from's coordinates in window to's coordinates.</summary>
		public static Rectangle RectangleWW(Control from, Control to, Rectangle r) {
			if (from == null || to == null || from == to) return r;
			return to.RectangleToClient(from.RectangleToScreen(r));
		}
		public static Point PointWW(Control from, Control to, Point p) {
			if (from == null || to == null || from == to) return p;
			return to.PointToClient(from.PointToScreen(p));
		}
		/// <summary>A cursor embedded in an assembly, or the default cursor when it is not there.</summary>
		public static Cursor LoadCursor(Assembly asm, string name) {
			Stream s = asm.GetManifestResourceStream(name);
			return s == null ? Cursors.Default : new Cursor(s);
		}
		/// <summary>A dotted line of the given length, every other pixel set, in the colour the attributes map black to.</summary>
		public static void RenderHorizontalDottedLine(Graphics g, Point p, int length, ImageAttributes attr) {
			using (Pen pen = new Pen(DotColor(attr))) for (int i = 0; i < length; i += 2) g.FillRectangle(pen.Brush, p.X + i, p.Y, 1, 1);
		}
		public static void RenderVerticalDottedLine(Graphics g, Point p, int length, ImageAttributes attr) {
			using (Pen pen = new Pen(DotColor(attr))) for (int i = 0; i < length; i += 2) g.FillRectangle(pen.Brush, p.X, p.Y + i, 1, 1);
		}
		private static Color DotColor(ImageAttributes attr) {
			if (attr == null) return Color.Black;
			using (Bitmap b = new Bitmap(1, 1)) {
				b.SetPixel(0, 0, Color.Black);
				using (Bitmap o = new Bitmap(1, 1))
				using (Graphics g = Graphics.FromImage(o)) {
					g.DrawImage(b, new Rectangle(0, 0, 1, 1), 0, 0, 1, 1, GraphicsUnit.Pixel, attr);
					return o.GetPixel(0, 0);
				}
			}
		}
		/// <summary>A selection outline: gradient fill, inner and outer border; open ends are left off.</summary>
		public static void RenderOutline(Graphics g, Rectangle r, bool fStartEdge, bool fEndEdge, Color border, Color inner, Color fill1, Color fill2) {
			if (r.Width <= 1 || r.Height <= 1) return;
			if (!fill1.IsEmpty)
				using (Brush b = fill2.IsEmpty ? (Brush)new SolidBrush(fill1) : new LinearGradientBrush(r, fill1, fill2, LinearGradientMode.Vertical))
					g.FillRectangle(b, r);
			Rectangle ri = Rectangle.Inflate(r, -1, -1);
			if (!inner.IsEmpty) using (Pen p = new Pen(inner)) DrawOpen(g, p, ri, fStartEdge, fEndEdge);
			if (!border.IsEmpty) using (Pen p = new Pen(border)) DrawOpen(g, p, r, fStartEdge, fEndEdge);
		}
		private static void DrawOpen(Graphics g, Pen p, Rectangle r, bool fStart, bool fEnd) {
			g.DrawLine(p, r.Left, r.Top, r.Right - 1, r.Top);
			g.DrawLine(p, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
			if (fStart) g.DrawLine(p, r.Left, r.Top, r.Left, r.Bottom - 1);
			if (fEnd) g.DrawLine(p, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
		}
		public static void TileImage(Graphics g, Image image, Rectangle r) {
			if (image == null) return;
			using (TextureBrush b = new TextureBrush(image)) g.FillRectangle(b, r);
		}
	}

	/// <summary>The product's About window.</summary>
	public class AboutForm : Form {
		public AboutForm(AlnonixUserControl control, bool fDesignerInfo) {
			Text = "About " + control.ProductName;
			Size = new Size(360, 160);
			StartPosition = FormStartPosition.CenterParent;
			Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter,
				Text = control.ProductName + " " + control.ProductVersion + (fDesignerInfo ? "\n" + control.PathName : "") });
		}
	}

	/// <summary>The design-time window showing a control's product information and properties.</summary>
	public class PropertyForm : Form {
		public static PropertyForm AboutBox(AlnonixUserControl control) {
			PropertyForm f = new PropertyForm { Text = "About " + control.ProductName, Size = new Size(400, 500) };
			f.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = control });
			return f;
		}
	}

	/// <summary>Hands a sub-control's mouse events to its owner control, in the owner's coordinates.</summary>
	public class ISubControlImplementationClass {
		private Control m_Sub;
		private Control m_Owner;
		public ISubControlImplementationClass(Control sub, Control owner) { m_Sub = sub; m_Owner = owner; }
		private static MouseEventArgs Translate(Control sub, Control owner, MouseEventArgs e) {
			Point p = HelperFunctions.PointWW(sub, owner, new Point(e.X, e.Y));
			return new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
		}
		private IOwnerControl Owner { get { return (IOwnerControl)(m_Sub.Parent ?? m_Owner); } }
		public void OnMouseMove(MouseEventArgs e) { Owner.CallMouseMove(Translate(m_Sub, (Control)Owner, e)); }
		public void OnMouseWheel(MouseEventArgs e) { Owner.CallMouseWheel(Translate(m_Sub, (Control)Owner, e)); }
		public void OnMouseEnter(EventArgs e) { Owner.CallMouseEnter(e); }
		public void OnMouseLeave(EventArgs e) { Owner.CallMouseLeave(e); }
		public void OnMouseHover(EventArgs e) { Owner.CallMouseHover(e); }
		public void OnMouseClick(MouseEventArgs e) { Owner.CallMouseClick(Translate(m_Sub, (Control)Owner, e)); }
		public void OnMouseDoubleClick(MouseEventArgs e) { Owner.CallMouseDoubleClick(Translate(m_Sub, (Control)Owner, e)); }
		public void OnMouseDown(MouseEventArgs e) { Owner.CallMouseDown(Translate(m_Sub, (Control)Owner, e)); }
		public void OnMouseUp(MouseEventArgs e) { Owner.CallMouseUp(Translate(m_Sub, (Control)Owner, e)); }

		public static void OnMouseMove(Control sub, IOwnerControl owner, MouseEventArgs e) { owner.CallMouseMove(Translate(sub, (Control)owner, e)); }
		public static void OnMouseWheel(Control sub, IOwnerControl owner, MouseEventArgs e) { owner.CallMouseWheel(Translate(sub, (Control)owner, e)); }
		public static void OnMouseEnter(Control sub, IOwnerControl owner, EventArgs e) { owner.CallMouseEnter(e); }
		public static void OnMouseLeave(Control sub, IOwnerControl owner, EventArgs e) { owner.CallMouseLeave(e); }
		public static void OnMouseHover(Control sub, IOwnerControl owner, EventArgs e) { owner.CallMouseHover(e); }
	}

	/// <summary>
	/// The owner side of mouse handling: a move timer that reports moves (MouseMoveTimerPop) and a hover
	/// timer that reports a mouse held still (MouseMoveHoverTimerPop); leaving the control is reported once.
	/// </summary>
	public class IOwnerControlImplementationClass {
		private Control m_Owner;
		private System.Windows.Forms.Timer m_Move = new System.Windows.Forms.Timer { Interval = 50 };
		private System.Windows.Forms.Timer m_Hover = new System.Windows.Forms.Timer { Interval = SystemInformation.MouseHoverTime };
		private bool m_fInside;
		public IOwnerControlImplementationClass(Control owner, bool fTimers) {
			m_Owner = owner;
			if (fTimers) {
				m_Move.Tick += (s, e) => { m_Move.Stop(); Owner.MouseMoveTimerPop(e); CheckLeft(); };
				m_Hover.Tick += (s, e) => { m_Hover.Stop(); Owner.MouseMoveHoverTimerPop(e); };
			}
		}
		private IOwnerControl Owner { get { return (IOwnerControl)m_Owner; } }
		private void CheckLeft() {
			if (m_fInside && !m_Owner.RectangleToScreen(m_Owner.ClientRectangle).Contains(Control.MousePosition)) {
				m_fInside = false;
				Owner.LeavingControl();
			}
		}
		public void OnMouseMove(MouseEventArgs e) {
			m_fInside = true;
			m_Move.Stop(); m_Move.Start();
			m_Hover.Stop(); m_Hover.Start();
		}
		public void OnMouseWheel(MouseEventArgs e) { }
		public void OnMouseEnter(EventArgs e) { m_fInside = true; }
		public void OnMouseLeave(EventArgs e) { m_Hover.Stop(); CheckLeft(); }
		public void OnMouseHover(EventArgs e) { }
		public void OnMouseDown(MouseEventArgs e) { m_Hover.Stop(); }
		public void OnMouseUp(MouseEventArgs e) { }
		public void OnMouseClick(MouseEventArgs e) { }
		public void OnMouseDoubleClick(MouseEventArgs e) { }
		public void ReleaseMouseControl() { m_Move.Stop(); m_Hover.Stop(); m_fInside = false; }
	}
}
