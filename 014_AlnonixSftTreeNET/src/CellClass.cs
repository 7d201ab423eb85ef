/*
 * Represents one cell of a tree item, whether in the items area, a header or a footer. It resolves
 * per-location defaults for orientation, merging, appearance, sort indicator and colors, and it
 * handles mouse input. MouseEvent raises the item click or release events, applies selection, and
 * registers Cell_ capture callbacks on the owning control's CaptureState. Those callbacks then
 * drive drag selection, auto-scrolling, drag detection, header and footer clicks, and the switch
 * into column reordering. Static fields are shared by every cell: the deferred-release flag, the
 * last pressed header or footer cell, the reorder image, bar and target, and the pens and image
 * attributes used to draw lines.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.ComponentModel;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET {

	/// <summary>
	/// An instance of the <see cref="CellClass"/> class describes one individual cell in
	/// a <see cref="SftTree"/>/NET control.
	/// </summary>
	[TypeDescriptionProvider(typeof(CellTypeDescriptorProvider))]
	[Description("An instance of the CellClass class describes one individual cell in a SftTree/NET control.")]
	public partial class CellClass: CellBaseClass, IPartOwner, IOwningControl, IOwningControlBase {

		/// <summary>
		/// Fake cells return false from every merge query, skip the column lookups in InLeftPane,
		/// Paint and GetPartsFgColor, and get an empty foreground color.
		/// </summary>
		internal bool m_fFake = false;
		/// <summary>
		/// Index into the owning control's Columns and into the item's Cells collection; it stays
		/// -1 until a constructor or _ColumnIndex sets it.
		/// </summary>
		private int m_ColIndex = -1;
		/// <summary>
		/// Default defers to the owning control's GridLines setting, as CalcBestDimensions resolves
		/// it.
		/// </summary>
		private GridLinesOptStyleEnum m_GridLines = GridLinesOptStyleEnum.Default;
		/// <summary>
		/// OwningControl and OwningItem are passed to the base class, and the typed properties
		/// below cast them back to SftTree and ItemClass.
		/// </summary>
		internal CellClass(SftTree OwningControl, ItemClass OwningItem, int colIndex, bool fFake):
			base(OwningControl, OwningItem) {
			m_ColIndex = colIndex;
			m_fFake = fFake;
		}

		#region Property delegations to base runtime objects

		/// <summary>
		/// The <see cref="SftTree">tree control</see> owning this cell.
		/// </summary>
		[Browsable(false)]
		SftTree IOwningControl.OwningControl {
			get {
				return (SftTree)base.OwningControl;
			}
		}

		/// <summary>
		/// Hides the base property with a typed SftTree version so code in this class can reach
		/// tree-specific members without casting each time.
		/// </summary>
		new private SftTree OwningControl {
			get {
				return (SftTree)base.OwningControl;
			}
		}

		[Browsable(false)]
		AlnonixUserControl IOwningControlBase.OwningControl {
			get {
				return OwningControl;
			}
		}

		/// <summary>
		/// The item owning this cell.
		/// </summary>
		[Description("The item owning this cell.")]
		[Browsable(false)]
		new public ItemClass OwningItem {
			get {
				return (ItemClass)base.OwningItem;
			}
		}
		#endregion

		#region IPartOwner implementation
		/// <summary>
		/// A change to any part invalidates the whole cell through MarkInvalidInsideOut, which also
		/// forces a layout pass when fResize is true.
		/// </summary>
		void IPartOwner.PartChanged(GenericPartClass gp, bool fResize) {
			MarkInvalidInsideOut(fResize);
		}
		/// <summary>
		/// A part action is reported to the application as an item click on the Cell area, with the
		/// part and mouse arguments attached.
		/// </summary>
		void IPartOwner.PartAction(GenericPartClass gp, MouseEventArgs me, StrategyReasonEnum reason) {
			CellClass c = this;
			ItemClass item = c.OwningItem;
			ItemClickEventArgs e = new ItemClickEventArgs(item.UsageLocation, ItemClickAreaEnum.Cell, item, c, gp, me);
			OwningControl.CallItemClick(reason, e);
		}
		/// <summary>
		/// An Undefined cell orientation falls back to the default of the cell's location: the
		/// control's for items, Headers' for headers, Footers' for footers. Any other location also
		/// gets the control default.
		/// </summary>
		OrientationEnum IPartOwner.GetOrientation() {
			OrientationOptionalEnum uiOrientation = Orientation;
			if(uiOrientation == OrientationOptionalEnum.Undefined) {
				switch(OwningItem.UsageLocation) {
					case UsageLocationEnum.items:
						return OwningControl.OrientationDefault;
					case UsageLocationEnum.header:
						return OwningControl.Headers.OrientationDefault;
					case UsageLocationEnum.footer:
						return OwningControl.Footers.OrientationDefault;
				}
				return OwningControl.OrientationDefault;
			}
			return (OrientationEnum)Orientation;
		}
		bool IPartOwner.GetEnabled() {
			return GetEnabled();
		}
		/// <summary>
		/// A cell counts as enabled only if the cell, its item and the whole control are all
		/// enabled.
		/// </summary>
		private bool GetEnabled() {
			return Enabled && OwningItem.Enabled && OwningControl.Enabled;
		}
		/// <summary>
		/// With item selection in the items area, a cell reports its item's selection state, so
		/// every cell of a selected row draws as selected. Otherwise the cell's own flag is used.
		/// </summary>
		bool IPartOwner.GetSelected() {
			bool fItem = (OwningItem.UsageLocation == UsageLocationEnum.items && OwningControl.IsItemSelection);
			if(fItem) {
				return OwningItem.Selected;
			}
			return Selected;
		}
		/// <summary>
		/// The current drop target is always hot. With item selection, only the first displayed
		/// visible column's cell reports hot when the item is the flyby object, so the row's hover
		/// look is drawn once. Otherwise the cell must itself be the flyby object.
		/// </summary>
		bool IPartOwner.GetHot() {
			if(OwningControl.DropTarget == this) {
				return true;
			}
			bool fItem = (OwningItem.UsageLocation == UsageLocationEnum.items && OwningControl.IsItemSelection);
			if(fItem) {
				return OwningControl.FlybyObject == OwningItem && ColumnIndex == OwningControl.Columns.FirstDisplayedAndVisibleIndex;
			}
			return OwningControl.FlybyObject == this;
		}
		/// <summary>
		/// Items draw an underline only when flyby highlighting is on and its underline option is
		/// set. Headers and footers use their own FlybyHighlight flag.
		/// </summary>
		bool IPartOwner.GetShowUnderline() {
			switch(OwningItem.UsageLocation) {
				case UsageLocationEnum.items:
					if(OwningControl.FlybyHighlight) {
						return OwningControl.FlybyHighlightUnderline;
					}
					return false;
				case UsageLocationEnum.header:
					return OwningControl.Headers.FlybyHighlight;
				case UsageLocationEnum.footer:
					return OwningControl.Footers.FlybyHighlight;
			}
			return false;
		}

		internal override OrientationEnum GetCellOrientation() {
			return ((IPartOwner)this).GetOrientation();
		}
		/// <summary>
		/// Header and footer cells take the merge default from Headers or Footers. Items take it
		/// from their column, and return false when the column index is at or beyond the column
		/// count, so extra cells never merge.
		/// </summary>
		internal override bool GetMergeWithNext() {
			if(m_fFake) {
				return false;
			}
			switch(OwningItem.UsageLocation) {
				case UsageLocationEnum.header:
					return OwningControl.Headers.MergeWithNextDefault;
				case UsageLocationEnum.footer:
					return OwningControl.Footers.MergeWithNextDefault;
				case UsageLocationEnum.items:
				default:
					if(ColumnIndex >= OwningControl.Columns.Count) {
						return false;
					}
					return OwningControl.Columns[ColumnIndex].MergeWithNextDefault;
			}
		}
		/// <summary>
		/// Same resolution as GetMergeWithNext, but for merging with the cell below.
		/// </summary>
		internal override bool GetMergeWithLower() {
			if(m_fFake) {
				return false;
			}
			switch(OwningItem.UsageLocation) {
				case UsageLocationEnum.header:
					return OwningControl.Headers.MergeWithLowerDefault;
				case UsageLocationEnum.footer:
					return OwningControl.Footers.MergeWithLowerDefault;
				case UsageLocationEnum.items:
				default:
					if(ColumnIndex >= OwningControl.Columns.Count) {
						return false;
					}
					return OwningControl.Columns[ColumnIndex].MergeWithLowerDefault;
			}
		}

		/// <summary>
		/// Resolves whether the previous cell may merge into this one, by location, and for items
		/// by column; out-of-range columns return false.
		/// </summary>
		internal override bool GetAllowMergeFromPrevious() {
			if(m_fFake) {
				return false;
			}
			switch(OwningItem.UsageLocation) {
				case UsageLocationEnum.header:
					return OwningControl.Headers.AllowMergeFromPreviousDefault;
				case UsageLocationEnum.footer:
					return OwningControl.Footers.AllowMergeFromPreviousDefault;
				case UsageLocationEnum.items:
				default:
					if(ColumnIndex >= OwningControl.Columns.Count) {
						return false;
					}
					return OwningControl.Columns[ColumnIndex].AllowMergeFromPreviousDefault;
			}
		}
		/// <summary>
		/// Resolves whether the cell above may merge into this one, with the same location and
		/// column rules as the other merge queries.
		/// </summary>
		internal override bool GetAllowMergeFromUpper() {
			if(m_fFake) {
				return false;
			}
			switch(OwningItem.UsageLocation) {
				case UsageLocationEnum.header:
					return OwningControl.Headers.AllowMergeFromUpperDefault;
				case UsageLocationEnum.footer:
					return OwningControl.Footers.AllowMergeFromUpperDefault;
				case UsageLocationEnum.items:
				default:
					if(ColumnIndex >= OwningControl.Columns.Count) {
						return false;
					}
					return OwningControl.Columns[ColumnIndex].AllowMergeFromUpperDefault;
			}
		}
		#endregion

		#region Cell selection, Paint handler, Action handler
		/// <summary>
		/// Outside the items area, or with item selection, the flag goes to the owning item. In
		/// MultipleItems style a main cell also walks its LowerSubordinateCell chain, so items
		/// merged below it share the selection. With cell selection in the items area nothing is
		/// changed.
		/// </summary>
		private void SetSelected(bool fSelected) {
			bool fItem = (OwningItem.UsageLocation != UsageLocationEnum.items || OwningControl.IsItemSelection);
			if(fItem) {
				OwningItem.Selected = fSelected;
				if(OwningControl.SelectionStyle == SelectionStyleEnum.MultipleItems && !IsSubordinate) {
					CellClass c = LowerSubordinateCell;
					while(c != null) {
						c.OwningItem.Selected = fSelected;
						c = c.LowerSubordinateCell;
					}
				}
			}
		}

		/// <summary>
		/// Hover changes on the expand/collapse button or the cell only require a repaint without
		/// resizing.
		/// </summary>
		private void ExpandCollapse_OnHoverStateChangeCallback(Object HoverObject, Object HoverObjectID) {
			MarkInvalidInsideOut(false);
		}
		private void Cell_OnHoverStateChangeCallback(Object HoverObject, Object HoverObjectID) {
			MarkInvalidInsideOut(false);
		}

		private void ExpandCollapse_OnCaptureStateChangeCallback(Object CaptureObject, Object CaptureObjectID) {
			MarkInvalidInsideOut(false);
		}
		/// <summary>
		/// Acts only for the button that started the capture. The capture is cleared before the
		/// click event is raised, and the click is reported only if the pointer is released inside
		/// the button rectangle. A capture that began with a double click is reported as a double
		/// click.
		/// </summary>
		private void ExpandCollapse_OnCaptureMouseUp(Object CaptureObject, Object CaptureObjectID, MouseEventArgs me) {
			bool fHotMouse = (OwningControl.CaptureState.CaptureReason == StrategyReasonEnum.Double);
			if(OwningControl.CaptureState.CaptureButton == me.Button) {
				MarkInvalidInsideOut(false);
				Rectangle r = OwningControl.CaptureState.CaptureRectangle;
				OwningControl.CaptureState.ClearCaptureObject();
				if(r.Contains(me.X, me.Y)) {
					ItemClickEventArgs e = new ItemClickEventArgs(OwningItem.UsageLocation, ItemClickAreaEnum.ExpandCollapseButton, OwningItem, this, null, me);
					OwningControl.CallItemClick(
						fHotMouse? StrategyReasonEnum.Double: StrategyReasonEnum.Single,
						e
					);
				}
			}
		}
		/// <summary>
		/// Escape cancels an expand/collapse press without raising a click.
		/// </summary>
		private void ExpandCollapse_OnCaptureKeyDown(Object CaptureObject, Object CaptureObjectID, KeyEventArgs e) {
			if(e.KeyCode == Keys.Escape) {
				OwningControl.CaptureState.ClearCaptureObject();
			}
		}

		private void Cell_OnCaptureStateChangeCallback(Object CaptureObject, Object CaptureObjectID) {
			MarkInvalidInsideOut(false);
		}
		/// <summary>
		/// Runs for each mouse move while a cell (or a part of it) holds the capture. It handles,
		/// in order: drag detection and the start of column reordering; drag selection of items;
		/// drag selection of cells; and auto-scrolling.
		/// </summary>
		private void Cell_OnCaptureMouseMove(Object CaptureObject, Object CaptureObjectID, MouseEventArgs e) {
			bool fInArea = OwningControl.CaptureState.CaptureRectangle.Contains(e.X, e.Y);
			// Moves within the capture's tolerance are ignored, so a slightly shaky click still
			// counts as a click.
			if(!OwningControl.CaptureState.HasMoved(e.X, e.Y)) {
				return;
			}
			// Any real movement cancels a selection deferred to mouse-up by MouseEvent, so
			// Cell_OnCaptureMouseUp will not call HandleSelection.
			m_fHandleRelease = false;
			// Once the move qualifies as a drag, the DragDetected event gets first say. If the
			// application handles it, the capture ends and the cell is unpressed.
			if(OwningControl.CaptureState.IsDrag(e.X, e.Y)) {
				OwningControl.AutoScrollOff();
				DragDetectedEventArgs dde = new DragDetectedEventArgs(ItemClickAreaEnum.Cell, OwningItem, null, this, null, e);
				m_fHandleRelease = false;
				OwningControl.CallDragDetected(dde);
				if(dde.Handled) {
					OwningControl.CaptureState.ClearCaptureObject();
					Selected = false;
				}
				// A header or footer dragged outside its pressed area restores the pressed look of
				// the previously pressed cell. Inside the area the cell stays pressed.
				if(OwningItem.UsageLocation == UsageLocationEnum.header || OwningItem.UsageLocation == UsageLocationEnum.footer) {
					if(!fInArea) {
						if(m_LastPressedCell != null && m_LastPressedCell != this) {
							m_LastPressedCell.Selected = true;
						}
						else {
							m_LastPressedCell = null;
						}
					}
					else {
						Selected = true;
					}
				}
				if(!dde.Handled) {
					if(OwningItem.UsageLocation == UsageLocationEnum.header) {
						// Reordering needs at least two displayed visible columns, so that first
						// and last differ. The cell is unpressed, the reorder image and bar are
						// prepared, and a new capture is registered whose callbacks are the
						// Reorder_ handlers, anchored at the current point.
						if(OwningControl.Headers.Reorderable && OwningControl.Columns.FirstDisplayedAndVisibleIndex != OwningControl.Columns.LastDisplayedAndVisibleIndex) {
							Selected = false;
							Reorder_Start();
							OwningControl.CaptureState.RegisterCaptureObject(
								OwningControl,
								this,
								null,
								StrategyReasonEnum.Single,
								MouseButtons.Left,
								Rectangle.Empty,
								new Point(e.X, e.Y),
								null,
								Reorder_OnCaptureMouseMove,
								Reorder_OnCaptureMouseUp,
								Reorder_OnCaptureKeyDown,
								null,
								null,
								Reorder_OnCaptureStateChangeCallback
							);
						}
					}
					else if(OwningItem.UsageLocation == UsageLocationEnum.footer) {
						if(OwningControl.Footers.Reorderable && OwningControl.Columns.FirstDisplayedAndVisibleIndex != OwningControl.Columns.LastDisplayedAndVisibleIndex) {
							Selected = false;
							Reorder_Start();
							OwningControl.CaptureState.RegisterCaptureObject(
								OwningControl,
								this,
								null,
								StrategyReasonEnum.Single,
								MouseButtons.Left,
								Rectangle.Empty,
								new Point(e.X, e.Y),
								null,
								Reorder_OnCaptureMouseMove,
								Reorder_OnCaptureMouseUp,
								Reorder_OnCaptureKeyDown,
								null,
								null,
								Reorder_OnCaptureStateChangeCallback
							);
						}
					}

				}
				return;
			}
			// Item selection drag: the item under the pointer becomes selected. In single
			// selection it is selected outright. In multi-selection the range from this item to it
			// is selected, extended when Ctrl or Shift is held, and focus stays on the anchor
			// item.
			if(OwningItem.UsageLocation == UsageLocationEnum.items && OwningControl.IsItemSelection) {
				bool fInWindow;
				ItemClass item = OwningControl.ItemFromPoint(new Point(e.X, e.Y), true, out fInWindow);
				if(item != OwningItem) {
					m_fHandleRelease = false;
				}
				if(item != null) {
					bool fControl = (AlnonixUserControl.ModifierKeys & Keys.Control) != 0;
					bool fShift = (AlnonixUserControl.ModifierKeys & Keys.Shift) != 0;
					if(OwningControl.IsSingleSelection) {
						item.Selected = true;
					}
					else {
						OwningControl.SelectRangeIfNew(OwningItem, item, true, fControl || fShift);
						OwningControl.FocusObject = OwningItem;
					}
				}
				// The client area is shrunk by the horizontal margin and twice the vertical
				// margin. Example: height 400 and AutoVScrollMargin 10 give an inner band from
				// y=20 to 380, so a pointer at y=15 scrolls up.
				Rectangle r = ContainingWindow.ClientRectangle;
				r.Inflate(-OwningControl.Dimensions.AutoHScrollMargin, -OwningControl.Dimensions.AutoVScrollMargin);
				r.Inflate(0, -OwningControl.Dimensions.AutoVScrollMargin);
				AutoScrollDirectionEnum asd = AutoScrollDirectionEnum.None;
				if(e.Y < r.Y) {
					asd |= AutoScrollDirectionEnum.Up;
				}
				else if(e.Y >= r.Bottom) {
					asd |= AutoScrollDirectionEnum.Down;
				}
				OwningControl.AutoScrollStart(asd, false);
				return;
			}
			// Cell selection drag works like item selection, but uses the cell under the pointer
			// and selects a range of cells anchored at this cell.
			if(OwningItem.UsageLocation == UsageLocationEnum.items) {
				CellClass cell =  OwningControl.CellFromPoint(new Point(e.X, e.Y), false);
				if(cell != this) {
					m_fHandleRelease = false;
				}
				if(cell != null) {
					bool fControl = (AlnonixUserControl.ModifierKeys & Keys.Control) != 0;
					bool fShift = (AlnonixUserControl.ModifierKeys & Keys.Shift) != 0;
					if(OwningControl.IsSingleSelection) {
						cell.Selected = true;
					}
					else {
						OwningControl.SelectRangeIfNew(this, cell, true, fControl || fShift);
						OwningControl.FocusObject = this;
					}
				}
			}
			// From here on, auto-scroll directions are computed against both panes. r1 is this
			// pane's area widened by the scroll margins, toward the splitter in the left pane. r2
			// is the inner area shrunk by the margins, so a pointer in r1 but outside r2 sits in
			// the scrolling band.
			AutoScrollDirectionEnum asd1 = AutoScrollDirectionEnum.None;
			bool fVertOnly = false;
			ItemsControlClass ucMine, ucOther;
			OwningItem.GetContainingWindows(out ucMine, out ucOther);
			Rectangle r1 = ucMine.ClientRectangle;
			r1.X += OwningControl.RowHeaders.Width;
			r1.Width -= OwningControl.RowHeaders.Width;
			r1 = HelperFunctions.RectangleWW(ucMine, OwningControl, r1);
			Rectangle r2 = r1;
			// r1 and r2 are built from the pane's client area without the row headers, then passed
			// through RectangleWW with the pane and the owning control before they are compared
			// with the capture's mouse point.
			r1.Inflate(0, OwningControl.Dimensions.AutoVScrollMargin);
			r1.X -= OwningControl.Dimensions.AutoHScrollMargin;
			r1.Width += OwningControl.Dimensions.AutoHScrollMargin;
			if(InLeftPane) {
				if(OwningControl.Splitter.Visible) {
					r1.Width += OwningControl.Splitter.Width;
				}
				else {
					r1.Width += OwningControl.Dimensions.AutoHScrollMargin;
				}
			}
			r2.Inflate(-OwningControl.Dimensions.AutoHScrollMargin, -OwningControl.Dimensions.AutoVScrollMargin);
			// In this pane's band fVertOnly is true. Up or Down is chosen by comparing with r2's
			// top and bottom, and Left or Right by comparing with its sides; the flags can combine
			// into a diagonal.
			if(r1.Contains(e.X, e.Y) && !r2.Contains(e.X, e.Y)) {
				fVertOnly = true;
				if(e.Y < r2.Y) {
					asd1 |= AutoScrollDirectionEnum.Up;
				}
				else if(e.Y >= r2.Bottom) {
					asd1 |= AutoScrollDirectionEnum.Down;
				}
				if(e.X < r2.X) {
					asd1 |= AutoScrollDirectionEnum.Left;
				}
				else if(e.X >= r2.Right) {
					asd1 |= AutoScrollDirectionEnum.Right;
				}
			}
			// When a second pane exists, its band is tested as well. A hit there sets fVertOnly to
			// false and adds that pane's directions. The right pane's band also reaches over the
			// splitter toward the left.
			if(ucOther != null) {
				Rectangle r3 = ucOther.ClientRectangle;
				r3 = HelperFunctions.RectangleWW(ucOther, OwningControl, r3);
				Rectangle r4 = r3;
				r3.Inflate(0, OwningControl.Dimensions.AutoVScrollMargin);
				r3.Width += OwningControl.Dimensions.AutoHScrollMargin;
				if(!InLeftPane) {
					r3.Width += OwningControl.Splitter.Width;
					r3.X -= OwningControl.Splitter.Width;
				}
				r4.Inflate(-OwningControl.Dimensions.AutoHScrollMargin, -OwningControl.Dimensions.AutoVScrollMargin);
				if(r3.Contains(e.X, e.Y) && !r4.Contains(e.X, e.Y)) {
					fVertOnly = false;
					if(e.Y < r4.Y) {
						asd1 |= AutoScrollDirectionEnum.Up;
					}
					else if(e.Y >= r4.Bottom) {
						asd1 |= AutoScrollDirectionEnum.Down;
					}
					if(e.X < r4.X) {
						asd1 |= AutoScrollDirectionEnum.Left;
					}
					else if(e.X >= r4.Right) {
						asd1 |= AutoScrollDirectionEnum.Right;
					}
				}
			}
			OwningControl.AutoScrollStart(asd1, fVertOnly);
		}
		/// <summary>
		/// Ignores releases of other buttons. The capture and auto-scrolling are stopped before any
		/// event is raised. Selection deferred by MouseEvent is applied now, with the current
		/// modifier keys.
		/// </summary>
		private void Cell_OnCaptureMouseUp(Object CaptureObject, Object CaptureObjectID, MouseEventArgs e) {
			if(e.Button == OwningControl.CaptureState.CaptureButton) {
				bool fInArea = OwningControl.CaptureState.CaptureRectangle.Contains(e.X, e.Y);
				bool fHotMouse = (OwningControl.CaptureState.CaptureReason == StrategyReasonEnum.Double);
				OwningControl.CaptureState.ClearCaptureObject();
				OwningControl.AutoScrollOff();
				if(m_fHandleRelease) {
					OwningControl.HandleSelection(
						OwningItem, this,
						(AlnonixUserControl.ModifierKeys & Keys.Control) != 0,
						(AlnonixUserControl.ModifierKeys & Keys.Shift) != 0
					);
				}
				// Headers and footers unpress when their Behavior is BounceBack, or when the
				// release is outside the pressed area. The Update call repaints before the click
				// event is raised. A release inside a non-BounceBack header leaves it pressed and
				// raises no click here.
				if(OwningItem.UsageLocation == UsageLocationEnum.header) {
					if(OwningControl.Headers.Behavior == ButtonBehaviorEnum.BounceBack || !fInArea) {
						OwningControl.Update();
						Selected = false;
						// A release inside raises Clicked or DoubleClicked, depending on how the
						// capture began, and forgets the last pressed cell. A release outside
						// restores that cell's pressed look instead.
						if(fInArea) {
							if(fHotMouse) {
								OwningControl.CallHeaderDoubleClicked(new HeaderClickedEventArgs(this));
							}
							else {
								OwningControl.CallHeaderClicked(new HeaderClickedEventArgs(this));
							}
							m_LastPressedCell = null;
						}
						else {
							if(m_LastPressedCell != null) {
								m_LastPressedCell.Selected = true;
							}
						}
					}
				}
				else if(OwningItem.UsageLocation == UsageLocationEnum.footer) {
					if(OwningControl.Footers.Behavior == ButtonBehaviorEnum.BounceBack || !fInArea) {
						OwningControl.Update();
						Selected = false;
						if(fInArea) {
							if(fHotMouse) {
								OwningControl.CallFooterDoubleClicked(new FooterClickedEventArgs(this));
							}
							else {
								OwningControl.CallFooterClicked(new FooterClickedEventArgs(this));
							}
							m_LastPressedCell = null;
						}
						else {
							if(m_LastPressedCell != null) {
								m_LastPressedCell.Selected = true;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Escape ends a cell capture without applying a deferred selection or raising a header or
		/// footer click.
		/// </summary>
		private void Cell_OnCaptureKeyDown(Object CaptureObject, Object CaptureObjectID, KeyEventArgs e) {
			if(e.KeyCode == Keys.Escape) {
				OwningControl.CaptureState.ClearCaptureObject();
			}
		}

		/// <summary>
		/// Static, so it is shared by all cells and trees. MouseEvent sets it when a click lands on
		/// something already selected, mouse moves clear it, and Cell_OnCaptureMouseUp applies the
		/// selection only if it is still set.
		/// </summary>
		static private bool m_fHandleRelease = false;
		/// <summary>
		/// Handles press (Single, Double) and release (Up) strategies and returns true once the
		/// mouse event is consumed. Other reasons return false.
		/// </summary>
		private bool MouseEvent(GenericPartClass gp, Rectangle rArea, Rectangle rSelArea, StrategyClass strat) {
			if(strat.reason == StrategyReasonEnum.Single ||
				strat.reason == StrategyReasonEnum.Double ||
				strat.reason == StrategyReasonEnum.Up
			) {
				bool fValidKeyValidMouse = false;
				ItemClickEventArgs e;
				// In the items area the click area defaults to Hierarchy, becomes Cell when the
				// point is inside rArea, and becomes CellSel when SelectableArea allows selecting
				// here. fValidKeyValidMouse records that the click may change the selection.
				if(OwningItem.UsageLocation == UsageLocationEnum.items) {
					ItemClickAreaEnum iclA = ItemClickAreaEnum.Hierarchy;
					if(rArea.Contains(strat.pt)) {
						iclA = ItemClickAreaEnum.Cell;
					}
					switch(OwningControl.SelectableArea) {
						case SelectableAreaEnum.Anywhere:
							iclA = ItemClickAreaEnum.CellSel;
							fValidKeyValidMouse = true;
							break;
						case SelectableAreaEnum.Cells:
							// In Cells mode, selection is allowed when there is no hierarchy
							// column (negative index), or when this column's position is at or
							// after the hierarchy column's position.
							int posHome = OwningControl.Columns.HierarchyColumn;
							if(posHome < 0 || OwningControl.Columns[ColumnIndex].Position >= posHome) {
								if(rArea.Contains(strat.pt)) {
									iclA = ItemClickAreaEnum.CellSel;
									fValidKeyValidMouse = true;
								}
							}
							break;
						case SelectableAreaEnum.FirstCell:
							if(OwningControl.Columns[m_ColIndex].IsFirstDisplayedAndVisible) {
								if(rArea.Contains(strat.pt)) {
									iclA = ItemClickAreaEnum.CellSel;
									fValidKeyValidMouse = true;
								}
							}
							break;
						case SelectableAreaEnum.HierarchyCell:
							if(OwningControl.Columns[m_ColIndex].ShowHierarchy) {
								if(rArea.Contains(strat.pt)) {
									iclA = ItemClickAreaEnum.CellSel;
									fValidKeyValidMouse = true;
								}
							}
							break;
						case SelectableAreaEnum.MimicSelectionHighlight:
							if(rSelArea.Contains(strat.pt)) {
								iclA = ItemClickAreaEnum.CellSel;
								fValidKeyValidMouse = true;
							}
							break;
					}
					e = new ItemClickEventArgs(OwningItem.UsageLocation, iclA, OwningItem, this, gp, strat.evArgs);
				}
				else {
					// A header or footer press remembers the currently pressed cell, so a release
					// or drag outside can restore it. Header and footer clicks are always treated
					// as valid.
					if(strat.reason == StrategyReasonEnum.Single || strat.reason == StrategyReasonEnum.Double) {
						if(OwningItem.UsageLocation == UsageLocationEnum.header) {
							m_LastPressedCell = OwningControl.Headers.Pressed;
						}
						else {
							m_LastPressedCell = OwningControl.Footers.Pressed;
						}
					}
					e = new ItemClickEventArgs(
						OwningItem.UsageLocation,
						ItemClickAreaEnum.Cell,
						OwningItem,
						this,
						gp,
						strat.evArgs
					);
					fValidKeyValidMouse = true;
				}
				// The ItemClick or ItemReleased event is raised only once per strategy, guarded by
				// MouseEventHandled. If the application sets Handled, no selection or capture
				// follows.
				if(!strat.MouseEventHandled) {
					strat.MouseEventHandled = true;
					if(strat.reason == StrategyReasonEnum.Single || strat.reason == StrategyReasonEnum.Double) {
						OwningControl.CallItemClick(strat.reason, e);
					}
					else {
						OwningControl.CallItemReleased(strat.reason, e);
					}
					if(e.Handled) {
						return true;
					}
				}
				// Only presses continue past this point; a release returns false unless the
				// application handled it above.
				if(strat.reason == StrategyReasonEnum.Single || strat.reason == StrategyReasonEnum.Double) {
					m_fHandleRelease = false;
					// Only a valid left-button press selects. Pressing an already selected item or
					// cell defers the selection to mouse-up through m_fHandleRelease. Otherwise
					// HandleSelection runs immediately, and in MultipleItems style the items
					// merged below a main cell are selected too.
					if(fValidKeyValidMouse && strat.evArgs.Button == MouseButtons.Left) {
						if(OwningItem.UsageLocation == UsageLocationEnum.items) {
							if(OwningControl.IsItemSelection) {
								if(OwningItem.Selected) {
									m_fHandleRelease = true;
								}
								else {
									OwningControl.HandleSelection(
										OwningItem, null,
										strat.ControlKey, strat.ShiftKey
									);
									if(OwningControl.SelectionStyle == SelectionStyleEnum.MultipleItems && !IsSubordinate) {
										CellClass c = LowerSubordinateCell;
										while(c != null) {
											c.OwningItem.Selected = true;
											c = c.LowerSubordinateCell;
										}
									}
								}
							}
							else if(Selected) {
								m_fHandleRelease = true;
							}
							else {
								OwningControl.HandleSelection(
									null, this,
									strat.ControlKey, strat.ShiftKey
								);
							}
						}
						else {
							// A disabled header or footer cell swallows the click, with no
							// selection and no capture.
							if(!GetEnabled()) {
								return true;
							}
							OwningControl.HandleSelection(
								null, this,
								strat.ControlKey, strat.ShiftKey
							);
						}
					}
					// The capture rectangle is the cell area mapped into the owning control by
					// RectangleWW and shifted by XTransform. The start point is stored in screen
					// coordinates. A part that was hit becomes the capture object instead of the
					// cell itself.
					if(fValidKeyValidMouse && strat.evArgs.Button == MouseButtons.Left) {
						Rectangle r = HelperFunctions.RectangleWW(ContainingWindow, OwningControl, rArea);
						r.Offset(strat.XTransform, 0);
						if(gp == null) {
							OwningControl.CaptureState.RegisterCaptureObject(
								OwningControl,
								this,
								null,
								strat.reason,
								strat.evArgs.Button,
								r,
								OwningControl.PointToScreen(new Point(
									strat.evArgs.X,
									strat.evArgs.Y
								)),
								null,
								Cell_OnCaptureMouseMove,
								Cell_OnCaptureMouseUp,
								Cell_OnCaptureKeyDown,
								null,
								null,
								Cell_OnCaptureStateChangeCallback
							);
						}
						else {
							OwningControl.CaptureState.RegisterCaptureObject(
								OwningControl,
								gp,
								null,
								strat.reason,
								strat.evArgs.Button,
								r,
								OwningControl.PointToScreen(new Point(
									strat.evArgs.X,
									strat.evArgs.Y
								)),
								null,
								Cell_OnCaptureMouseMove,
								Cell_OnCaptureMouseUp,
								Cell_OnCaptureKeyDown,
								null,
								null,
								Cell_OnCaptureStateChangeCallback
							);
						}
						// In Detect drag style the start point is recorded, so IsDrag in the move
						// handler can tell when the pointer has moved far enough.
						if(OwningControl.DragStyle == DragStyleEnum.Detect) {
							OwningControl.CaptureState.RegisterDragPoint();
						}
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Forwards parts events to MouseEvent with an empty selection rectangle. Through this path
		/// the MimicSelectionHighlight area therefore never matches.
		/// </summary>
		private void Cell_PartsEvent(Object sender, PartsEventArgs e) {
			if(MouseEvent(e.Part, e.rPart, Rectangle.Empty, e.strat)) {
				e.Handled = true;
			}
		}

		/// <summary>
		/// Any change of the resize capture ends the control's resizing mode.
		/// </summary>
		private void ResizeThis_OnCaptureStateChange(Object CaptureObject, Object CaptureObjectID) {
			OwningControl.ResizingInEffect = false;
		}
		/// <summary>
		/// The pointer is mapped into the pane's coordinates, plus the horizontal scroll offset.
		/// New width = start width - (start offset - pointer x). Example: width 100, start offset
		/// 250, pointer at 270 gives 120.
		/// </summary>
		private void ResizeThis_OnCaptureMouseMove(Object CaptureObject, Object CaptureObjectID, MouseEventArgs e) {
			Point p = new Point(e.X, e.Y);
			ItemsControlClass ucMine, ucOther;
			OwningItem.GetContainingWindows(out ucMine, out ucOther);
			if(InLeftPane) {
				p = HelperFunctions.PointWW(OwningControl, ucMine, p);
				p.Offset(OwningControl.HorizontalOffset, 0);
				p.Offset(-OwningControl.RowHeaders.Width, 0);
			}
			else {
				p = HelperFunctions.PointWW(OwningControl, ucOther, p);
				p.Offset(OwningControl.HorizontalOffsetRight, 0);
			}
			int distance = (m_ResizePixOffset - p.X);
			int newWidth = m_ResizeColumnWidth - distance;

			// The width is clamped: at least the hierarchy overhead for a hierarchy column, at
			// least MinWidth and at most MaxWidth when those are positive. MaxWidth is applied
			// last, so it wins if the two limits conflict.
			if(m_ResizeColumn.ShowHierarchy) {
				newWidth = Math.Max(newWidth, OwningControl.OverheadWidth);
			}
			if(m_ResizeColumn.MinWidth > 0) {
				newWidth = Math.Max(m_ResizeColumn.MinWidth, newWidth);
			}
			if(m_ResizeColumn.MaxWidth > 0) {
				newWidth = Math.Min(m_ResizeColumn.MaxWidth, newWidth);
			}
			m_ResizeColumn.Width = newWidth;
			OwningControl.Update();
			AutoScrollDirectionEnum asd = AutoScrollDirectionEnum.None;
			bool fVertOnly = false;
			// While resizing, only horizontal auto-scrolling is requested, when the pointer is in
			// the margin band around the pane's client area.
			if(InLeftPane) {
				Rectangle r = ucMine.ClientRectangle;
				r.X += OwningControl.RowHeaders.Width;
				r.Width -= OwningControl.RowHeaders.Width;
				r = HelperFunctions.RectangleWW(ucMine, OwningControl, r);
				Rectangle r2 = r;
				r.Inflate(OwningControl.Dimensions.AutoHScrollMargin, OwningControl.Dimensions.AutoVScrollMargin);
				r2.Inflate(-OwningControl.Dimensions.AutoHScrollMargin, -OwningControl.Dimensions.AutoVScrollMargin);
				if(r.Contains(e.X, e.Y) && !r2.Contains(e.X, e.Y)) {
					fVertOnly = true;
					if(e.X < r2.X) {
						asd |= AutoScrollDirectionEnum.Left;
					}
					else if(e.X >= r2.Right) {
						asd |= AutoScrollDirectionEnum.Right;
					}
				}
			}
			else {
				if(ucOther != null) {
					Rectangle r = ucOther.ClientRectangle;
					r = HelperFunctions.RectangleWW(ucOther, OwningControl, r);
					Rectangle r2 = r;
					r.Inflate(OwningControl.Dimensions.AutoHScrollMargin, OwningControl.Dimensions.AutoVScrollMargin);
					r2.Inflate(-OwningControl.Dimensions.AutoHScrollMargin, -OwningControl.Dimensions.AutoVScrollMargin);
					if(r.Contains(e.X, e.Y) && !r2.Contains(e.X, e.Y)) {
						fVertOnly = false;
						if(e.X < r2.X) {
							asd |= AutoScrollDirectionEnum.Left;
						}
						else if(e.X >= r2.Right) {
							asd |= AutoScrollDirectionEnum.Right;
						}
					}
				}
			}
			OwningControl.AutoScrollStart(asd, fVertOnly);
			// A ColumnResized event with false is raised on every move; the release and Escape
			// handlers raise it with true.
			OwningControl.CallColumnResized(new ColumnResizedEventArgs(m_ResizeColumn.Index, false));
		}
		/// <summary>
		/// Release of the capture button ends the resize, recalculates the horizontal offset and
		/// raises the final ColumnResized event.
		/// </summary>
		private void ResizeThis_OnCaptureMouseUp(Object CaptureObject, Object CaptureObjectID, MouseEventArgs e) {
			if(e.Button == OwningControl.CaptureState.CaptureButton) {
				OwningControl.AutoScrollOff();
				OwningControl.CaptureState.ClearCaptureObject();
				OwningControl.UpdateHorizontalOffset(true);
				OwningControl.CallColumnResized(new ColumnResizedEventArgs(m_ResizeColumn.Index, true));
			}
		}
		/// <summary>
		/// Escape finishes the resize exactly like a release and keeps the width reached so far.
		/// </summary>
		private void ResizeThis_OnCaptureKeyDown(Object CaptureObject, Object CaptureObjectID, KeyEventArgs e) {
			if(e.KeyCode == Keys.Escape) {
				OwningControl.AutoScrollOff();
				OwningControl.CaptureState.ClearCaptureObject();
				OwningControl.UpdateHorizontalOffset(true);
				OwningControl.CallColumnResized(new ColumnResizedEventArgs(m_ResizeColumn.Index, true));
			}
		}

		/// <summary>
		/// Cursors are loaded once in the static constructor and shared by all cells.
		/// </summary>
		static private System.Windows.Forms.Cursor m_ResizeCursor;
		static private System.Windows.Forms.Cursor m_ResizeCursorLeft;
		static private System.Windows.Forms.Cursor m_ResizeCursorRight;
		/// <summary>
		/// The reorder image, bar, target and allow flag are static, so only one column reorder can
		/// be in progress at a time across all trees.
		/// </summary>
		static private DragImage m_ReorderImage = null;
		static private DragBar m_ReorderBar = null;
		static private ColumnClass m_ReorderTarget = null;
		static private System.Windows.Forms.Cursor m_ReorderCursor;
		static private System.Windows.Forms.Cursor m_ReorderNotCursor;
		static private bool m_fReorderAllow = false;
		/// <summary>
		/// Resize state per cell, which the resize capture handlers read.
		/// </summary>
		private int m_ResizePixOffset;
		private int m_ResizeColumnWidth;
		private int m_ResizeHorizontalExtent;
		private ColumnClass m_ResizeColumn;
		/// <summary>
		/// The drag image and drop bar are created lazily. The target starts as the dragged column
		/// itself.
		/// </summary>
		private void Reorder_Start() {
			if(m_ReorderImage == null) {
				m_ReorderImage = new DragImage(OwningControl, this);
			}
			if(m_ReorderBar == null) {
				m_ReorderBar = new DragBar(OwningControl, OwningControl.ClientRectangle.Height);
			}
			m_ReorderTarget = OwningControl.Columns[ColumnIndex];
		}
		/// <summary>
		/// Clears the target and disposes the image and bar. Setting m_ReorderImage to null is what
		/// makes IsReordering return false.
		/// </summary>
		private void Reorder_End() {
			m_ReorderTarget = null;
			if(m_ReorderImage != null) {
				m_ReorderImage.Dispose();
				m_ReorderImage = null;
			}
			if(m_ReorderBar != null) {
				m_ReorderBar.Dispose();
				m_ReorderBar = null;
			}
		}

		/// <summary>
		/// If the reorder capture ends for any reason, the cursor is reset and the reorder visuals
		/// are removed.
		/// </summary>
		private void Reorder_OnCaptureStateChangeCallback(Object CaptureObject, Object CaptureObjectID) {
			OwningControl.ResetCursor();
			Reorder_End();
		}
		/// <summary>
		/// Recomputes the drop target and whether the drop is allowed on every move. A column that
		/// is not Reorderable, or has KeepPosition set, can never be dropped, and gets the
		/// not-allowed cursor.
		/// </summary>
		private void Reorder_OnCaptureMouseMove(Object CaptureObject, Object CaptureObjectID, MouseEventArgs e) {
			Point pt = Point.Empty;
			m_ReorderTarget = null;
			m_fReorderAllow = false;
			if(OwningControl.Columns[ColumnIndex].Reorderable && !OwningControl.Columns[ColumnIndex].KeepPosition) {
				AutoScrollDirectionEnum asd = AutoScrollDirectionEnum.None;
				bool fVertOnly = false;
				// Horizontal auto-scroll while reordering uses the same margin band test as
				// resizing, applied to the splitter pane of the dragged header.
				if(InLeftPane) {
					Rectangle r1 = OwningControl.Splitter.Left.Area;
					r1.X += OwningControl.RowHeaders.Width;
					r1.Width -= OwningControl.RowHeaders.Width;

					Rectangle r2 = r1;
					r1.Inflate(OwningControl.Dimensions.AutoHScrollMargin, OwningControl.Dimensions.AutoVScrollMargin);
					r2.Inflate(-OwningControl.Dimensions.AutoHScrollMargin, -OwningControl.Dimensions.AutoVScrollMargin);
					if(r1.Contains(e.X, e.Y) && !r2.Contains(e.X, e.Y)) {
						fVertOnly = true;
						if(e.X < r2.X) {
							asd |= AutoScrollDirectionEnum.Left;
						}
						else if(e.X >= r2.Right) {
							asd |= AutoScrollDirectionEnum.Right;
						}
					}
				}
				else {
					if(OwningControl.Splitter.Visible) {
						Rectangle r3 = OwningControl.Splitter.Right.Area;
						Rectangle r4 = r3;
						r3.Inflate(OwningControl.Dimensions.AutoHScrollMargin, OwningControl.Dimensions.AutoVScrollMargin);
						r4.Inflate(-OwningControl.Dimensions.AutoHScrollMargin, -OwningControl.Dimensions.AutoVScrollMargin);
						if(r3.Contains(e.X, e.Y) && !r4.Contains(e.X, e.Y)) {
							fVertOnly = false;
							if(e.X < r4.X) {
								asd |= AutoScrollDirectionEnum.Left;
							}
							else if(e.X >= r4.Right) {
								asd |= AutoScrollDirectionEnum.Right;
							}
						}
					}
				}
				OwningControl.AutoScrollStart(asd, fVertOnly);
			
				// Only a column in the same pane as the dragged header can be a target; a column
				// in the other pane leaves pt empty, so the indicator is not moved.
				ColumnClass col = null;
				if(InLeftPane) {
					col = OwningControl.ColumnFromPointInLeftPane(e.Location);
				}
				else {
					col = OwningControl.ColumnFromPointInRightPane(e.Location);
				}
				if(col != null) {
					if(InLeftPane && col.InLeftPane) {
						Rectangle r1 = OwningControl.Splitter.Left.Area;
						r1.X += OwningControl.RowHeaders.Width;
						r1.Width -= OwningControl.RowHeaders.Width;

						Rectangle r = r1;
						r.X += col.Offset;
						r.X -= OwningControl.HorizontalOffset;
						r.Width = col.Width;
						r.Intersect(r1);
					
						// The drop edge depends on which half of the target column holds the
						// pointer. Example: a column shown at x=100 with width 80: at x=145 (at or
						// past 140) the bar goes to 180, and the target becomes the next displayed
						// column, so the drop lands after this column.
						if(e.Location.X >= r.X + r.Width / 2) {
							pt.X = r.X + r.Width;
							m_ReorderTarget = col.NextDisplayed;
						}
						else {
							pt.X = r.X;
							m_ReorderTarget = col;
						}
					}
					else if(!InLeftPane && !col.InLeftPane) {
						Rectangle r3 = OwningControl.Splitter.Right.Area;
						Rectangle r4 = r3;
						r4.X += col.Offset;
						r4.X -= OwningControl.HorizontalOffsetRight;
						r4.Width = col.Width;
						r4.Intersect(r3);
						if(e.Location.X >= r4.X + r4.Width / 2) {
							pt.X = r4.X + r4.Width;
							m_ReorderTarget = col.NextDisplayed;
						}
						else {
							pt.X = r4.X;
							m_ReorderTarget = col;
						}
					}
					// A null target stands for after the last displayed column. The move is
					// refused when any displayed column between the dragged column and the target
					// has KeepPosition. A drop at the current position, or right after it, changes
					// nothing and skips the check.
					m_fReorderAllow = true;
					ColumnClass colTargetPrevious = (m_ReorderTarget != null)? m_ReorderTarget: OwningControl.Columns.LastDisplayed;
					ColumnClass colMine = OwningControl.Columns[ColumnIndex];
					if(colMine.Position != colTargetPrevious.Position && colMine.Position + 1 != colTargetPrevious.Position) {
						if(colMine.Position < colTargetPrevious.Position) {
							while(colMine != colTargetPrevious) {
								if(colMine.KeepPosition) {
									m_fReorderAllow = false;
									break;
								}
								colMine = colMine.NextDisplayed;
							}
						}
						else if(colMine.Position > m_ReorderTarget.Position) {
							while(true) {
								if(colMine.KeepPosition) {
									m_fReorderAllow = false;
									break;
								}
								if(colMine == colTargetPrevious) {
									break;
								}
								colMine = colMine.PreviousDisplayed;
							}
						}
					}
				}
			}
			// An allowed drop shows the image and bar at 75% opacity at the drop edge. A
			// disallowed drop fades them to 25% in place.
			if(m_fReorderAllow && pt != Point.Empty) {
				pt = OwningControl.PointToScreen(pt);
				if(m_ReorderImage != null) {
					// The image is centered on the drop point, one pixel to the left. The bar
					// starts below the image's lower half and runs to the bottom of the control.
					m_ReorderImage.Location = new Point(pt.X - m_ReorderImage.Width / 2 - 1, pt.Y - m_ReorderImage.Height / 2);
					m_ReorderImage.Opacity = 0.75;
					m_ReorderImage.Show();
				}
				if(m_ReorderBar != null) {
					if(m_ReorderImage != null) {
						m_ReorderBar.Location = new Point(pt.X - 1, pt.Y + (m_ReorderImage.Height - m_ReorderImage.Height / 2));
						m_ReorderBar.Height = OwningControl.ClientRectangle.Height - m_ReorderImage.Height / 2;
					}
					else {
						m_ReorderBar.Location = new Point(pt.X - 1, pt.Y);
						m_ReorderBar.Height = OwningControl.ClientRectangle.Height;
					}
					m_ReorderBar.Opacity = 0.75;
					m_ReorderBar.Show();
				}
			}
			else {
				if(m_ReorderBar != null) {
					m_ReorderBar.Opacity = 0.25;
				}
				if(m_ReorderImage != null) {
					m_ReorderImage.Opacity = 0.25;
				}
			}
			if(m_fReorderAllow) {
				OwningControl.Cursor = m_ReorderCursor;
			}
			else {
				OwningControl.Cursor = m_ReorderNotCursor;
			}
		}
		/// <summary>
		/// Only the capture button ends the reorder. If the capture button is released while the
		/// drop is not allowed, reordering ends without moving anything.
		/// </summary>
		private void Reorder_OnCaptureMouseUp(Object CaptureObject, Object CaptureObjectID, MouseEventArgs e) {
			if(e.Button == OwningControl.CaptureState.CaptureButton) {
				if(m_fReorderAllow) {
					if(m_ReorderTarget != null) {
						// When moving right, the new position is the target's position minus 1,
						// because removing the column shifts later columns down. Example: from 1
						// before a target at 4 gives 3. Moving left takes the target's position;
						// no target means the last position.
						if(OwningControl.Columns[ColumnIndex].Position < m_ReorderTarget.Position) {
							OwningControl.Columns[ColumnIndex].Position = m_ReorderTarget.Position - 1;
						}
						else {
							OwningControl.Columns[ColumnIndex].Position = m_ReorderTarget.Position;
						}
					}
					else {
						OwningControl.Columns[ColumnIndex].Position = OwningControl.Columns.Count - 1;
					}
					OwningControl.CallColumnReordered(new ColumnReorderedEventArgs(ColumnIndex));
				}
				Reorder_End();
				OwningControl.CaptureState.ClearCaptureObject();
			}
		}
		/// <summary>
		/// Escape cancels the reorder without moving the column.
		/// </summary>
		private void Reorder_OnCaptureKeyDown(Object CaptureObject, Object CaptureObjectID, KeyEventArgs e) {
			if(e.KeyCode == Keys.Escape) {
				Reorder_End();
				OwningControl.CaptureState.ClearCaptureObject();
			}
		}

		/// <summary>
		/// Retrieves the cell's relevant <see cref="BackgroundAppearanceEnum">cell appearance setting</see>.
		/// Not available with cells of an <see cref="UsageLocationEnum.items">items location</see>
		/// item.
		/// </summary>
		/// <returns>A <see cref="BackgroundAppearanceEnum"/> constant selecting an appearance.</returns>
		internal override BackgroundAppearanceEnum GetCellAppearance() {
			// Items have no background appearance of their own and return the enum's default
			// value. Headers and footers use their location's AppearanceDefault.
			if(OwningItem.UsageLocation == UsageLocationEnum.items) {
				return default(BackgroundAppearanceEnum);
			}
			if(OwningItem.UsageLocation == UsageLocationEnum.header) {
				return OwningControl.Headers.AppearanceDefault;
			}
			if(OwningItem.UsageLocation == UsageLocationEnum.footer) {
				return OwningControl.Footers.AppearanceDefault;
			}
			return BackgroundAppearanceEnum.Undefined;
		}
		/// <summary>
		/// The sort indicator position comes from the default of the control, Headers or Footers,
		/// according to the item's location.
		/// </summary>
		internal override SortIndicatorPositionEnum GetSortIndicatorPosition() {
			if(OwningItem.UsageLocation == UsageLocationEnum.items) {
				return OwningControl.SortIndicatorPositionDefault;
			}
			if(OwningItem.UsageLocation == UsageLocationEnum.header) {
				return OwningControl.Headers.SortIndicatorPositionDefault;
			}
			if(OwningItem.UsageLocation == UsageLocationEnum.footer) {
				return OwningControl.Footers.SortIndicatorPositionDefault;
			}
			return SortIndicatorPositionEnum.Undefined;
		}
		#endregion

		#region General methods

		/// <summary>
		/// Invalidating a cell's container invalidates the whole owning item.
		/// </summary>
		internal override void InvalidateContainer(bool fResize) {
			OwningItem.MarkInvalidInsideOut(fResize);
		}

		#endregion

		#region Rendering
		/// <summary>
		/// The ImageAttributes remap black to the new color, which recolors dotted-line images
		/// drawn in black. The solid pen is replaced, and the previous one is disposed.
		/// </summary>
		static internal void SetTreeLineColor(Color c) {
			ColorMap[] newColorMap = new ColorMap[] {
				new ColorMap()
			};
			newColorMap[0].OldColor = Color.Black;
			newColorMap[0].NewColor = c;
			m_TreeLinesImgAttr.SetRemapTable(newColorMap);
			if(m_TreeLinesPen != null) {
				m_TreeLinesPen.Dispose();
			}
			m_TreeLinesPen = new Pen(c);
		}
		static internal void SetGridLineColorHorizontal(Color c) {
			ColorMap[] newColorMap = new ColorMap[] {
				new ColorMap()
			};
			newColorMap[0].OldColor = Color.Black;
			newColorMap[0].NewColor = c;
			m_GridLinesHorzImgAttr.SetRemapTable(newColorMap);
			if(m_GridLinesHorzPen != null) {
				m_GridLinesHorzPen.Dispose();
			}
			m_GridLinesHorzPen = new Pen(c);
		}
		static internal void SetGridLineColorVertical(Color c) {
			ColorMap[] newColorMap = new ColorMap[] {
				new ColorMap()
			};
			newColorMap[0].OldColor = Color.Black;
			newColorMap[0].NewColor = c;
			m_GridLinesVertImgAttr.SetRemapTable(newColorMap);
			if(m_GridLinesVertPen != null) {
				m_GridLinesVertPen.Dispose();
			}
			m_GridLinesVertPen = new Pen(c);
		}
		/// <summary>
		/// Shared between MouseEvent and the capture handlers, to restore a header's or footer's
		/// pressed look when a press ends elsewhere.
		/// </summary>
		static private CellClass m_LastPressedCell = null;
		static private ImageAttributes m_TreeLinesImgAttr = new ImageAttributes();
		static private ImageAttributes m_GridLinesHorzImgAttr = new ImageAttributes();
		static private ImageAttributes m_GridLinesVertImgAttr = new ImageAttributes();
		static private Pen m_TreeLinesPen = null;
		static private Pen m_GridLinesVertPen = null;
		static private Pen m_GridLinesHorzPen = null;
		/// <summary>
		/// Sets white as the transparent color key for line images and starts all line colors at
		/// black. The cursors are then loaded from the assembly's embedded resources.
		/// </summary>
		static CellClass() {
			// color
			m_TreeLinesImgAttr.SetColorKey(Color.White, Color.White);
			m_GridLinesHorzImgAttr.SetColorKey(Color.White, Color.White);
			m_GridLinesVertImgAttr.SetColorKey(Color.White, Color.White);
			SetTreeLineColor(Color.Black);
			SetGridLineColorHorizontal(Color.Black);
			SetGridLineColorVertical(Color.Black);


			// cursors & resources
			m_ResizeCursor = HelperFunctions.LoadCursor(
				System.Reflection.Assembly.GetExecutingAssembly(),
				"Alnonix.SftTreeNET.Images.CursorVSplit.cur"
			);
			m_ResizeCursorLeft = HelperFunctions.LoadCursor(
				System.Reflection.Assembly.GetExecutingAssembly(),
				"Alnonix.SftTreeNET.Images.CursorVSplitLeft.cur"
			);
			m_ResizeCursorRight = HelperFunctions.LoadCursor(
				System.Reflection.Assembly.GetExecutingAssembly(),
				"Alnonix.SftTreeNET.Images.CursorVSplitRight.cur"
			);

			m_ReorderCursor = HelperFunctions.LoadCursor(
				System.Reflection.Assembly.GetExecutingAssembly(), 
				"Alnonix.SftTreeNET.Images.Reorder.cur"
			);
			m_ReorderNotCursor = HelperFunctions.LoadCursor(
				System.Reflection.Assembly.GetExecutingAssembly(), 
				"Alnonix.SftTreeNET.Images.ReorderNot.cur"
			);
		}
		/// <summary>
		/// Boxed ID that tells apart capture and hover of the expand/collapse button from capture
		/// of the cell itself, which registers a null ID.
		/// </summary>
		static private object ExpandCollapseButtonID = 1;
		/// <summary>
		/// Draws the vertical continuation line in an ancestor's level column when item is not that
		/// ancestor's last child, because siblings still follow below. Example: oneWidth 16 at
		/// parentLevel 2 puts the line at rTree.X + 40.
		/// </summary>
		internal void RenderParentTreeLines(Graphics g, Rectangle rTree, ItemClass parent, int parentLevel, ItemClass item, int oneWidth, int hCenter) {
			ItemClass itemLast = parent.LastChild;
			if(itemLast != null) {
				if(itemLast != item) {
					Rectangle r = new Rectangle(
						rTree.X + oneWidth * parentLevel + hCenter,
						rTree.Y,
						1,
						rTree.Height
					);
					if(OwningControl.TreeLinesPen == LinesPenStyleEnum.Dots) {
						HelperFunctions.RenderVerticalDottedLine(g, r.Location, r.Height, m_TreeLinesImgAttr);
					}
					else {
						g.DrawLine(m_TreeLinesPen, r.X, r.Y, r.X, r.Bottom);
					}
				}
			}
		}
		/// <summary>
		/// Draws this item's tree lines inside rTree, whose last oneWidth slot belongs to the
		/// item's own level. Nothing is drawn when the style is Never, or at level 0 with
		/// AllLevelsExcept0.
		/// </summary>
		internal void RenderTreeLines(
			Graphics g,
			Rectangle rTree,
			int level,
			int oneWidth,
			int vCenter
		) {
			if(OwningControl.TreeLineStyle == TreeLineStyleEnum.Never) {
				return;
			}
			if(OwningControl.TreeLineStyle == TreeLineStyleEnum.AllLevelsExcept0 && level == 0) {
				return;
			}
			// The horizontal stub runs from the middle of the last slot to its right edge.
			// Example: rTree width 48 and oneWidth 16 give hCenter 8, so the stub starts at X + 40
			// and is 8 pixels long.
			int hCenter = oneWidth / 2;
			Rectangle r = new Rectangle(
				rTree.X + rTree.Width - oneWidth + hCenter,
				rTree.Y + vCenter,
				oneWidth - hCenter,
				1
			);
			if(OwningControl.TreeLinesPen == LinesPenStyleEnum.Dots) {
				HelperFunctions.RenderHorizontalDottedLine(g, r.Location, r.Width, m_TreeLinesImgAttr);
			}
			else {
				g.DrawLine(m_TreeLinesPen, r.X, r.Y, r.Right, r.Y);
			}
			// The vertical line spans the full row if a later sibling has a non-subordinate cell
			// in this column, which makes a tee. Otherwise it stops at vCenter, which makes an
			// elbow.
			bool fOrphans = false;
			ItemClass itLook = OwningItem;
			while((itLook = itLook.NextSibling) != null) {
				if(!itLook.Cells[ColumnIndex].IsSubordinate) {
					fOrphans = true;
					break;
				}
			}
			if(fOrphans) {
				r = new Rectangle(r.X, rTree.Y, 1, rTree.Height);
			}
			else {
				r = new Rectangle(r.X, rTree.Y, 1, vCenter);
			}
			// The first item in the collection has nothing above it, so its vertical line starts
			// at vCenter instead of the row top.
			if(OwningControl.ItemCollection[0] == OwningItem) {
				if(OwningControl.TreeLinesPen == LinesPenStyleEnum.Dots) {
					HelperFunctions.RenderVerticalDottedLine(
						g,
						new Point(r.X, r.Y + vCenter),
						r.Height - vCenter,
						m_TreeLinesImgAttr
					);
				}
				else {
					g.DrawLine(m_TreeLinesPen, r.X, r.Y + vCenter, r.X, r.Bottom);
				}
			}
			else {
				if(OwningControl.TreeLinesPen == LinesPenStyleEnum.Dots) {
					HelperFunctions.RenderVerticalDottedLine(g, r.Location, r.Height, m_TreeLinesImgAttr);
				}
				else {
					g.DrawLine(m_TreeLinesPen, r.X, r.Y, r.X, r.Bottom);
				}
			}
			// Walks up the ancestors and draws each level's continuation line, moving one slot to
			// the left per level. With AllLevels the topmost ancestor is also checked against the
			// root item.
			ItemClass itemParent = OwningItem.Parent;
			int parentLevel = level - 1;
			if(itemParent != null) {
				ItemClass itemGrandParent = itemParent.Parent;
				while(itemGrandParent != null) {
					RenderParentTreeLines(g, rTree, itemGrandParent, parentLevel, itemParent, oneWidth, hCenter);
					itemParent = itemGrandParent;
					itemGrandParent = itemParent.Parent;
					parentLevel--;
				}
				if(OwningControl.TreeLineStyle == TreeLineStyleEnum.AllLevels) {
					itemGrandParent = OwningItem.RootItem;
					RenderParentTreeLines(g, rTree, itemGrandParent, parentLevel, itemParent, oneWidth, hCenter);
				}
			}
		}
		/// <summary>
		/// The hot state switches all four colors to the hover variants; start and end edge flags
		/// tell RenderOutline which sides are closed.
		/// </summary>
		internal void RenderSelectionOutline(Graphics g, Rectangle rSelOutline, bool fHot, bool fStartEdge, bool fEndEdge) {
			Color clrBorder = fHot? OwningControl.SelectionHoverOutlineBorder: OwningControl.SelectionOutlineBorder;
			Color clrInner = fHot? OwningControl.SelectionHoverInnerBorder: OwningControl.SelectionInnerBorder;
			Color clrFill1 = fHot? OwningControl.SelectionHoverFill1: OwningControl.SelectionFill1;
			Color clrFill2 = fHot? OwningControl.SelectionHoverFill2: OwningControl.SelectionFill2;
			HelperFunctions.RenderOutline(
				g,
				rSelOutline,
				fStartEdge,
				fEndEdge,
				clrBorder,
				clrInner,
				clrFill1,
				clrFill2
			);
		}
		/// <summary>
		/// Draws the hover-only outline using the control's hover colors.
		/// </summary>
		internal void RenderHoverOutline(Graphics g, Rectangle rSelOutline, bool fStartEdge, bool fEndEdge) {
			Color clrBorder = OwningControl.HoverOutlineBorder;
			Color clrInner = OwningControl.HoverInnerBorder;
			Color clrFill1 = OwningControl.HoverFill1;
			Color clrFill2 = OwningControl.HoverFill2;
			HelperFunctions.RenderOutline(g, rSelOutline, fStartEdge, fEndEdge, clrBorder, clrInner, clrFill1, clrFill2);
		}
		/// <summary>
		/// Icon parts are measured only for items in a hierarchy column. They are measured in a
		/// 1000 by 1000 box, and an empty size means no icon area.
		/// </summary>
		internal Size CalcIconPartSize(Graphics g) {
			Size size = Size.Empty;
			if(OwningItem.UsageLocation == UsageLocationEnum.items) {
				if(OwningControl.Columns[m_ColIndex].ShowHierarchy) {
					PartsCollectionClass parts = OwningItem.IconParts;
					if(parts != null) {
						size = OwningControl.m_IconPartRendering.CalcSize(g, new Rectangle(0, 0, 1000, 1000), parts, OrientationEnum.Horizontal, CalcSizeEnum.Extent);
					}
				}
			}
			return size;
		}
		/// <summary>
		/// One routine serves painting, click hit-testing and hover hit-testing of the
		/// expand/collapse button, chosen by strat.reason. It returns true when a click or hover
		/// lands on the button. The Never style, Hide style, or ShowChildren on a childless item
		/// disables the button.
		/// </summary>
		internal bool StrategyRoutine_ExpandCollapseButton(StrategyClass strat, Rectangle rTreeLineArea, int oneWidth, int vCenter) {
			if(OwningControl.ShowExpandCollapseButtons == ShowExpandCollapseButtonsEnum.Never) {
				return false;
			}
			if(OwningItem.ExpandCollapseButton == ExpandCollapseButtonStyleEnum.Hide) {
				return false;
			}
			if(OwningItem.ExpandCollapseButton == ExpandCollapseButtonStyleEnum.ShowChildren && !OwningItem.HasChildren) {
				return false;
			}
			// The button is centered where the horizontal tree line starts. Example: a 9x9 button
			// centered at (100, 50) gets its top-left corner at (96, 46).
			int hCenter = oneWidth / 2;
			Size s = OwningControl.Buttons.GetSize(OwningControl.ButtonLook);
			Rectangle r = new Rectangle();
			r.Location = new Point(
				rTreeLineArea.X + rTreeLineArea.Width - oneWidth + hCenter,
				rTreeLineArea.Y + vCenter
			);
			r.Offset(-s.Width / 2, -s.Height / 2);
			r.Size = s;
			// Pressed while this button holds the capture, Hot while it is the hover object,
			// otherwise None.
			ButtonStatusEnum bsStatus = ButtonStatusEnum.None;
			if(OwningControl.CaptureState.IsCaptureObject(this, ExpandCollapseButtonID)) {
				bsStatus = ButtonStatusEnum.Pressed;
			}
			else if(OwningControl.HoverState.IsHoverObject(this, ExpandCollapseButtonID)) {
				bsStatus = ButtonStatusEnum.Hot;
			}
			if(strat.reason == StrategyReasonEnum.Paint) {
				Image img = OwningControl.Buttons.GetImage(
					OwningControl.ButtonLook,
					bsStatus,
					!OwningItem.Expanded
				);
				// Without a button image, the visual-style tree glyph is drawn if available, or
				// else a push button whose state follows bsStatus. A minus sign is drawn, plus a
				// vertical bar when collapsed to form a plus.
				if(img == null) {
					if(System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsSupported &&
						System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsElementDefined(System.Windows.Forms.VisualStyles.VisualStyleElement.TreeView.Glyph.Opened)) {
						System.Windows.Forms.VisualStyles.VisualStyleRenderer vs =
								new System.Windows.Forms.VisualStyles.VisualStyleRenderer(
								OwningItem.Expanded ?
								System.Windows.Forms.VisualStyles.VisualStyleElement.TreeView.Glyph.Opened :
								System.Windows.Forms.VisualStyles.VisualStyleElement.TreeView.Glyph.Closed
							);
						vs.DrawBackground(strat.g, r);
					}
					else {
						System.Windows.Forms.VisualStyles.PushButtonState pbs =
							System.Windows.Forms.VisualStyles.PushButtonState.Normal;
						if(bsStatus == ButtonStatusEnum.Pressed) {
							pbs = System.Windows.Forms.VisualStyles.PushButtonState.Pressed;
						}
						else if(bsStatus == ButtonStatusEnum.Hot) {
							pbs = System.Windows.Forms.VisualStyles.PushButtonState.Hot;
						}
						System.Windows.Forms.ButtonRenderer.DrawButton(
							strat.g,
							r,
							pbs
						);
					}
					Pen pen = new Pen(SystemColors.ControlText);
					int offset = bsStatus == ButtonStatusEnum.Pressed? 0: 0;
					Point p1 = new Point(r.Left + 3 + offset, r.Top + r.Height / 2 + offset);
					Point p2 = new Point(r.Right - 4 + offset, p1.Y);
					strat.g.DrawLine(pen, p1.X, p1.Y, p2.X, p2.Y);
					if(!OwningItem.Expanded) {
						p1 = new Point(r.Left + r.Width / 2 + offset, r.Top + 3 + offset);
						p2 = new Point(p1.X, r.Bottom - 4 + offset);
						strat.g.DrawLine(pen, p1.X, p1.Y, p2.X, p2.Y);
					}
				}
				else {
					ImageAttributes imgAttr = OwningControl.Buttons.GetImageAttributes(OwningControl.ButtonLook);
					strat.g.DrawImage(
						img,
						r,
						0, 0, img.Width, img.Height,
						GraphicsUnit.Pixel,
						imgAttr
					);
				}
			}
			else if(strat.reason == StrategyReasonEnum.Single || strat.reason == StrategyReasonEnum.Double) {
				// A press inside the button captures it. The rectangle is converted via screen
				// coordinates into the control's client coordinates and shifted by XTransform, so
				// the mouse-up handler can test the release point.
				if(r.Contains(strat.pt)) {
					MarkInvalidInsideOut(false);
					Rectangle rClient = ContainingWindow.RectangleToScreen(r);
					rClient = OwningControl.RectangleToClient(rClient);
					rClient.Offset(strat.XTransform, 0);
					OwningControl.CaptureState.RegisterCaptureObject(
						OwningControl,
						this,
						ExpandCollapseButtonID,
						strat.reason,
						strat.evArgs.Button,
						rClient,
						Point.Empty,
						null,
						null,
						ExpandCollapse_OnCaptureMouseUp,
						ExpandCollapse_OnCaptureKeyDown,
						null,
						null,
						ExpandCollapse_OnCaptureStateChangeCallback
					);
					return true;
				}
			}
			else if(strat.reason == StrategyReasonEnum.ToolTip) {
				// Over the button, a ToolTip pass registers it as the hover object, so a hover
				// change triggers a repaint.
				if(r.Contains(strat.pt)) {
					OwningControl.HoverState.RegisterHoverObject(this, ExpandCollapseButtonID, ExpandCollapse_OnHoverStateChangeCallback);
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// With the Inherit style, the first non-empty color wins in this order: cell, item,
		/// column, then the control's even or odd row color. Otherwise, or if all are empty, the
		/// hierarchy area color is used.
		/// </summary>
		internal Color GetHierarchyBgColor(bool fSelected, bool fFocus, bool fEvenCount) {
			Color clrFill = Color.Empty;
			bool fInherit = OwningControl.HierarchyColorStyle == HierarchyColorStyleEnum.Inherit;
			if(fInherit) {
				if(clrFill.IsEmpty) {
					clrFill = BackColor;
				}
				if(clrFill.IsEmpty) {
					clrFill = OwningItem.BackColor;
				}
				if(clrFill.IsEmpty) {
					clrFill = OwningControl.Columns[ColumnIndex].BackColor;
				}
				if(clrFill.IsEmpty) {
					clrFill = fEvenCount? OwningControl.BackColor: OwningControl.BackColorOdd;
				}
			}
			if(clrFill.IsEmpty) {
				clrFill = OwningControl.HierarchyAreaColor;
			}
			return clrFill;
		}

		/// <summary>
		/// Fake cells get an empty color. First the selection flag is narrowed to the cells the
		/// highlight style actually marks. Then the first non-empty color is taken from cell, item,
		/// column and control settings in turn.
		/// </summary>
		internal Color GetPartsFgColor(bool fSelected, bool fFocus, bool fEvenCount) {
			Color clrFg = Color.Empty;
			if(Fake) {
				return clrFg;
			}
			// With item selection, the hierarchy styles highlight only the hierarchy column and
			// FirstCell only the first displayed column. Cells highlights only columns at or after
			// the hierarchy column, so other cells use unselected colors.
			switch(OwningControl.SelectionHighlightStyle) {
				case SelectionHighlightStyleEnum.HierarchyCell:
				case SelectionHighlightStyleEnum.HierarchyPartsOnlyLoose:
				case SelectionHighlightStyleEnum.HierarchyPartsOnlyTight:
					if(OwningControl.IsItemSelection && !OwningControl.Columns[m_ColIndex].ShowHierarchy) {
						fSelected = false;
					}
					break;
				case SelectionHighlightStyleEnum.FirstCell:
					if(OwningControl.IsItemSelection && !OwningControl.Columns[m_ColIndex].IsFirstDisplayedAndVisible) {
						fSelected = false;
					}
					break;
				case SelectionHighlightStyleEnum.Cells:
					if(OwningControl.IsItemSelection) {
						int hCol = OwningControl.Columns.HierarchyColumn;
						if(hCol >= 0 && OwningControl.Columns[ColumnIndex].Position < hCol) {
							fSelected = false;
						}
					}
					break;
			}
			// The cell's own selected or normal color comes first, then the item's.
			clrFg = fSelected? ForeColorSelected: ForeColor;
			if(clrFg.IsEmpty) {
				clrFg = fSelected? OwningItem.ForeColorSelected: OwningItem.ForeColor;
			}
			// Disabled item cells always use the control's GrayText. Disabled header and footer
			// cells use their location's GrayText only if no cell or item color was set.
			switch(OwningItem.UsageLocation) {
				case UsageLocationEnum.items:
					if(GetEnabled()) {
						if(clrFg.IsEmpty && !Fake) {
							clrFg = fSelected? OwningControl.Columns[ColumnIndex].ForeColorSelected: OwningControl.Columns[ColumnIndex].ForeColor;
						}
						if(clrFg.IsEmpty) {
							// The no-focus and plain selected colors apply only when no selection
							// outline is drawn.
							if(fSelected && !fFocus && OwningControl.SelectionOutlineStyle == SelectionOutlineStyleEnum.None) {
								clrFg = OwningControl.ForeColorSelectedNoFocus;
							}
						}
						if(clrFg.IsEmpty) {
							if(fSelected && OwningControl.SelectionOutlineStyle == SelectionOutlineStyleEnum.None) {
								clrFg = OwningControl.ForeColorSelected;
							}
						}
						if(clrFg.IsEmpty && !Fake) {
							clrFg = OwningControl.Columns[ColumnIndex].ForeColor;
						}
						if(clrFg.IsEmpty) {
							clrFg = fEvenCount? OwningControl.ForeColor: OwningControl.ForeColorOdd;
						}
					}
					else {
						clrFg = OwningControl.GrayText;
					}
					break;
				case UsageLocationEnum.header:
					if(GetEnabled()) {
						if(clrFg.IsEmpty) {
							clrFg = fSelected? OwningControl.Headers.ForeColorSelected: OwningControl.Headers.ForeColor;
						}
					}
					else {
						if(clrFg.IsEmpty) {
							clrFg = OwningControl.Headers.GrayText;
						}
					}
					break;
				case UsageLocationEnum.footer:
					if(GetEnabled()) {
						if(clrFg.IsEmpty) {
							clrFg = fSelected? OwningControl.Footers.ForeColorSelected: OwningControl.Footers.ForeColor;
						}
					}
					else {
						if(clrFg.IsEmpty) {
							clrFg = OwningControl.Footers.GrayText;
						}
					}
					break;
			}
			return clrFg;
		}
		/// <summary>
		/// The hit zone is a strip ResizeMargin + 1 pixels wide at the right edge. Example: area
		/// x=100 and width 80 with margin 4 covers x 175 to 179.
		/// </summary>
		private bool InColumnResizingArea_ThisColumn(Rectangle rRemArea, System.Drawing.Point point) {
			int position = OwningControl.Columns.IndexToPosition(ColumnIndex);
			Rectangle r = new Rectangle(rRemArea.X + rRemArea.Width - OwningControl.Dimensions.ResizeMargin - 1, rRemArea.Y, OwningControl.Dimensions.ResizeMargin + 1, rRemArea.Height);
			if(r.Contains(point)) {
				return true;
			}
			return false;
		}
		/// <summary>
		/// The hit zone is a ResizeMargin-wide strip at the left edge, which belongs to resizing
		/// the previous column.
		/// </summary>
		private bool InColumnResizingArea_PreviousColumn(Rectangle rRemArea, System.Drawing.Point point) {
			int position = OwningControl.Columns.IndexToPosition(ColumnIndex);
			Rectangle r = new Rectangle(rRemArea.Location, new Size(OwningControl.Dimensions.ResizeMargin, rRemArea.Height));
			if(r.Contains(point)) {
				return true;
			}
			return false;
		}


		/// <summary>
		/// Paints the cell.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> object in use to rendering.</param>
		/// <param name="rCell">The location and size of the cell.</param>
		/// <param name="fAlwaysVisible">Specify true.</param>
		/// <param name="HighlightPart">
		/// A part that is rendered in a special manner, such as to invert its rendering.
		/// </param>
		[Description("Paints the cell.")]
		public override void Paint(Graphics g, Rectangle rCell, bool fAlwaysVisible, GenericPartClass HighlightPart) {
			// fAlwaysVisible is set to true on the strategy. For a hierarchy column the rectangle
			// is widened leftward by OverheadWidth, so the hierarchy and icon area is painted in
			// front of the area passed in.
			StrategyClass strat = StrategyClass.StrategyPaint(g, OwningControl, ContainingWindow, rCell);
			strat.HighlightPart = HighlightPart;
			strat.fAlwaysVisible = true;
			if(!Fake) {
				if(OwningItem.UsageLocation == UsageLocationEnum.items) {
					if(OwningControl.Columns[ColumnIndex].ShowHierarchy) {
						rCell.X -= OverheadWidth;
						rCell.Width += OverheadWidth;
					}
				}
			}
			StrategyRoutine(strat, rCell, 0, true);
		}
		/// <summary>
		/// The outline is grown by TightOutlineGap. Non-tight outlines take the full height of
		/// rRemArea. The result is clipped to rRemArea.
		/// </summary>
		private Rectangle AdjustOutline(Rectangle rOutline, Rectangle rRemArea, bool fTight) {
			Size sTightOutlineGap = OwningControl.Dimensions.TightOutlineGap;
			rOutline.Inflate(sTightOutlineGap.Width, OwningControl.Dimensions.TightOutlineGap.Height);
			// no top and bottom
			if(!fTight) {
				rOutline.Y = rRemArea.Top;
				rOutline.Height = rRemArea.Height;
			}
			// Stay within visible area
			rOutline.Intersect(rRemArea);
			return rOutline;
		}

		#endregion

		#region Cell properties
		/// <summary>
		/// The width of the area, part of this cell, used to display the hierarchy area. 
		/// </summary>
		[Usage(UsageLocationEnum.items)]
		[Description("The width of the area, part of this cell, used to display the hierarchy area. ")]
		[Browsable(false)]
		public int OverheadWidth {
			// Headers and footers have no overhead. Items add the hierarchy width for their level
			// plus, when icon parts exist, the gaps around the icon. Example: hierarchy 32, icon
			// 16, gaps 2 and 2 give 52.
			get {
				if(OwningItem.UsageLocation != UsageLocationEnum.items) {
					return 0;
				}
				int width = OwningControl.CalcHierarchyWidth(OwningItem.Level);
				Size iconSize = CalcIconPartSize(null);
				if(iconSize.Width > 0) {
					width += OwningControl.Dimensions.BeforeIconPart + iconSize.Width + OwningControl.Dimensions.AfterIconPart;
				}
				return width;
			}
		}

		/// <summary>
		/// The grid lines style for this cell.
		/// </summary>
		/// <remarks>
		/// The grid lines setting can override a <see cref="SftTree"/>'s grid lines setting
		/// for a cell.
		/// </remarks>
		[Description("The grid lines style for this cell.")]
		[Category("Appearance")]
		[DefaultValue(GridLinesOptStyleEnum.Default)]
		[Usage(UsageLocationEnum.items)]
		public GridLinesOptStyleEnum GridLines {
			get {
				return m_GridLines;
			}
			// Changing the grid line style repaints the cell without a resize.
			set {
				m_GridLines = value;
				MarkInvalidInsideOut(false);
			}
		}

		/// <summary>
		/// The column's zero-based index in the column collection.
		/// </summary>
		[Description("The column's zero-based index in the column collection.")]
		[Browsable(false)]
		public int ColumnIndex {
			get {
				return m_ColIndex;
			}
		}
		/// <summary>
		/// Internal setter for m_ColIndex; the public ColumnIndex is read-only.
		/// </summary>
		internal int _ColumnIndex {
			get {
				return ColumnIndex;
			}
			set {
				m_ColIndex = value; 
			}
		}
		/// <summary>
		/// Indicates whether the cell is ignored for cell editing.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Setting this property allows disabling the ability to edit individual cells.
		/// </para>
		/// <para>
		/// Cell editing is only available with cells of an
		/// <see cref="UsageLocationEnum.items">items location</see> item.
		/// </para>
		/// </remarks>
		[Category("Behavior")]
		[Description("Indicates whether the cell is ignored for cell editing.")]
		[Usage(UsageLocationEnum.items)]
		[DefaultValue(false)]
		public bool EditIgnore {
			get {
				return m_EditIgnore;
			}
			set {
				// Header and footer cells reject this setter with a ControlException, while the
				// getter works everywhere.
				if(OwningItem.UsageLocation != UsageLocationEnum.items) {
					throw new ControlException("Can't use this property with header or footer items.");
				}
				m_EditIgnore = value;
			}
		}
		private bool m_EditIgnore = false;
		/// <summary>
		/// Indicates whether this cell is ignored for optimal column width calculation.
		/// </summary>
		[DefaultValue(false)]
		[Description("Indicates whether this cell is ignored for optimal column width calculation.")]
		[Category("Layout")]
		public bool WidthIgnore {
			get {
				return m_WidthIgnore;
			}
			set {
				m_WidthIgnore = value;
			}
		}
		private bool m_WidthIgnore = false;
		/// <summary>
		/// Horizontally and vertically scrolls the cell into view so it is displayed in the tree control's client area.
		/// </summary>
		/// <remarks>
		/// The cell's <see cref="OwningItem"/> is scrolled into view using the <see cref="ItemClass.ScrollIntoView"/>
		/// function, then <see cref="ScrollIntoView"/> attempts to further horizontally bring the cell into view.
		/// </remarks>
		[Description("Horizontally and vertically scrolls the cell into view so it is displayed in the tree control's client area.")]
		public void ScrollIntoView() {
			// OptimizedRendering is switched off while scrolling and restored at the end. The item
			// is scrolled vertically first, then the pane's horizontal offset is adjusted to the
			// column, skipping its hierarchy overhead.
			bool fOptRender = OwningControl.OptimizedRendering;
			OwningControl.OptimizedRendering = false;
			OwningItem.ScrollIntoView();
			ColumnClass col = OwningControl.Columns[ColumnIndex];
			if(InLeftPane) {
				Rectangle rClient = ContainingWindow.ClientRectangle;
				rClient.X += OwningControl.RowHeaders.Width;
				rClient.Width -= OwningControl.RowHeaders.Width;
				int xLoc = col.Offset;
				if(col.ShowHierarchy) {
					xLoc += OverheadWidth;
				}
				if(OwningControl.HorizontalOffset > xLoc) {
					OwningControl.HorizontalOffset = xLoc;
				}
				else if(OwningControl.HorizontalOffset + rClient.Width <= xLoc + col.Width) {
					OwningControl.HorizontalOffset = xLoc - rClient.Width + Math.Min(rClient.Width, col.Width);
				}
			}
			else {
				Rectangle rClient = ContainingWindow.ClientRectangle;
				int xLoc = col.Offset;
				if(col.ShowHierarchy) {
					xLoc += OverheadWidth;
				}
				if(OwningControl.HorizontalOffsetRight > xLoc) {
					OwningControl.HorizontalOffsetRight = xLoc;
				}
				else if(OwningControl.HorizontalOffsetRight + rClient.Width <= xLoc + col.Width) {
					OwningControl.HorizontalOffsetRight = xLoc - rClient.Width + Math.Min(rClient.Width, col.Width);
				}
			}
			OwningControl.OptimizedRendering = fOptRender;
		}
		/// <summary>
		/// Edits this cell.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Any cell editing currently in progress is ended first, then cell editing is initiated.
		/// </para>
		/// </remarks>
		[Description("Edits this cell.")]
		public bool Edit() {
			// Any edit in progress must end first; if it cannot, no new edit starts. Ignored cells
			// or items, and non-items locations, throw a ControlException.
			if(!OwningControl.EndEdit(true, true)) {
				return false;
			}
			if(EditIgnore) {
				throw new Alnonix.Controls.ControlException("The specified cell cannot be edited. The cell's EditIgnore property is set to true.");
			}
			if(OwningItem.EditIgnore) {
				throw new Alnonix.Controls.ControlException("The specified cell cannot be edited. The item's EditIgnore property is set to true.");
			}
			if(OwningItem.UsageLocation != UsageLocationEnum.items) {
				throw new Alnonix.Controls.ControlException("The specified cell cannot be edited. The item's EditIgnore property is set to true.");
			}
			// The application can veto through EditAllowed. The cell is scrolled into view and the
			// control updated before GetDimensions, so the editor rectangle reflects the new
			// scroll position.
			EditAllowedEventArgs e1 = new EditAllowedEventArgs(OwningItem, this);
			OwningControl.CallEditAllowed(e1);
			if(!e1.Allowed) {
				return false;
			}
			ScrollIntoView();
			OwningControl.Update();
			Rectangle r = OwningControl.GetDimensions(this);
			EditSetupEventArgs e2 = new EditSetupEventArgs(OwningItem, this, r);
			OwningControl.CallEditSetup(e2);
			// The edit only begins if EditSetup supplied a control. The cell, tree and control are
			// then stored in SftTree's static edit fields.
			if(e2.EditControl == null) {
				return false;
			}
			SftTree.m_EditCell = this;
			SftTree.m_EditTree = OwningControl;
			SftTree.m_EditControl = e2.EditControl;
			return true;
		}
		/// <summary>
		/// Indicates whether this cell is selected.
		/// </summary>
		/// <remarks>
		/// <para>
		/// This property supports cell selection in cell multi-selection.
		/// </para>
		/// </remarks>
		[Usage(UsageLocationEnum.items)]
		[Description("Indicates whether this cell is selected.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool Selected {
			get {
				return m_fSelected;
			}
			// Setting the current value does nothing. For items, item selection styles throw,
			// while cell styles add or remove the cell from the control's selection. In single
			// cell selection, focus follows the selected cell, and SelectionChanged is raised.
			set {
				if(m_fSelected == value) {
					return;
				}
				if(OwningItem.UsageLocation == UsageLocationEnum.items) {
					switch(OwningItem.OwningControl.SelectionStyle) {
						case SelectionStyleEnum.SingleItem:
						case SelectionStyleEnum.MultipleItems:
							throw new ControlException("The Selected property is not available with the current SelectionStyle setting.");
						case SelectionStyleEnum.SingleCell:
						case SelectionStyleEnum.BlockOfCells:
						default:
							if(value) {
								OwningControl.AddCellSelection(this);
							}
							else {
								OwningControl.RemoveCellSelection(this);
							}
							if(OwningControl.IsCellSelection && OwningControl.IsSingleSelection) {
								OwningControl.FocusObject = value ? this : null;
							}
							_SetSelection(value);
							OwningControl.CallSelectionChanged(new EventArgs());
							return;
					}
				}
				// Header and footer selection means pressed: every other cell in that location is
				// unselected first, and the location's Pressed tracks this cell.
				if(OwningItem.UsageLocation == UsageLocationEnum.header) {
					OwningControl.Headers.ClearSelections();
					m_fSelected = value;
					MarkInvalidInsideOut(false);
					OwningControl.Headers.Pressed = value ? this : null;
					return;
				}
				if(OwningItem.UsageLocation == UsageLocationEnum.footer) {
					OwningControl.Footers.ClearSelections();
					m_fSelected = value;
					MarkInvalidInsideOut(false);
					OwningControl.Footers.Pressed = value ? this : null;
					return;
				}
			}
		}
		/// <summary>
		/// Sets the flag without events or selection bookkeeping; a repaint happens only when the
		/// value changes.
		/// </summary>
		internal void _SetSelection(bool fOn) {
			if(m_fSelected != fOn) {
				m_fSelected = fOn;
				MarkInvalidInsideOut(false);
			}
		}
		private bool m_fSelected = false;
		/// <summary>
		/// Indicates whether this cell is located in the left pane.
		/// </summary>
		[Description("Indicates whether this cell is located in the left pane.")]
		[Browsable(false)]
		public bool InLeftPane {
			// Fake cells have no column, so they count as left-pane cells only when the splitter
			// is hidden.
			get {
				if(!Fake) {
					return OwningControl.Columns[ColumnIndex].InLeftPane;
				}
				return !OwningControl.Splitter.Visible;
			}
		}
		/// <summary>
		/// The next cell in the item's cell collection.
		/// </summary>
		[Description("The next cell in the item's cell collection.")]
		[Browsable(false)]
		public CellClass Next {
			get {
				// Next and Previous follow collection order and return null at either end.
				if(ColumnIndex + 1 >= OwningItem.Cells.Count) {
					return null;
				}
				return OwningItem.Cells[ColumnIndex + 1];
			}
		}
		/// <summary>
		/// The previous cell in the item's cell collection.
		/// </summary>
		/// <remarks>
		/// Note that the previous cell in the item's cell collection is a substantially different
		/// cell than the cell represented by <see cref="PreviousDisplayed"/>.
		/// </remarks>
		[Description("The previous cell in the item's cell collection.")]
		[Browsable(false)]
		public CellClass Previous {
			get {
				if(ColumnIndex - 1 < 0) {
					return null;
				}
				return OwningItem.Cells[ColumnIndex - 1];
			}
		}
		/// <summary>
		/// The next displayed cell.
		/// </summary>
		/// <remarks>
		/// Note that the next displayed cell is a substantially different
		/// cell than the cell represented by <see cref="Next"/>.
		/// </remarks>
		[Description("The next displayed cell.")]
		[Browsable(false)]
		public CellClass NextDisplayed {
			get {
				// Displayed neighbors follow the column's display order; a negative index means
				// none.
				int idxNext = OwningControl.Columns[ColumnIndex].NextDisplayedIndex;
				if(idxNext < 0) {
					return null;
				}
				return OwningItem.Cells[idxNext];
			}
		}
		/// <summary>
		/// The previous displayed cell.
		/// </summary>
		/// <remarks>
		/// Note that the previous displayed cell is a substantially different
		/// cell than the cell represented by <see cref="Previous"/>.
		/// </remarks>
		[Description("The previous displayed cell.")]
		[Browsable(false)]
		public CellClass PreviousDisplayed {
			get {
				int idxPrevious = OwningControl.Columns[ColumnIndex].PreviousDisplayedIndex;
				if(idxPrevious < 0) {
					return null;
				}
				return OwningItem.Cells[idxPrevious];
			}
		}
		/// <summary>
		/// The physical width of the cell (not considering vertical/horizontal cell merging).
		/// </summary>
		[Description("The physical width of the cell (not considering vertical/horizontal cell merging).")]
		[Browsable(false)]
		public override int RealWidth {
			get {
				// Cells beyond the column count have zero width.
				if(ColumnIndex >= OwningControl.Columns.Count) {
					return 0;
				}
				return OwningControl.Columns[ColumnIndex].Width;
			}
		}
		/// <summary>
		/// The physical height of the cell (not considering vertical/horizontal cell merging).
		/// </summary>
		[Browsable(false)]
		[Description("The physical height of the cell (not considering vertical/horizontal cell merging).")]
		public override int RealHeight {
			get {
				return OwningItem.RealHeight;
			}
		}
		/// <summary>
		/// Returns the ideal size for proposedWidth. Cells beyond the column count return zero. For
		/// items, the hierarchy width and icon area are reserved first, and the icon can set a
		/// minimum height.
		/// </summary>
		internal override Size CalcBestDimensions(Graphics g, int proposedWidth) {
			Size size = new Size(0, 0);

			if(ColumnIndex >= OwningControl.Columns.Count) {
				return size;
			}
			// The height 64000 serves as an effectively unbounded area for measuring.
			Rectangle r = new Rectangle(0, 0, proposedWidth, 64000);
			if(OwningItem.UsageLocation == UsageLocationEnum.items) {
				if(OwningControl.Columns[ColumnIndex].ShowHierarchy) {
					int width = OwningControl.CalcHierarchyWidth(OwningItem.Level);
					r.X += width;
					r.Width -= width;
					size.Width += width;
				}
				Size iconSize = CalcIconPartSize(null);
				if(iconSize.Width > 0) {
					int width = OwningControl.Dimensions.BeforeIconPart + iconSize.Width + OwningControl.Dimensions.AfterIconPart;
					r.X += width;
					r.Width -= width;
					size.Width += width;
					if(size.Height < OwningControl.Dimensions.AboveIconPart + iconSize.Height + OwningControl.Dimensions.BelowIconPart) {
						size.Height = OwningControl.Dimensions.AboveIconPart + iconSize.Height + OwningControl.Dimensions.BelowIconPart;
					}
				}
			}
			// Parts are measured in the space left after the reserved areas. Widths add up, and
			// the height is the larger of parts and icon.
			Size sizeThis = PartsRendering.CalcSize(g, r, Parts, EvaluatedOrientation, CalcSizeEnum.Extent);
			size.Width += sizeThis.Width;
			size.Height = Math.Max(size.Height, sizeThis.Height);
			// Items then add grid lines, resolving Default to the control's setting. Horizontal or
			// Both adds one pixel of width, and Vertical or Both adds one pixel of height.
			if(OwningItem.UsageLocation == UsageLocationEnum.items) {
				GridLinesOptStyleEnum gridLines = m_GridLines;
				if(gridLines == GridLinesOptStyleEnum.Default) {
					gridLines = (GridLinesOptStyleEnum)OwningControl.GridLines;
				}
				switch(gridLines) {
				case GridLinesOptStyleEnum.Horizontal:
				case GridLinesOptStyleEnum.Both:
					size.Width += 1;
					break;
				}
				switch(gridLines) {
				case GridLinesOptStyleEnum.Vertical:
				case GridLinesOptStyleEnum.Both:
					size.Height += 1;
					break;
				}
			}
			return size;
		}
		internal override int GetPaintingCounter() {
			return OwningControl.PaintingCounter;
		}

		// Cell Transitions
		/// <summary>
		/// The cell above the current cell.
		/// </summary>
		/// <remarks>
		/// <para>
		/// <see cref="TransitionToUpperCell"/> returns a cell from the previous item
		/// (using the same column index).
		/// </para>
		/// <para>
		/// Returns <b>null</b> if no <see cref="CellClass"/> object is available.
		/// </para>
		/// </remarks>
		internal override CellBaseClass TransitionToUpperCell {
			// Vertical transitions use the previous or next item's cell in the same column; the
			// SameLevel variants also require an equal item level.
			get {
				ItemClass item = OwningItem.Previous;
				if(item == null) {
					return null;
				}
				return item.Cells[ColumnIndex];
			}
		}
		/// <summary>
		/// The cell above the current cell.
		/// </summary>
		/// <remarks>
		/// <para>
		/// <see cref="TransitionToUpperCellSameLevel"/> returns a cell from the previous item
		/// (using the same column index), and returns <b>null</b> if that item is not
		/// from the same item level.
		/// </para>
		/// <para>
		/// Returns <b>null</b> if no <see cref="CellClass"/> object is available.
		/// </para>
		/// </remarks>
		internal override CellBaseClass TransitionToUpperCellSameLevel {
			get {
				ItemClass item = OwningItem.Previous;
				if(item == null) {
					return null;
				}
				if(item.Level != OwningItem.Level) {
					return null;
				}
				return item.Cells[ColumnIndex];
			}
		}
		/// <summary>
		/// The cell below the current cell.
		/// </summary>
		/// <remarks>
		/// <para>
		/// <see cref="TransitionToLowerCell"/> returns a cell from the next item
		/// (using the same column index).
		/// </para>
		/// <para>
		/// Returns <b>null</b> if no <see cref="CellClass"/> object is available.
		/// </para>
		/// </remarks>
		internal override CellBaseClass TransitionToLowerCell {
			get {
				ItemClass item = OwningItem.Next;
				if(item == null) {
					return null;
				}
				return item.Cells[ColumnIndex];
			}
		}
		/// <summary>
		/// The cell below the current cell.
		/// </summary>
		/// <remarks>
		/// <para>
		/// <see cref="TransitionToLowerCellSameLevel"/> uses <see cref="TransitionToLowerCell"/> on this cell,
		/// and returns <b>null</b> if the newly referenced cell is not from the same item level.
		/// </para>
		/// <para>
		/// Returns <b>null</b> if no <see cref="CellClass"/> object is available.
		/// </para>
		/// </remarks>
		internal override CellBaseClass TransitionToLowerCellSameLevel {
			get {
				ItemClass item = OwningItem.Next;
				if(item == null) {
					return null;
				}
				if(item.Level != OwningItem.Level) {
					return null;
				}
				return item.Cells[ColumnIndex];
			}
		}
		/// <summary>
		/// The display column following the cell in display.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Returns <b>null</b> if no next displayed cell is available, or if the next
		/// displayed cell is in a different pane.
		/// </para>
		/// </remarks>
		internal override CellBaseClass TransitionToNextCell {
			get {
				// Horizontal transitions stop at the end of the displayed order and at the
				// splitter, so they never cross panes.
				if(ColumnIndex >= OwningControl.Columns.Count) {
					return null;
				}
				ColumnClass col = OwningControl.Columns[ColumnIndex];
				if(col.IsLastDisplayedInLeftPane || col.IsLastDisplayed) {
					return null;
				}
				return NextDisplayed;
			}
		}
		/// <summary>
		/// The display column preceding the cell in display.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Returns <b>null</b> if no previous displayed cell is available, or if the previous
		/// displayed cell is in a different pane.
		/// </para>
		/// </remarks>
		internal override CellBaseClass TransitionToPreviousCell {
			get {
				if(ColumnIndex >= OwningControl.Columns.Count) {
					return null;
				}
				ColumnClass col = OwningControl.Columns[ColumnIndex];
				if(col.IsFirstDisplayed || col.IsFirstDisplayedInRightPane) {
					return null;
				}
				return PreviousDisplayed;
			}
		}

		/// <summary>
		/// The following adjacent cell if the current cell merges into that cell.
		/// </summary>
		/// <remarks>
		/// Note that the next subordinate cell is a substantially different
		/// cell than the cell represented by <see cref="NextDisplayed"/>.
		/// </remarks>
		[Description("The following adjacent cell if the current cell merges into that cell.")]
		[Browsable(false)]
		public CellClass NextSubordinateCell {
			get {
				return (CellClass)base.NextSubordinateCell;
			}
		}
		/// <summary>
		/// The cell below if the current cell merges into that cell.
		/// </summary>
		[Browsable(false)]
		[Description("The cell below if the current cell merges into that cell.")]
		public CellClass LowerSubordinateCell {
			get {
				return (CellClass)base.LowerSubordinateCell;
			}
		}
		/// <summary>
		/// The main cell, if the current cell is part of the main cell due to cell merging.
		/// </summary>
		[Description("The main cell, if the current cell is part of the main cell due to cell merging.")]
		[Browsable(false)]
		public CellClass MainCell {
			get {
				return (CellClass)base.MainCell;
			}
		}
		/// <summary>
		/// The next main cell below the current cell.
		/// </summary>
		[Browsable(false)]
		[Description("The next main cell below the current cell.")]
		public CellClass LowerMainCell {
			get {
				return (CellClass)base.LowerMainCell;
			}
		}
		/// <summary>
		/// The next main cell above the current cell.
		/// </summary>
		[Description("The next main cell above the current cell.")]
		[Browsable(false)]
		public CellClass UpperMainCell {
			get {
				return (CellClass)base.UpperMainCell;
			}
		}
		/// <summary>
		/// The next main cell following the current cell.
		/// </summary>
		/// <remarks>
		/// Note that the next main cell is a substantially different
		/// cell than the cell represented by <see cref="NextSubordinateCell"/>.
		/// </remarks>
		[Browsable(false)]
		[Description("The next main cell following the current cell.")]
		public CellClass NextMainCell {
			// The base search stops at the pane edge. From the left pane with a visible splitter,
			// the search continues at the right pane's first displayed cell, or at its main cell
			// if that cell is merged.
			get {
				CellClass cMain = (CellClass)base.NextMainCell;
				if(cMain == null) {
					if(InLeftPane && OwningControl.Splitter.Visible) {
						cMain = OwningItem.Cells[OwningControl.Splitter.Right.FirstDisplayedIndex];
						CellClass cMainMore = cMain.MainCell;
						if(cMainMore != null) {
							cMain = cMainMore;
						}
					}
				}
				return cMain;
			}
		}
		/// <summary>
		/// The next main cell preceding the current cell.
		/// </summary>
		/// <remarks>
		/// Note that the next main cell is a substantially different
		/// cell than the cell represented by <see cref="NextSubordinateCell"/>.
		/// </remarks>
		[Browsable(false)]
		[Description("The next main cell preceding the current cell.")]
		public CellClass PreviousMainCell {
			// Mirror of NextMainCell: from the right pane, the search continues at the left pane's
			// last displayed cell, or at its main cell.
			get {
				CellClass cMain = (CellClass)base.PreviousMainCell;
				if(cMain == null) {
					if(!InLeftPane && OwningControl.Splitter.Visible) {
						cMain = OwningItem.Cells[OwningControl.Splitter.Left.LastDisplayedIndex];
						CellClass cMainMore = cMain.MainCell;
						if(cMainMore != null) {
							cMain = cMainMore;
						}
					}
				}
				return cMain;
			}
		}
		internal bool Fake {
			get {
				return m_fFake;
			}
		}
		/// <summary>
		/// The window is picked by location and pane: a column index below the left pane's Columns
		/// value means the left window.
		/// </summary>
		internal ItemsControlClass ContainingWindow {
			get {
				bool fLeft = ColumnIndex < OwningControl.Splitter.Left.Columns;
				switch(OwningItem.UsageLocation) {
					case UsageLocationEnum.footer:
						if(fLeft) {
							return OwningControl.m_FooterLeft;
						}
						else {
							return OwningControl.m_FooterRight;
						}
					case UsageLocationEnum.header:
						if(fLeft) {
							return OwningControl.m_HeaderLeft;
						}
						else {
							return OwningControl.m_HeaderRight;
						}
					case UsageLocationEnum.items:
					default:
						if(fLeft) {
							return OwningControl.m_CoreLeft;
						}
						else {
							return OwningControl.m_CoreRight;
						}
				}
			}
		}

		/// <summary>
		/// Indicates whether this cell is the last displayed cell with a width greater than 0 in the left pane.
		/// </summary>
		[Description("Indicates whether this cell is the last displayed cell with a width greater than 0 in the left pane.")]
		[Browsable(false)]
		public bool IsLastDisplayedAndVisibleInLeftPane {
			get {
				return ColumnIndex == OwningControl.Splitter.Left.LastDisplayedAndVisibleIndex;
			}
		}
		/// <summary>
		/// Indicates whether this cell is the last displayed cell with a width greater than 0 in the right pane.
		/// </summary>
		[Description("Indicates whether this cell is the last displayed cell with a width greater than 0 in the right pane.")]
		[Browsable(false)]
		public bool IsLastDisplayedAndVisible {
			get {
				return ColumnIndex == OwningControl.Columns.LastDisplayedAndVisibleIndex;
			}
		}
		/// <summary>
		/// Indicates whether this cell is the first displayed cell with a width greater than 0 in the left pane.
		/// </summary>
		[Browsable(false)]
		[Description("Indicates whether this cell is the first displayed cell with a width greater than 0 in the left pane.")]
		public bool IsFirstDisplayedAndVisible {
			get {
				return ColumnIndex == OwningControl.Columns.FirstDisplayedAndVisibleIndex;
			}
		}
		/// <summary>
		/// Indicates whether this cell is the first displayed cell with a width greater than 0 in the right pane.
		/// </summary>
		[Description("Indicates whether this cell is the first displayed cell with a width greater than 0 in the right pane.")]
		[Browsable(false)]
		public bool IsFirstDisplayedAndVisibleInRightPane {
			get {
				return ColumnIndex == OwningControl.Splitter.Right.FirstDisplayedAndVisibleIndex;
			}
		}
		/// <summary>
		/// The display position of the column containing this cell (the column's Position property).
		/// </summary>
		[Description("The display position of the column containing this cell (the column's Position property).")]
		[Browsable(false)]
		public int Position {
			get {
				return OwningControl.Columns[ColumnIndex].Position;
			}
		}
		/// <summary>
		/// Headers, footers and items each use their own parts renderer on the owning control.
		/// </summary>
		internal Alnonix.Controls.PartsRenderingClass PartsRendering {
			get {
				switch(OwningItem.UsageLocation) {
					case UsageLocationEnum.footer:
						return OwningControl.m_FooterRendering;
					case UsageLocationEnum.header:
						return OwningControl.m_HeaderRendering;
					case UsageLocationEnum.items:
					default:
						return OwningControl.m_CellRendering;
				}
			}
		}
		/// <summary>
		/// Indicates whether column reordering using a header or footer is currently taking place.
		/// </summary>
		[Description("Indicates whether column reordering using a header or footer is currently taking place.")]
		[Browsable(false)]
		static public bool IsReordering {
			// True between Reorder_Start and Reorder_End, because only that span keeps the drag
			// image alive.
			get {
				return m_ReorderImage != null;
			}
		}
		#endregion

		#region Copy

		/// <summary>
		/// The base copy runs first, then the cell-specific flags. Column index, selection and fake
		/// state are not copied.
		/// </summary>
		static internal void CopyCell(CellClass oldCell, CellClass newCell) {
			CellBaseClass.CopyCell(oldCell, newCell);
			newCell.m_EditIgnore = oldCell.m_EditIgnore;
			newCell.m_WidthIgnore = oldCell.m_WidthIgnore;
			newCell.m_GridLines = oldCell.m_GridLines;
		}

		#endregion

	}
}
