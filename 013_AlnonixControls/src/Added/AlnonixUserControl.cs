// The base control of the library: licensing state, product information, initialization nesting,
// invalidation hooks, mouse capture and hover tracking, shared by the controls built on it (014).
using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Alnonix.Controls
{
	public class AlnonixUserControl : UserControl, ISupportInitialize
	{
		private int m_InitCount;
		private int m_CancelCount;
		private static bool m_fLicensed;
		private Gadgets m_Gadgets = new Gadgets();
		private CaptureStateClass m_CaptureState;
		private HoverStateClass m_HoverState = new HoverStateClass();

		public AlnonixUserControl() {
			m_CaptureState = new CaptureStateClass(this);
		}

		#region Product information
		public virtual string License { get { return ""; } }
		internal virtual bool DemoVersion { get { return false; } }
		internal virtual bool DemoExpired { get { return false; } }
		internal virtual DateTime DemoDateTime { get { return DateTime.MinValue; } }
		internal virtual ControlRunModeEnum RunMode { get { return ControlRunModeEnum.Unknown; } set { } }
		[Browsable(false)] public string LicensingDLL { get; set; }
		[Browsable(false)] public string LicensingDLL_x64 { get; set; }
		[Browsable(false)] public string PathName { get; set; }
		[Browsable(false)] public string OrderLink { get; set; }
		[Browsable(false)] public string SupportLink { get; set; }
		[Browsable(false)] public string HelpFileName { get; set; }
		[Browsable(false)] public Icon ProductIcon { get; set; }
		[Browsable(false)] public Image ProductBitmap { get; set; }
		[Browsable(false)] public Image LargeProductBitmap { get; set; }
		/// <summary>Licence and version named by a loaded document.</summary>
		[Browsable(false)] public string DesignLicense { get; set; }
		[Browsable(false)] public string DesignVersion { get; set; }
		[Browsable(false)] public ApplicationSettingsBase ComponentSettings { get; set; }
		[DefaultValue(true)] public bool UseThemes { get; set; } = true;
		#endregion

		#region Licensing
		/// <summary>
		/// Reads the licence from the licensing library beside the assembly (LicensingDLL, or LicensingDLL_x64
		/// in a 64-bit process). Without the library or a licence in it, no licence is found.
		/// </summary>
		protected void DetermineLicensingInfo(ref string license, ref bool validLicense, ref bool demoVersion, ref bool demoExpired, ref DateTime demoDateTime) {
			string dll = IntPtr.Size == 8 && !string.IsNullOrEmpty(LicensingDLL_x64) ? LicensingDLL_x64 : LicensingDLL;
			validLicense = false;
			try {
				string path = Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), dll ?? "");
				if (!File.Exists(path))
					path = Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), LicensingDLL ?? "");
				if (File.Exists(path)) {
					Type t = Assembly.LoadFrom(path).GetType("Alnonix.Licensing.LicenseInfo");
					object[] args = { PathName, null, false, false, false, DateTime.MinValue };
					if (t != null) {
						t.GetMethod("Read").Invoke(null, args);
						license = (string)args[1] ?? "";
						validLicense = (bool)args[2];
						demoVersion = (bool)args[3];
						demoExpired = (bool)args[4];
						demoDateTime = (DateTime)args[5];
					}
				}
			} catch (Exception) {
				validLicense = false;
			}
			m_fLicensed = validLicense && !demoExpired;
		}

		/// <summary>Refuses use of the control unless a valid licence was found.</summary>
		public void UsePermitted(bool fDesign, bool fRun) {
			if (!m_fLicensed)
				throw new LicenseException(GetType(), this, "No valid licence for " + PathName + " was found.");
		}
		#endregion

		#region Initialization
		[Browsable(false)] public bool Initializing { get; set; }

		public void BeginInit() {
			m_InitCount++;
			Initializing = true;
		}
		public void EndInit() {
			if (m_InitCount > 0 && --m_InitCount == 0) {
				Initializing = false;
				InitializationComplete();
			}
		}
		internal virtual void InitializationComplete() { }
		#endregion

		#region Invalidation
		public new virtual void Update() { base.Update(); }
		internal virtual void MarkInvalidOutsideIn(bool fResize) { Invalidate(true); }
		internal virtual void MarkInvalidOutsideIn() { Invalidate(true); }
		internal virtual void MarkInvalidInsideOut(bool fResize) { Invalidate(true); }
		internal virtual void MarkInvalidInsideOut() { Invalidate(true); }
		#endregion

		#region Capture, hover, cancel
		[Browsable(false)] public Gadgets Gadgets { get { return m_Gadgets; } }
		[Browsable(false)] public CaptureStateClass CaptureState { get { return m_CaptureState; } }
		[Browsable(false)] public HoverStateClass HoverState { get { return m_HoverState; } }
		internal int CancelCount { get { return m_CancelCount; } }

		/// <summary>Ends any mouse capture and marks pending event handling as cancelled.</summary>
		public void CancelMode() {
			m_CancelCount++;
			m_CaptureState.ClearCaptureObject();
		}
		#endregion
	}

	/// <summary>Created before an event is raised; Cancelled tells whether the control cancelled the mode meanwhile.</summary>
	public class HandleCancel {
		private AlnonixUserControl m_Control;
		private int m_Count;
		public HandleCancel(AlnonixUserControl ctl) { m_Control = ctl; m_Count = ctl.CancelCount; }
		public bool Cancelled { get { return m_Control.CancelCount != m_Count; } }
	}

	public class ControlException : Exception {
		public ControlException(string message) : base(message) { }
	}

	public class AlnonixLicense : License {
		private string m_Key;
		public AlnonixLicense(string key) { m_Key = key; }
		public override string LicenseKey { get { return m_Key; } }
		public override void Dispose() { }
	}

	public delegate void CaptureObject_OnMouseDownCallback(object CaptureObject, object CaptureObjectID, MouseEventArgs e);
	public delegate void CaptureObject_OnMouseMoveCallback(object CaptureObject, object CaptureObjectID, MouseEventArgs e);
	public delegate void CaptureObject_OnMouseUpCallback(object CaptureObject, object CaptureObjectID, MouseEventArgs e);
	public delegate void CaptureObject_OnKeyDownCallback(object CaptureObject, object CaptureObjectID, KeyEventArgs e);
	public delegate void CaptureObject_OnKeyUpCallback(object CaptureObject, object CaptureObjectID, KeyEventArgs e);
	public delegate void CaptureObject_OnKeyPressCallback(object CaptureObject, object CaptureObjectID, KeyPressEventArgs e);
	public delegate void CaptureObject_OnStateChangeCallback(object CaptureObject, object CaptureObjectID);
	public delegate void HoverObject_OnStateChangeCallback(object HoverObject, object HoverObjectID);

	/// <summary>The object that has the mouse captured, with the callbacks that receive the captured input.</summary>
	public class CaptureStateClass {
		private Control m_Owner;
		private object m_Object, m_ID;
		private Point m_DragPoint, m_StartPoint;
		private bool m_fDragPoint;
		private CaptureObject_OnMouseDownCallback m_Down;
		private CaptureObject_OnMouseMoveCallback m_Move;
		private CaptureObject_OnMouseUpCallback m_Up;
		private CaptureObject_OnKeyDownCallback m_KeyDown;
		private CaptureObject_OnKeyUpCallback m_KeyUp;
		private CaptureObject_OnKeyPressCallback m_KeyPress;
		private CaptureObject_OnStateChangeCallback m_State;

		public CaptureStateClass(Control owner) { m_Owner = owner; }

		public StrategyReasonEnum CaptureReason { get; private set; }
		public MouseButtons CaptureButton { get; private set; }
		public Rectangle CaptureRectangle { get; private set; }

		public void RegisterCaptureObject(Control owner, object captureObject, object captureObjectID, StrategyReasonEnum reason,
			MouseButtons button, Rectangle rect, Point screenPoint,
			CaptureObject_OnMouseDownCallback down, CaptureObject_OnMouseMoveCallback move, CaptureObject_OnMouseUpCallback up,
			CaptureObject_OnKeyDownCallback keyDown, CaptureObject_OnKeyUpCallback keyUp, CaptureObject_OnKeyPressCallback keyPress,
			CaptureObject_OnStateChangeCallback stateChange) {
			ClearCaptureObject();
			m_Owner = owner;
			m_Object = captureObject; m_ID = captureObjectID;
			CaptureReason = reason; CaptureButton = button; CaptureRectangle = rect;
			m_StartPoint = screenPoint; m_fDragPoint = false;
			m_Down = down; m_Move = move; m_Up = up; m_KeyDown = keyDown; m_KeyUp = keyUp; m_KeyPress = keyPress; m_State = stateChange;
			owner.Capture = true;
			if (m_State != null) m_State(m_Object, m_ID);
		}
		public void RegisterDragPoint() {
			m_DragPoint = m_Owner.PointToClient(Control.MousePosition);
			m_fDragPoint = true;
		}
		public bool HaveCaptureObject() { return m_Object != null; }
		public bool IsCaptureObject(object o, object id) { return m_Object == o && Equals(m_ID, id); }
		public void ClearCaptureObject() {
			if (m_Object == null) return;
			object o = m_Object, id = m_ID;
			CaptureObject_OnStateChangeCallback state = m_State;
			m_Object = null; m_ID = null; m_fDragPoint = false;
			m_Down = null; m_Move = null; m_Up = null; m_KeyDown = null; m_KeyUp = null; m_KeyPress = null; m_State = null;
			if (m_Owner != null && m_Owner.Capture) m_Owner.Capture = false;
			if (state != null) state(o, id);
		}
		/// <summary>True once the mouse left the system's double-click box around the press point.</summary>
		public bool HasMoved(int x, int y) {
			Point p = m_Owner.PointToClient(m_StartPoint);
			Size s = SystemInformation.DoubleClickSize;
			return Math.Abs(x - p.X) > s.Width / 2 || Math.Abs(y - p.Y) > s.Height / 2;
		}
		/// <summary>True once the mouse left the system's drag box around the registered drag point.</summary>
		public bool IsDrag(int x, int y) {
			if (!m_fDragPoint) return false;
			Size s = SystemInformation.DragSize;
			return Math.Abs(x - m_DragPoint.X) > s.Width / 2 || Math.Abs(y - m_DragPoint.Y) > s.Height / 2;
		}
		public void CallCaptureObject_OnMouseDown(MouseEventArgs e) { if (m_Down != null) m_Down(m_Object, m_ID, e); }
		public void CallCaptureObject_OnMouseMove(MouseEventArgs e) { if (m_Move != null) m_Move(m_Object, m_ID, e); }
		public void CallCaptureObject_OnMouseUp(MouseEventArgs e) { if (m_Up != null) m_Up(m_Object, m_ID, e); else ClearCaptureObject(); }
		public void CallCaptureObject_OnKeyDown(KeyEventArgs e) { if (m_KeyDown != null) m_KeyDown(m_Object, m_ID, e); }
		public void CallCaptureObject_OnKeyUp(KeyEventArgs e) { if (m_KeyUp != null) m_KeyUp(m_Object, m_ID, e); }
		public void CallCaptureObject_OnKeyPress(KeyPressEventArgs e) { if (m_KeyPress != null) m_KeyPress(m_Object, m_ID, e); }
	}

	/// <summary>The object the mouse hovers over; the previous one is told when it changes.</summary>
	public class HoverStateClass {
		private object m_ID;
		private HoverObject_OnStateChangeCallback m_Callback;
		public object HoverObject { get; private set; }
		public object HoverObjectID { get { return m_ID; } }
		public void RegisterHoverObject(object o, object id) { RegisterHoverObject(o, id, null); }
		public void RegisterHoverObject(object o, object id, HoverObject_OnStateChangeCallback callback) {
			if (HoverObject == o && Equals(m_ID, id)) return;
			ClearHoverObject();
			HoverObject = o; m_ID = id; m_Callback = callback;
			if (callback != null) callback(o, id);
		}
		public bool IsHoverObject(object o, object id) { return HoverObject == o && Equals(m_ID, id); }
		public void ClearHoverObject() {
			if (HoverObject == null) return;
			object o = HoverObject, id = m_ID;
			HoverObject_OnStateChangeCallback cb = m_Callback;
			HoverObject = null; m_ID = null; m_Callback = null;
			if (cb != null) cb(o, id);
		}
	}
}
