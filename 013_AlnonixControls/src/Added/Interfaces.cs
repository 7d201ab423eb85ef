// The owner/part interfaces of the control library the tree control (014) implements; members from its callers.
using System;
using System.Windows.Forms;

namespace Alnonix.Controls
{
	/// <summary>An object belonging to a control of this library.</summary>
	public interface IOwningControlBase {
		AlnonixUserControl OwningControl { get; }
	}

	/// <summary>The owner of a parts collection (a cell, an item, a row header).</summary>
	public interface IPartOwner {
		void PartChanged(GenericPartClass gp, bool fResize);
		void PartAction(GenericPartClass gp, MouseEventArgs me, StrategyReasonEnum reason);
		OrientationEnum GetOrientation();
		bool GetEnabled();
		bool GetSelected();
		bool GetHot();
		bool GetShowUnderline();
	}

	/// <summary>The main control, which its sub-controls hand their mouse events to.</summary>
	public interface IOwnerControl {
		void CallMouseMove(MouseEventArgs e);
		void CallMouseWheel(MouseEventArgs e);
		void CallMouseEnter(EventArgs e);
		void CallMouseLeave(EventArgs e);
		void CallMouseHover(EventArgs e);
		void CallMouseDown(MouseEventArgs e);
		void CallMouseUp(MouseEventArgs e);
		void CallMouseClick(MouseEventArgs e);
		void CallMouseDoubleClick(MouseEventArgs e);
		void LeavingControl();
		void MouseMoveTimerPop(EventArgs e);
		void MouseMoveHoverTimerPop(EventArgs e);
	}

	/// <summary>A child window of the main control.</summary>
	public interface ISubControl {
	}
}
