/*
 * Routes mouse, keyboard and drag input for the tree control and raises its item, column, header,
 * footer and other notification events. Mouse and key input goes to an active capture object when
 * there is one; otherwise a StrategyClass is built for the point and run through StrategyRoutine
 * to hit-test it. OnItemClick handles check box and radio button parts, records header and footer
 * clicks and, when AutoRespond is on, expands or collapses items before raising ItemClick or
 * ItemDoubleClick. Keys drive navigation and selection, and expand or collapse items by
 * synthesizing item clicks. KeyPress runs an incremental text search over one column.
 */
#region using Statements
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security.Permissions;
using Alnonix.Controls;
using Microsoft.Win32;
using System.Media;
#endregion

#pragma warning disable 1591



namespace Alnonix.SftTreeNET
{
	public partial class SftTree : AlnonixUserControl, ISupportInitialize, IOwnerControl, IOwningControl
	{
		#region Events
		#region ItemClick Event
		/// <summary>
		/// Only left clicks get the header/footer bookkeeping and part handling. A part whose
		/// ClickAction returns true ends processing here, so neither AutoRespond nor the ItemClick
		/// handlers run. MouseEv is null for clicks synthesized from the keyboard, so those skip
		/// this first block.
		/// </summary>
		[Description("Raises the ItemClick event.")]
		protected virtual void OnItemClick(StrategyReasonEnum reason, ItemClickEventArgs e)
		{
			if (e.MouseEv != null && e.MouseEv.Button == MouseButtons.Left)
			{
				#region Special code for clicking on header and working around null cell.
				if (e.Cell != null)
				{
					CellClass cell = (CellClass)e.Cell;
					ItemClass item = cell.OwningItem;
					if (item.UsageLocation == UsageLocationEnum.header)
					{
						// Stores which header row (the item's visible index), column and cell were
						// last left-clicked; footer clicks are stored the same way below.
						Headers.ClickedRow = item.VisibleIndex;
						Headers.ClickedColumn = cell.ColumnIndex;
						Headers.LastClicked = cell;
					}
					else if (item.UsageLocation == UsageLocationEnum.footer)
					{
						Footers.ClickedRow = item.VisibleIndex;
						Footers.ClickedColumn = cell.ColumnIndex;
						Footers.LastClicked = cell;
					}
				}
				#endregion
				if (e.Part != null)
				{
					GenericPartClass p = e.Part;
					// Call part event.
					bool cancelled = e.Part.ClickAction(this, reason);
					if (cancelled)
					{
						return;
					}
					// Handle built in part event.
					if (e.Part is CheckBoxPartClass)
					{
						e.Handled = true;
						// For a check box in the row header the args carry the item's row header,
						// otherwise they carry the cell; the other slot is null.
						if (e.Area != ItemClickAreaEnum.RowHeader)
						{
							CellClass cell = (CellClass)e.Cell;
							CallCheckBoxClicked(new PartEventArgs(e.Item, cell, null, p));
						}
						else
						{
							RowHeaderClass rwh = e.Item.RowHeader;
							CallCheckBoxClicked(new PartEventArgs(e.Item, null, rwh, p));
						}
					}
					else if (e.Part is RadioButtonPartClass)
					{
						e.Handled = true;
						// The radio button handler's result is stored. The owning cell is then
						// invalidated so it is redrawn.
						cancelled = HandleRadioButtonPartClick((RadioButtonPartClass)e.Part, reason);
						e.Cell.MarkInvalidInsideOut(false);
					}
				}
			}
			#region AutoRespond - adjust item selections.
			if (AutoRespond)
			{
				// mouseHandled requests a toggle. It is set by a left or keyboard-synthesized
				// (null MouseEv) click on the expand/collapse button, or by a double click on the
				// cell selection area of a data item.
				bool mouseHandled = false;
				// If expanding via button.
				if (e.Usage == UsageLocationEnum.data && e.Area == ItemClickAreaEnum.ExpandCollapseButton)
				{
					if (e.MouseEv == null || e.MouseEv.Button == MouseButtons.Left)
					{
						mouseHandled = true;
					}
				}
				// If expanding via double click.
				if (reason == StrategyReasonEnum.MouseDoubleClick && e.Usage == UsageLocationEnum.data && e.Area == ItemClickAreaEnum.CellSel)
				{
					if (e.MouseEv == null || e.MouseEv.Button == MouseButtons.Left)
					{
						mouseHandled = true;
					}
				}
				// If expanding via all buttons.
				if (reason == StrategyReasonEnum.MouseDoubleClick && e.Usage == UsageLocationEnum.data && e.Area == ItemClickAreaEnum.ExpandCollapseButtonAll)
				{
					// The expand-all area responds only to the MouseDoubleClick reason, which is
					// also the reason the Multiply key passes. It expands the item with
					// ExpandStyleEnum.All and then calls OwningControl.Update.
					if (e.MouseEv == null || e.MouseEv.Button == MouseButtons.Left)
					{
						e.Item.Expand(ExpandStyleEnum.All);
						OwningControl.Update();
					}
				}
				// Process.
				if (mouseHandled)
				{
					// An expanded item collapses and a collapsed one expands. With Ctrl held,
					// collapsing uses SaveCurrent and expanding uses RestoreLast; without Ctrl the
					// styles are All and DirectOnly. For example, Ctrl+double click on an expanded
					// item collapses it with SaveCurrent.
					if (e.Item.Expanded)
					{
						if ((ModifierKeys & Keys.Control) != 0)
						{
							e.Item.Collapse(CollapseStyleEnum.SaveCurrent);
						}
						else
						{
							e.Item.Collapse(CollapseStyleEnum.All);
						}
					}
					else
					{
						if ((ModifierKeys & Keys.Control) != 0)
						{
							e.Item.Expand(ExpandStyleEnum.RestoreLast);
						}
						else
						{
							e.Item.Expand(ExpandStyleEnum.DirectOnly);
						}
					}
					OwningControl.Update();
				}
			}
			#endregion
			// Raise main event.
			HandleCancel handle = new HandleCancel(this);
			// Only the MouseDown reason raises ItemClick. Every other reason raises
			// ItemDoubleClick, including the MouseDoubleClick reason that the keyboard paths pass.
			// These handlers run after AutoRespond has already expanded or collapsed the item. If
			// the handle reports cancellation after the handler, the args are marked handled.
			if (reason == StrategyReasonEnum.MouseDown)
			{
				if (m_ItemClickHandler != null) m_ItemClickHandler(this, e);
			}
			else
			{
				if (m_ItemDoubleClickHandler != null) m_ItemDoubleClickHandler(this, e);
			}
			if (handle.Cancelled)
			{
				e.Handled = true;
			}
		}
		/// <summary>
		/// Internal entry point that other code uses to run OnItemClick, including any override of
		/// it.
		/// </summary>
		internal void CallItemClick(StrategyReasonEnum reason, ItemClickEventArgs e)
		{
			OnItemClick(reason, e);
		}
		#endregion
		#region ItemReleased Event
		[Description("Raises the ItemReleased event.")]
		protected virtual void OnItemReleased(StrategyReasonEnum reason, ItemClickEventArgs e)
		{
			// ItemReleased has no built-in behavior; a cancellation during the handler only marks
			// the args handled.
			HandleCancel handle = new HandleCancel(this);
			if (m_ItemReleasedHandler != null) m_ItemReleasedHandler(this, e);
			if (handle.Cancelled)
			{
				e.Handled = true;
			}
		}
		internal void CallItemReleased(StrategyReasonEnum reason, ItemClickEventArgs e)
		{
			OnItemReleased(reason, e);
		}
		#endregion
		#region ItemExpanded Event
		[Description("Raises the ItemExpanded event.")]
		protected virtual void OnItemExpanded(ItemExpandedEventArgs e)
		{
			if (m_ItemExpandedHandler != null)
			{
				m_ItemExpandedHandler(this, e);
			}
		}
		internal void CallItemExpanded(ItemExpandedEventArgs e)
		{
			OnItemExpanded(e);
		}
		#endregion
		#region ItemCollapsed Event
		[Description("Raises the ItemCollapsed event.")]
		protected virtual void OnItemCollapsed(ItemCollapsedEventArgs e)
		{
			if (m_ItemCollapsedHandler != null)
			{
				m_ItemCollapsedHandler(this, e);
			}
		}
		internal void CallItemCollapsed(ItemCollapsedEventArgs e)
		{
			OnItemCollapsed(e);
		}
		#endregion
		#region TopItemChanged Event
		[Description("Raises the TopItemChanged event.")]
		protected virtual void OnTopItemChanged(EventArgs e)
		{
			if (m_TopItemChangedHandler != null)
			{
				m_TopItemChangedHandler(this, e);
			}
		}
		internal void CallTopItemChanged(EventArgs e)
		{
			// A scroll can put a different item under the stationary pointer. A button-less move
			// at the current cursor position is therefore replayed through the hover strategy to
			// refresh hover state, cursor and tooltip before TopItemChanged is raised.
			Point mouse = PointToClient(Cursor.Position);
			MouseEventArgs move = new MouseEventArgs(MouseButtons.None, 0, mouse.X, mouse.Y, 0);
			InvokeMouseMoveStrategy(move);
			OnTopItemChanged(e);
		}
		#endregion
		#region HorizontalOffsetChanged Event
		[Description("Raises the HorizontalOffsetChanged event.")]
		protected virtual void OnHorizontalOffsetChanged(HorizontalOffsetChangedEventArgs e)
		{
			if (m_HorizontalOffsetChangedHandler != null)
			{
				m_HorizontalOffsetChangedHandler(this, e);
			}
		}
		internal void CallHorizontalOffsetChanged(bool fFakeMouseMove, HorizontalOffsetChangedEventArgs e)
		{
			// fFakeMouseMove chooses whether the same replayed hover pass as in CallTopItemChanged
			// runs before the event is raised.
			if (fFakeMouseMove)
			{
				Point mouse = PointToClient(Cursor.Position);
				MouseEventArgs move = new MouseEventArgs(MouseButtons.None, 0, mouse.X, mouse.Y, 0);
				InvokeMouseMoveStrategy(move);
			}
			OnHorizontalOffsetChanged(e);
		}
		#endregion
		#region DragDetected Event
		[Description("Raises the DragDetected event.")]
		protected virtual void OnDragDetected(DragDetectedEventArgs e)
		{
			if (m_DragDetectedHandler != null)
			{
				m_DragDetectedHandler(this, e);
			}
		}
		internal void CallDragDetected(DragDetectedEventArgs e)
		{
			OnDragDetected(e);
		}
		#endregion
		#region ColumnResized Event
		[Description("Raises the ColumnResized event.")]
		protected virtual void OnColumnResized(ColumnResizedEventArgs e)
		{
			if (m_ColumnResizedHandler != null)
			{
				m_ColumnResizedHandler(this, e);
			}
		}
		internal void CallColumnResized(ColumnResizedEventArgs e)
		{
			bool final = e.Final;
			OnColumnResized(e);
		}
		#endregion
		#region ColumnReordered Event
		[Description("Raises the ColumnReordered event.")]
		protected virtual void OnColumnReordered(ColumnReorderedEventArgs e)
		{
			if (m_ColumnReorderedHandler != null)
			{
				m_ColumnReorderedHandler(this, e);
			}
		}
		internal void CallColumnReordered(ColumnReorderedEventArgs e)
		{
			OnColumnReordered(e);
		}
		#endregion
		#region CheckBoxClicked Event
		[Description("Raises the CheckBoxClicked event.")]
		protected virtual void OnCheckBoxClicked(PartEventArgs e)
		{
			if (m_CheckBoxHandler != null)
			{
				m_CheckBoxHandler(this, e);
			}
		}
		/// <summary>
		/// Raised from OnItemClick after a left click on a check box part whose ClickAction did not
		/// cancel.
		/// </summary>
		internal void CallCheckBoxClicked(PartEventArgs e)
		{
			OnCheckBoxClicked(e);
		}
		#endregion
		#region RadioButtonClicked Event
		[Description("Raises the RadioButtonClicked event.")]
		protected virtual void OnRadioButtonClicked(PartEventArgs e)
		{
			if (m_RadioButtonHandler != null)
			{
				m_RadioButtonHandler(this, e);
			}
		}
		internal void CallRadioButtonClicked(PartEventArgs e)
		{
			OnRadioButtonClicked(e);
		}
		#endregion
		#region HeaderClicked Event
		[Description("Raises the HeaderClicked event.")]
		protected virtual void OnHeaderClicked(HeaderClickedEventArgs e)
		{
			if (m_HeaderClickedHandler != null)
			{
				m_HeaderClickedHandler(this, e);
			}
		}
		internal void CallHeaderClicked(HeaderClickedEventArgs e)
		{
			OnHeaderClicked(e);
		}
		#endregion
		#region FooterClicked Event
		[Description("Raises the FooterClicked event.")]
		protected virtual void OnFooterClicked(FooterClickedEventArgs e)
		{
			if (m_FooterClickedHandler != null)
			{
				m_FooterClickedHandler(this, e);
			}
		}
		internal void CallFooterClicked(FooterClickedEventArgs e)
		{
			OnFooterClicked(e);
		}
		#endregion
		#region HeaderDoubleClicked Event
		[Description("Raises the HeaderDoubleClicked event.")]
		protected virtual void OnHeaderDoubleClicked(HeaderClickedEventArgs e)
		{
			if (m_HeaderDoubleClickedHandler != null)
			{
				m_HeaderDoubleClickedHandler(this, e);
			}
		}
		internal void CallHeaderDoubleClicked(HeaderClickedEventArgs e)
		{
			OnHeaderDoubleClicked(e);
		}
		#endregion
		#region FooterDoubleClicked Event
		[Description("Raises the FooterDoubleClicked event.")]
		protected virtual void OnFooterDoubleClicked(FooterClickedEventArgs e)
		{
			if (m_FooterDoubleClickedHandler != null)
			{
				m_FooterDoubleClickedHandler(this, e);
			}
		}
		internal void CallFooterDoubleClicked(FooterClickedEventArgs e)
		{
			OnFooterDoubleClicked(e);
		}
		#endregion
		#region SplitterOffsetChanged Event
		[Description("Raises the SplitterOffsetChanged event.")]
		protected virtual void OnSplitterOffsetChanged(EventArgs e)
		{
			if (m_SplitterOffsetChangedHandler != null)
			{
				m_SplitterOffsetChangedHandler(this, e);
			}
		}
		internal void CallSplitterOffsetChanged(EventArgs e)
		{
			OnSplitterOffsetChanged(e);
		}
		#endregion
		#region ItemRemoved Event
		[Description("Raises the ItemRemoved event.")]
		protected virtual void OnItemRemoved(ItemRemovedEventArgs e)
		{
			if (m_ItemRemovedHandler != null)
			{
				m_ItemRemovedHandler(this, e);
			}
		}
		internal void CallItemRemoved(ItemRemovedEventArgs e)
		{
			OnItemRemoved(e);
		}
		#endregion
		#endregion
		#region Mouse Move Strategy
		internal bool InvokeMouseMoveStrategy(MouseEventArgs e)
		{
			// While a capture object exists the tooltip is hidden, even if the control is
			// disabled.
			if (base.CaptureState.HaveCaptureObject())
			{
				HideToolTip(false);
			}
			if (base.Enabled)
			{
				// When enabled, a capture object takes every move. True is returned only in this
				// case, to signal that the move was consumed.
				if (base.CaptureState.HaveCaptureObject())
				{
					base.CaptureState.CallCaptureObject_OnMouseMove(e);
					return true;
				}
				// A default-style tooltip that covers the pointer keeps the current hover state,
				// so moving over the tooltip does not re-hit-test the cells beneath it.
				if (m_ToolTip.HaveToolTip && m_ToolTip.Style == default(ToolTipAppearanceEnum))
				{
					if (m_ToolTip.AreaCovered.Contains(e.X, e.Y))
					{
						return false;
					}
				}
				// Win32 GetCapture returns the window in this thread that holds mouse capture.
				// While any window holds it, hover processing is skipped.
				if (NativeMethods.GetCapture() != IntPtr.Zero)
				{
					return false;
				}
				// The hover hit-test draws on a Graphics created for this window's handle, which
				// is disposed once StrategyRoutine returns.
				Graphics g = Graphics.FromHwnd(Handle);
				StrategyClass s = StrategyClass.StrategyHover(g, this, new Point(e.X, e.Y));
				StrategyRoutine(s);
				g.Dispose();
				// The strategy's HoverCursor, if any, becomes the control's cursor. Otherwise
				// ResetCursor restores the default, so moving off a part that set a cursor reverts
				// it.
				if (s.HoverCursor != null)
				{
					this.Cursor = s.HoverCursor;
				}
				else
				{
					ResetCursor();
				}
				if (m_ToolTip.HaveToolTip)
				{
					UpdateToolTip();
				}
			}
			return false;
		}
		#endregion
		#region Mouse Events
		#region MouseMove Event
		[Description("Raises the MouseMove event.")]
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// m_IOwnerCtrl and the base MouseMove event run before the hover pass when no capture
			// object exists on entry. If one exists, they run after the pass only if the capture
			// object was gone by then. Either way they run at most once, and a cancellation in the
			// first call skips the hover pass.
			bool called = false;
			if (!base.CaptureState.HaveCaptureObject())
			{
				HandleCancel cancel = new HandleCancel(this);
				m_IOwnerCtrl.OnMouseMove(e);
				base.OnMouseMove(e);
				if (cancel.Cancelled)
				{
					return;
				}
				called = true;
			}
			InvokeMouseMoveStrategy(e);
			if (!called && !base.CaptureState.HaveCaptureObject())
			{
				HandleCancel cancel = new HandleCancel(this);
				m_IOwnerCtrl.OnMouseMove(e);
				base.OnMouseMove(e);
				if (cancel.Cancelled)
				{
					return;
				}
				called = true;
			}
		}
		/// <summary>
		/// Explicit IOwnerControl implementations let code holding the control as IOwnerControl
		/// reach the protected handlers, overrides included.
		/// </summary>
		void IOwnerControl.CallMouseMove(MouseEventArgs e)
		{
			OnMouseMove(e);
		}
		#endregion
		#region MouseWheel Event
		[Description("Raises the MouseWheel event.")]
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			// While editing is active the wheel neither scrolls nor reaches m_IOwnerCtrl. The base
			// MouseWheel event is raised in every case.
			if (!IsEditingActive)
			{
				ItemClass item = TopItem;
				if (item != null)
				{
					// Integer division turns the delta into notches. With a scroll delta of 120, a
					// Delta of 240 gives 2 and -120 gives -1, while a partial delta such as 60
					// gives 0 and scrolls nothing.
					int lines = e.Delta / SystemInformation.MouseWheelScrollDelta;
					// A setting of -1 (Windows' one-screen-per-notch option) moves a single page
					// in the wheel's direction, however many notches were turned.
					if (SystemInformation.MouseWheelScrollLines <= -1)
					{
						if (lines > 0)
						{
							PreviousPage(false, false);
						}
						else if (lines < 0)
						{
							NextPage(false, false);
						}
					}
					else
					{
						// Otherwise notches are multiplied by the system lines per notch. For
						// example, 2 notches at 3 lines scroll up 6 rows, and -1 notch scrolls
						// down 3.
						int scrolllines = lines * SystemInformation.MouseWheelScrollLines;
						if (scrolllines > 0)
						{
							ScrollUp(scrolllines);
						}
						else if (scrolllines < 0)
						{
							ScrollDown(Math.Abs(scrolllines));
						}
					}
				}
				m_IOwnerCtrl.OnMouseWheel(e);
			}
			base.OnMouseWheel(e);
		}
		void IOwnerControl.CallMouseWheel(MouseEventArgs e)
		{
			OnMouseWheel(e);
		}
		#endregion
		#region MouseEnter Event
		[Description("Raises the MouseEnter event.")]
		protected override void OnMouseEnter(EventArgs e)
		{
			// Enter, leave, hover, click and double click go to m_IOwnerCtrl first and are then
			// raised through the base class. Click and double click add no tree behavior here,
			// since OnMouseDown drives selection and expansion from e.Clicks.
			m_IOwnerCtrl.OnMouseEnter(e);
			base.OnMouseEnter(e);
		}
		void IOwnerControl.CallMouseEnter(EventArgs e)
		{
			OnMouseEnter(e);
		}
		#endregion
		#region MouseLeave Event
		[Description("Raises the MouseLeave event.")]
		protected override void OnMouseLeave(EventArgs e)
		{
			m_IOwnerCtrl.OnMouseLeave(e);
			base.OnMouseLeave(e);
		}
		void IOwnerControl.CallMouseLeave(EventArgs e)
		{
			OnMouseLeave(e);
		}
		#endregion
		#region MouseHover Event
		[Description("Raises the MouseHover event.")]
		protected override void OnMouseHover(EventArgs e)
		{
			m_IOwnerCtrl.OnMouseHover(e);
			base.OnMouseHover(e);
		}
		void IOwnerControl.CallMouseHover(EventArgs e)
		{
			OnMouseHover(e);
		}
		#endregion
		#region MouseDown Event
		[Description("Raises the MouseDown event.")]
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Handlers are forwarded before or after dispatch as in OnMouseMove. The tooltip is
			// then hidden and a hover pass runs at the press point, so hover state matches where
			// the press landed.
			bool called = false;
			base.UsePermitted(true, true);
			if (!base.CaptureState.HaveCaptureObject())
			{
				HandleCancel cancel = new HandleCancel(this);
				m_IOwnerCtrl.OnMouseDown(e);
				base.OnMouseDown(e);
				if (cancel.Cancelled)
				{
					return;
				}
				called = true;
			}
			HideToolTip(false);
			InvokeMouseMoveStrategy(e);
			if (base.Enabled)
			{
				if (base.CaptureState.HaveCaptureObject())
				{
					base.CaptureState.CallCaptureObject_OnMouseDown(e);
				}
				else
				{
					// Without a capture object the tree takes focus on press. If focus is still
					// outside the control afterwards, the press is dropped without a hit-test and
					// without the trailing handler forwarding.
					if (!base.ContainsFocus)
					{
						Focus();
					}
					if (!base.ContainsFocus)
					{
						return;
					}
					Graphics g = Graphics.FromHwnd(Handle);
					// Exactly 2 clicks count as a double click; 1, or 3 or more, count as a plain
					// MouseDown.
					int clicks = e.Clicks;
					StrategyClass s = StrategyClass.StrategyMouse(clicks == 2 ? StrategyReasonEnum.MouseDoubleClick : StrategyReasonEnum.MouseDown, g, this, new Point(e.X, e.Y), e);
					StrategyRoutine(s);
					g.Dispose();
				}
			}
			if (!called && !base.CaptureState.HaveCaptureObject())
			{
				HandleCancel cancel = new HandleCancel(this);
				m_IOwnerCtrl.OnMouseDown(e);
				base.OnMouseDown(e);
				if (cancel.Cancelled)
				{
				}
			}
		}
		void IOwnerControl.CallMouseDown(MouseEventArgs e)
		{
			OnMouseDown(e);
		}
		#endregion
		#region MouseUp Event
		[Description("Raises the MouseUp event.")]
		protected override void OnMouseUp(MouseEventArgs e)
		{
			bool called = false;
			base.UsePermitted(true, true);
			if (!base.CaptureState.HaveCaptureObject())
			{
				HandleCancel cancel = new HandleCancel(this);
				m_IOwnerCtrl.OnMouseUp(e);
				base.OnMouseUp(e);
				if (cancel.Cancelled)
				{
					return;
				}
				called = true;
			}
			// A release goes to the capture object when one exists; otherwise a MouseUp strategy
			// hit-tests the release point. Unlike OnMouseDown, there is no focus or tooltip
			// handling.
			if (base.Enabled)
			{
				if (base.CaptureState.HaveCaptureObject())
				{
					base.CaptureState.CallCaptureObject_OnMouseUp(e);
				}
				else
				{
					Graphics g = Graphics.FromHwnd(Handle);
					StrategyClass s = StrategyClass.StrategyMouse(StrategyReasonEnum.MouseUp, g, this, new Point(e.X, e.Y), e);
					StrategyRoutine(s);
					g.Dispose();
				}
			}
			if (!called && !base.CaptureState.HaveCaptureObject())
			{
				HandleCancel cancel = new HandleCancel(this);
				m_IOwnerCtrl.OnMouseUp(e);
				base.OnMouseUp(e);
				if (cancel.Cancelled)
				{
					return;
				}
				called = true;
			}
		}
		void IOwnerControl.CallMouseUp(MouseEventArgs e)
		{
			OnMouseUp(e);
		}
		#endregion
		#region MouseClick Event (caught and passsed on for information)
		[Description("Raises the MouseClick event.")]
		protected override void OnMouseClick(MouseEventArgs e)
		{
			m_IOwnerCtrl.OnMouseClick(e);
			base.OnMouseClick(e);
		}
		void IOwnerControl.CallMouseClick(MouseEventArgs e)
		{
			OnMouseClick(e);
		}
		#endregion
		#region MouseDoubleClick Event (caught and passsed on for information)
		[Description("Raises the MouseDoubleClick event.")]
		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			m_IOwnerCtrl.OnMouseDoubleClick(e);
			base.OnMouseDoubleClick(e);
		}
		void IOwnerControl.CallMouseDoubleClick(MouseEventArgs e)
		{
			OnMouseDoubleClick(e);
		}
		#endregion
		#endregion
		#region Keyboard Event
		#region KeyDown Event
		[Description("Raises the KeyDown event.")]
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.UsePermitted(true, true);
			// Ctrl+Shift+Alt with Caps Lock on and the left mouse button held opens the about box
			// at run time, and the key gets no further processing.
			if (e.Control && e.Shift && e.Alt && Console.CapsLock && !DesignMode && Control.MouseButtons == MouseButtons.Left)
			{
				AboutBox(true);
				return;
			}
			// An enabled control with a capture object sends every key to it and marks the key
			// handled, bypassing the KeyDown event and navigation.
			if (base.Enabled && base.CaptureState.HaveCaptureObject())
			{
				base.CaptureState.CallCaptureObject_OnKeyDown(e);
				e.Handled = true;
				return;
			}
			else
			{
				// The KeyDown event runs before the built-in keys. A handler can suppress them by
				// setting Handled or by cancelling.
				HandleCancel handle = new HandleCancel(this);
				base.OnKeyDown(e);
				if (handle.Cancelled)
				{
					return;
				}
				if (!e.Handled && base.Enabled)
				{
					// Navigation methods return the new focus target. Null leaves FocusObject
					// unchanged after the switch.
					object newFocus = null;
					switch (e.KeyCode)
					{
						case Keys.Up:
							{
								// Ctrl alone scrolls without moving focus. Otherwise focus moves
								// up and the Shift state is passed through; Down mirrors this.
								if (e.Control && !e.Shift)
								{
									ScrollUp();
								}
								else
								{
									newFocus = NavigateUp(FocusObject, true, e.Shift);
								}
								break;
							}
						case Keys.Down:
							{
								if (e.Control && !e.Shift)
								{
									ScrollDown();
								}
								else
								{
									newFocus = NavigateDown(FocusObject, true, e.Shift);
								}
								break;
							}
						case Keys.Left:
							{
								// Ctrl alone scrolls horizontally only in single-selection mode.
								// In other modes it still navigates, with different flags from the
								// plain key.
								if (e.Control && !e.Shift)
								{
									if (IsSingleSelection)
									{
										ScrollLeft(true);
									}
									else
									{
										newFocus = NavigateLeft(FocusObject, true, false, false);
									}
								}
								else
								{
									newFocus = NavigateLeft(FocusObject, true, true, e.Shift);
								}
								break;
							}
						case Keys.Right:
							{
								if (e.Control && !e.Shift)
								{
									if (IsSingleSelection)
									{
										ScrollRight(true);
									}
									else
									{
										newFocus = NavigateRight(FocusObject, true, true, false);
									}
								}
								else
								{
									newFocus = NavigateRight(FocusObject, true, true, e.Shift);
								}
								break;
							}
						case Keys.Space:
							{
								// Space toggles the selection of whichever is focused, an item or
								// a cell; any other kind of focus object is ignored.
								if (FocusObject != null)
								{
									ItemClass ivc = FocusObject as ItemClass;
									CellClass cc = FocusObject as CellClass;
									if (ivc != null)
									{
										ivc.Selected = !ivc.Selected;
									}
									else if (cc != null)
									{
										cc.Selected = !cc.Selected;
									}
								}
								break;
							}
						case Keys.PageUp:
							{
								// Ctrl alone calls the page methods with both flags false;
								// otherwise they get true and the Shift state, in the same way as
								// Home and End.
								if (e.Control && !e.Shift)
								{
									PreviousPage(false, false);
								}
								else
								{
									PreviousPage(true, e.Shift);
								}
								break;
							}
						case Keys.PageDown:
							{
								if (e.Control && !e.Shift)
								{
									NextPage(false, false);
								}
								else
								{
									NextPage(true, e.Shift);
								}
								break;
							}
						case Keys.Home:
							{
								if (e.Control && !e.Shift)
								{
									newFocus = NavigateHome(false, false);
								}
								else
								{
									newFocus = NavigateHome(true, e.Shift);
								}
								break;
							}
						case Keys.End:
							{
								if (e.Control && !e.Shift)
								{
									newFocus = NavigateEnd(false, false);
								}
								else
								{
									newFocus = NavigateEnd(true, e.Shift);
								}
								break;
							}
						case Keys.Return:
							{
								// Return, Add, Subtract and Multiply reuse the click path. A
								// focused cell is resolved to its owning item. For data items, a
								// click on the expand/collapse area is synthesized with the
								// MouseDoubleClick reason and no mouse args and passed to
								// OwningControl.CallItemClick. Return sends it whether or not the
								// item is expanded.
								if (AutoRespond && FocusObject != null)
								{
									ItemClass ivc = FocusObject as ItemClass;
									CellClass cc = FocusObject as CellClass;
									if (cc != null)
									{
										ivc = cc.OwningItem;
									}
									if (ivc != null)
									{
										// Verify if ivc is a data item (adjust will have no effect otehrwise).
										if (ivc.UsageLocation == UsageLocationEnum.data)
										{
											ItemClickEventArgs ev = new ItemClickEventArgs(ivc.UsageLocation, ItemClickAreaEnum.ExpandCollapseButton, ivc, null, null, null);
											OwningControl.CallItemClick(StrategyReasonEnum.MouseDoubleClick, ev);
										}
									}
								}
								break;
							}
						case Keys.Add:
							{
								if (AutoRespond && FocusObject != null)
								{
									ItemClass ivc = FocusObject as ItemClass;
									CellClass cc = FocusObject as CellClass;
									if (cc != null)
									{
										ivc = cc.OwningItem;
									}
									if (ivc != null)
									{
										// Verify if ivc is a data item (adjust will have no effect otehrwise).
										if (ivc.UsageLocation == UsageLocationEnum.data)
										{
											// Add sends the click only when the item is collapsed,
											// so it can expand but never collapse; Subtract below
											// is the reverse.
											if (!ivc.Expanded)
											{
												ItemClickEventArgs ev = new ItemClickEventArgs(ivc.UsageLocation, ItemClickAreaEnum.ExpandCollapseButton, ivc, null, null, null);
												OwningControl.CallItemClick(StrategyReasonEnum.MouseDoubleClick, ev);
											}
										}
									}
								}
								break;
							}
						case Keys.Subtract:
							{
								if (AutoRespond && FocusObject != null)
								{
									ItemClass ivc = FocusObject as ItemClass;
									CellClass cc = FocusObject as CellClass;
									if (cc != null)
									{
										ivc = cc.OwningItem;
									}
									if (ivc != null)
									{
										// Verify if ivc is a data item (adjust will have no effect otehrwise).
										if (ivc.UsageLocation == UsageLocationEnum.data)
										{
											if (ivc.Expanded)
											{
												ItemClickEventArgs ev = new ItemClickEventArgs(ivc.UsageLocation, ItemClickAreaEnum.ExpandCollapseButton, ivc, null, null, null);
												OwningControl.CallItemClick(StrategyReasonEnum.MouseDoubleClick, ev);
											}
										}
									}
								}
								break;
							}
						case Keys.Multiply:
							{
								if (AutoRespond && FocusObject != null)
								{
									ItemClass ivc = FocusObject as ItemClass;
									CellClass cc = FocusObject as CellClass;
									if (cc != null)
									{
										ivc = cc.OwningItem;
									}
									if (ivc != null)
									{
										// Verify if ivc is a data item (adjust will have no effect otehrwise).
										if (ivc.UsageLocation == UsageLocationEnum.data)
										{
											// Multiply acts only on a collapsed item and uses the
											// expand-all area, which AutoRespond answers with
											// ExpandStyleEnum.All.
											if (!ivc.Expanded)
											{
												ItemClickEventArgs ev = new ItemClickEventArgs(ivc.UsageLocation, ItemClickAreaEnum.ExpandCollapseButtonAll, ivc, null, null, null);
												OwningControl.CallItemClick(StrategyReasonEnum.MouseDoubleClick, ev);
											}
										}
									}
								}
								break;
							}
						case Keys.Separator:
							{
								break;
							}
					}
					if (newFocus != null)
					{
						FocusObject = newFocus;
					}
				}
			}
		}
		#endregion
		#region KeyUp Event
		[Description("Raises the KeyUp event.")]
		protected override void OnKeyUp(KeyEventArgs e)
		{
			// Key releases follow the KeyDown rule: a capture object takes them, otherwise the
			// KeyUp event is raised. There is no built-in key-up behavior.
			if (base.Enabled && base.CaptureState.HaveCaptureObject())
			{
				base.CaptureState.CallCaptureObject_OnKeyUp(e);
				e.Handled = true;
				return;
			}
			else
			{
				HandleCancel handle = new HandleCancel(this);
				base.OnKeyUp(e);
				if (handle.Cancelled)
				{
					return;
				}
			}
		}
		#endregion
		#region KeyPress Event
		[Description("Raises the KeyPress event.")]
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (base.Enabled && base.CaptureState.HaveCaptureObject())
			{
				base.CaptureState.CallCaptureObject_OnKeyPress(e);
				e.Handled = true;
				return;
			}
			else
			{
				HandleCancel handle = new HandleCancel(this);
				base.OnKeyPress(e);
				if (handle.Cancelled)
				{
					return;
				}
				// Tab and carriage-return characters never feed the text search.
				if (e.KeyChar == '\t' || e.KeyChar == '\r')
				{
					return;
				}
				if (!e.Handled)
				{
					if (base.Enabled)
					{
						switch (CharSearchMode)
						{
							case CharSearchModeEnum.None:
								{
									break;
								}
							case CharSearchModeEnum.Char1:
								{
									// Char1 mode does nothing without a focused item. The search
									// starts after the focused item and wraps to TopItem past the
									// last visible one, so a repeated letter can move beyond the
									// current match.
									ItemClass fc = FocusItem;
									if (fc == null)
									{
										return;
									}
									fc = fc.NextVisible;
									if (fc == null)
									{
										fc = TopItem;
									}
									// CharSearchDisplayColumn is a display position. It is
									// converted here to the column index that FindText and Cells
									// use.
									int searchCol = Columns.PositionToIndex(CharSearchDisplayColumn);
									fc = FindText(e.KeyChar.ToString(), false, true, true, fc, searchCol, true, true);
									if (fc == null)
									{
										SystemSounds.Beep.Play();
									}
									else
									{
										// On a match, all selections are cleared and either the
										// item or its cell in the search column is selected and
										// focused, depending on IsItemSelection. A miss plays the
										// system beep and leaves the selection alone.
										ClearSelections();
										if (IsItemSelection)
										{
											fc.Selected = true;
											FocusObject = fc;
										}
										else
										{
											fc.Cells[searchCol].Selected = true;
											FocusObject = fc.Cells[searchCol];
										}
									}
									Update();
									e.Handled = true;
									break;
								}
							case CharSearchModeEnum.AllChars:
								{
									ItemClass fc = FocusItem;
									if (fc == null)
									{
										return;
									}
									// AllChars mode builds a prefix from keystrokes. The timestamp
									// is set only when the string is reset, so the 2-second window
									// counts from the first key of a sequence. For example, keys
									// x, y, z at 0 s, 1.5 s and 2.5 s search "x", then "xy", then
									// restart with "z".
									DateTime dt = DateTime.Now;
									if (dt.Ticks > m_CharSearchModeTickCount + 200000000 / 10)//== previous + 2 seconds
									{
										m_CharSearchModePartialString = "";
										m_CharSearchModeTickCount = DateTime.Now.Ticks;
									}
									m_CharSearchModePartialString += e.KeyChar.ToString();
									if (fc == null)
									{
										fc = TopItem;
									}
									// Unlike Char1, the focused item itself is passed as the
									// start, so a longer prefix can keep the current item when it
									// still matches.
									int searchCol = Columns.PositionToIndex(CharSearchDisplayColumn);
									fc = FindText(this.m_CharSearchModePartialString, false, true, false, fc, searchCol, true, true);
									if (fc == null)
									{
										SystemSounds.Beep.Play();
									}
									else
									{
										ClearSelections();
										if (IsItemSelection)
										{
											fc.Selected = true;
											// Focus is set through FocusItem or FocusCell here,
											// rather than FocusObject as in Char1.
											FocusItem = fc;
										}
										else
										{
											fc.Cells[searchCol].Selected = true;
											FocusCell = fc.Cells[searchCol];
										}
									}
									Update();
									e.Handled = true;
									break;
								}
						}
					}
				}
			}
		}
		#endregion
		#endregion
		#region DragEvent
		#region DragEnter Event
		[Description("Raises the DragEnter event.")]
		protected override void OnDragEnter(DragEventArgs drgEvent)
		{
			// A drag entering the control releases mouse control through m_IOwnerCtrl, stops the
			// drag-drop hover timer and turns auto-scrolling off before the DragEnter handlers
			// run.
			m_IOwnerCtrl.ReleaseMouseControl();
			m_DragDropHoverTimer.Stop();
			AutoScrollOff();
			base.OnDragEnter(drgEvent);
		}
		#endregion
		#region DragLeave Event
		[Description("Raises the DragLeave event.")]
		protected override void OnDragLeave(EventArgs e)
		{
			// Leaving stops the hover timer and auto-scrolling in the same way but does not
			// release mouse control.
			m_DragDropHoverTimer.Stop();
			AutoScrollOff();
			base.OnDragLeave(e);
		}
		#endregion
		#endregion
	}
}

#pragma warning restore 1591
