/*
 * Handles the tree's drag-and-drop feedback, its hover tooltips and scroll tips, and the raising
 * of selection, layout and cell-editing events. During a drag, OnDragOver picks a drop target from
 * the cell under the pointer. It restarts a self-stopping hover timer whenever the pointer moves,
 * so a resting pointer expands the item beneath it, and it starts auto-scrolling near the top or
 * bottom edge; OnDragDrop stops both. A mouse-move timer calls ShowTooltip, which remembers the
 * last object it handled in m_LastToolTipCell, so repeated ticks over the same cell do no new
 * work. While a cell editor is open, a message filter sees mouse-button messages before they are
 * dispatched and, through EditClickOutside, lets handlers decide whether a click outside the
 * editor ends editing; selection, focus and header/footer height notifications are silenced while
 * m_fSuppressSelectionChangeEvent is non-zero.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
    /// <summary>
    /// The SftTree class represents the SftTree/NET control, a multi-column tree control for Windows Forms.
    /// </summary>
    public partial class SftTree : AlnonixUserControl, System.ComponentModel.ISupportInitialize, Alnonix.Controls.IOwnerControl, IOwningControl
    {
        #region private SftTree support classes

        /// <summary>
        /// PreFilterMessage returns true to discard a message and false to let it go on. It reads
        /// m_EditControl, m_EditTree, m_EditCell and m_fDontKillEditControl without an instance, so
        /// these are static members of SftTree shared by every tree, and only one cell-edit session
        /// is tracked at a time.
        /// </summary>
        [ SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.UnmanagedCode) ]
        internal class SftTreeMessageFilter : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                // All three guards let every message pass: no editor is open, no tree owns the
                // edit, or m_fDontKillEditControl is above zero, which suspends click-outside
                // handling for as long as it stays positive.
                if (m_EditControl == null) {
                    return false;
                }
                if (m_EditTree == null) {
                    return false;
                }
                if (m_fDontKillEditControl > 0) {
                    return false;
                }
                // Only button-down and double-click messages count as clicks, for all five
                // buttons, in both the client and non-client areas. Button-up, mouse moves and
                // every other message pass through untouched.
                switch (m.Msg)
                {
                    case NativeMethods.WM_LBUTTONDOWN:
                    case NativeMethods.WM_LBUTTONDBLCLK:
                    case NativeMethods.WM_MBUTTONDOWN:
                    case NativeMethods.WM_MBUTTONDBLCLK:
                    case NativeMethods.WM_RBUTTONDOWN:
                    case NativeMethods.WM_RBUTTONDBLCLK:
                    case NativeMethods.WM_XBUTTONDOWN:
                    case NativeMethods.WM_XBUTTONDBLCLK:
                    case NativeMethods.WM_NCLBUTTONDOWN:
                    case NativeMethods.WM_NCLBUTTONDBLCLK:
                    case NativeMethods.WM_NCMBUTTONDOWN:
                    case NativeMethods.WM_NCMBUTTONDBLCLK:
                    case NativeMethods.WM_NCRBUTTONDOWN:
                    case NativeMethods.WM_NCRBUTTONDBLCLK:
                    case NativeMethods.WM_NCXBUTTONDOWN:
                    case NativeMethods.WM_NCXBUTTONDBLCLK:
                        // A click on the editor itself or on any of its child windows is a click
                        // inside the editor, so it passes through normally.
                        if (m_EditControl.Handle == m.HWnd) return false;
                        if (NativeMethods.IsChild(m_EditControl.Handle, m.HWnd)) return false;
                        // ComboLBox is the Windows class of a combo box's drop-down list and
                        // SysMonthCal32 that of a month calendar. These pop-ups are not children
                        // of the editor, so without these checks, picking from an editor's
                        // drop-down would count as clicking outside.
                        String Cls = NativeMethods.GetClassName(m.HWnd);
                        if (Cls == "ComboLBox" ) return false;
                        if (Cls == "SysMonthCal32" ) return false;
                        // Handlers receive the edited item and cell, the editor, the clicked
                        // window's class name and the raw message. If EndEditing is false after
                        // they run, the click passes on and the editor stays open.
                        EditClickOutsideEventArgs EventArgs = new EditClickOutsideEventArgs(m_EditCell.OwningItem, m_EditCell, m_EditControl, Cls, m);
                        m_EditTree.CallEditClickOutside(EventArgs);
                        if (! EventArgs.EndEditing) return false;
                        // EndEdit is called with (true, false). If the editor is gone afterwards,
                        // the click is let through so it also acts on whatever was clicked; if
                        // m_EditControl is still set, the click is consumed.
                        m_EditTree.EndEdit(true, false);
                        if (m_EditControl != null) return true;
                        return false;
                    default:
                        return false;
                }
            }
        }

        #endregion

        #region SftTree control events

        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.CheckBoxClicked"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the CheckBoxClicked event.") ]
        public delegate void CheckBoxEventHandler(object sender, PartEventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.ColumnReordered"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the ColumnReordered event.") ]
        public delegate void ColumnReorderedEventHandler(object sender, ColumnReorderedEventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.ColumnResized"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the ColumnResized event.") ]
        public delegate void ColumnResizedEventHandler(object sender, ColumnResizedEventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.DragDetected"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the DragDetected event.") ]
        public delegate void DragDetectedEventHandler(object sender, DragDetectedEventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.EditAllowed"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the EditAllowed event.") ]
        public delegate void EditAllowedEventHandler(object sender, EditAllowedEventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.EditClickOutside"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the EditClickOutside event.") ]
        public delegate void EditClickOutsideEventHandler(object sender, EditClickOutsideEventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.EditEnded"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the EditEnded event.") ]
        public delegate void EditEndedEventHandler(object sender, EditEndedEventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.EditSetup"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the EditSetup event.") ]
        public delegate void EditSetupEventHandler(object sender, EditSetupEventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.EditValidate"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the EditValidate event.") ]
        public delegate void EditValidateEventHandler(object sender, EditValidateEventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.FocusObjectChanged"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the FocusObjectChanged event.") ]
        public delegate void FocusObjectChangedEventHandler(object sender, System.EventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.FooterClicked"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the FooterClicked event.") ]
        public delegate void FooterClickedEventHandler(object sender, FooterClickedEventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.FooterDoubleClicked"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the FooterDoubleClicked event.") ]
        public delegate void FooterDoubleClickedEventHandler(object sender, FooterClickedEventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.FooterHeightChanged"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the FooterHeightChanged event.") ]
        public delegate void FooterHeightChangedEventHandler(object sender, System.EventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.HeaderClicked"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the HeaderClicked event.") ]
        public delegate void HeaderClickedEventHandler(object sender, HeaderClickedEventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.HeaderDoubleClicked"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the HeaderDoubleClicked event.") ]
        public delegate void HeaderDoubleClickedEventHandler(object sender, HeaderClickedEventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.HeaderHeightChanged"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the HeaderHeightChanged event.") ]
        public delegate void HeaderHeightChangedEventHandler(object sender, System.EventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.HorizontalOffsetChanged"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the HorizontalOffsetChanged event.") ]
        public delegate void HorizontalOffsetChangedEventHandler(object sender, HorizontalOffsetChangedEventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.ItemClick"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the ItemClick event.") ]
        public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.ItemCollapsed"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the ItemCollapsed event.") ]
        public delegate void ItemCollapsedEventHandler(object sender, ItemCollapsedEventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.ItemDoubleClick"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the ItemDoubleClick event.") ]
        public delegate void ItemDoubleClickEventHandler(object sender, ItemClickEventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.ItemExpanded"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the ItemExpanded event.") ]
        public delegate void ItemExpandedEventHandler(object sender, ItemExpandedEventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.ItemReleased"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the ItemReleased event.") ]
        public delegate void ItemReleasedEventHandler(object sender, ItemClickEventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.ItemRemoved"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the ItemRemoved event.") ]
        public delegate void ItemRemovedEventHandler(object sender, ItemRemovedEventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.RadioButtonClicked"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the RadioButtonClicked event.") ]
        public delegate void RadioButtonEventHandler(object sender, PartEventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.SelectionChanged"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the SelectionChanged event.") ]
        public delegate void SelectionChangedEventHandler(object sender, System.EventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.ShowScrollTip"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the ShowScrollTip event.") ]
        public delegate void ShowScrollTipEventHandler(object sender, ToolTipEventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.ShowToolTip"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the ShowToolTip event.") ]
        public delegate void ShowToolTipEventHandler(object sender, ToolTipEventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.SplitterOffsetChanged"/> event.
        /// </summary>
        [ Description("Represents the method that will handle the SplitterOffsetChanged event.") ]
        public delegate void SplitterOffsetChangedEventHandler(object sender, System.EventArgs e);
        /// <summary>
        /// Represents the method that will handle the <see cref="SftTree.TopItemChanged"/> event.
        /// </summary>
        [
        Description("Represents the method that will handle the TopItemChanged event.")
        ]
        public delegate void TopItemChangedEventHandler(object sender, System.EventArgs e);

#endregion

        #region SftTree local methods

        /// <summary>
        /// Tick handler of the drag hover timer. It is static and finds its tree through the
        /// timer's Tag, so that Tag must hold the owning SftTree. Stopping the timer first makes
        /// each start produce at most one expansion; OnDragOver starts it again only when the
        /// pointer moves.
        /// </summary>
        private static void DragDropHoverTimerEventProcessor(object myObject, System.EventArgs e)
        {
            System.Windows.Forms.Timer myTimer = (System.Windows.Forms.Timer) myObject;
            SftTree SF = (SftTree) myTimer.Tag;
            SF.m_DragDropHoverTimer.Stop();
            // Uses the point stored by OnDragOver rather than the current cursor position, so the
            // expansion applies where the pointer last rested during the drag.
            CellClass HoverCell = SF.CellFromPoint(SF.m_DragDropPoint, false);
            if (HoverCell == null) return;
            // AutoExpandArea limits where resting expands. FirstColumn needs the first displayed
            // and visible column, HierarchyColumn needs a column that shows the hierarchy, and
            // AllColumns accepts any cell.
            switch (SF.AutoExpandArea)
            {
                case AutoExpandAreaEnum.FirstColumn:
                    if (HoverCell.ColumnIndex != SF.Columns.FirstDisplayedAndVisibleIndex) return;
                    break;
                case AutoExpandAreaEnum.HierarchyColumn:
                    if (! SF.Columns[HoverCell.ColumnIndex].ShowHierarchy) return;
                    break;
                case AutoExpandAreaEnum.AllColumns:
                    break;
            }
            ItemClass HoverItem = HoverCell.OwningItem;
            // Only a collapsed item that has children is expanded, using
            // ExpandStyleEnum.DirectOnly; leaf items and items that are already expanded are left
            // alone.
            if (HoverItem.HasChildren && (! HoverItem.Expanded))
            {
                HoverItem.Expand(ExpandStyleEnum.DirectOnly);
            }
        }

        /// <summary>
        /// Raises the <see cref="System.Windows.Forms.Control.DragOver">DragOver</see> event.
        /// </summary>
        [
        Description("Raises the DragOver event.")
        ]
        protected override void OnDragOver(DragEventArgs drgEvent)
        {
            // DragEventArgs carries screen coordinates, so they are converted to client
            // coordinates before hit-testing and before being compared with the stored hover
            // point.
            Point MyDragToPoint = this.PointToClient(new Point(drgEvent.X, drgEvent.Y));
            ItemClass DropTargetItem = null;
            CellClass HoverCell = CellFromPoint(MyDragToPoint, true);
            UsageLocationEnum UsageLocation = UsageLocationEnum.items;
            // With no cell under the pointer, UsageLocation keeps its items default but
            // DropTargetItem stays null, so the last branch below clears the drop target.
            if (HoverCell != null)
            {
                DropTargetItem = HoverCell.OwningItem;
                UsageLocation = DropTargetItem.UsageLocation;
            }
            // In the item area the whole item becomes the drop target, while header and footer
            // cells are targeted as the single cell. For example, dragging over a footer cell
            // passes that CellClass to SetDropTarget rather than its footer item.
            if ((UsageLocation == UsageLocationEnum.items) && (DropTargetItem != null))
            {
                this.SetDropTarget(DropTargetItem, false);
            }
            else if (HoverCell != null)
            {
                this.SetDropTarget(HoverCell, false);
            }
            else
            {
                this.SetDropTarget(null, false);
            }
            // With no target, the effect is set to None before handlers run, so a DragOver handler
            // starts from None and can still choose another effect.
            if (DropTarget == null)
            {
                drgEvent.Effect = DragDropEffects.None;
            }
            // The HandleCancel is created before DragOver is raised and checked after it. If it
            // reports Cancelled, hover expansion and auto-scrolling are stopped and the rest of
            // the method is skipped.
            HandleCancel Cancelled = new HandleCancel(this);
            base.OnDragOver(drgEvent);
            if (Cancelled.Cancelled)
            {
                m_DragDropHoverTimer.Stop();
                AutoScrollOff();
                return;
            }
            // The hover timer runs only while the drop is accepted and AutoExpandDragDrop is set.
            // Because it is restarted only when the point changes, repeated DragOver calls at the
            // same spot let it run out, so the item under a resting pointer expands after one
            // timer interval.
            if ((drgEvent.Effect != DragDropEffects.None) && this.AutoExpandDragDrop)
            {
                if (MyDragToPoint != m_DragDropPoint)
                {
                    m_DragDropHoverTimer.Stop();
                    m_DragDropPoint = MyDragToPoint;
                    m_DragDropHoverTimer.Start();
                }
            }
            else
            {
                m_DragDropHoverTimer.Stop();
            }
            // Inflate with a negative height shrinks the pane rectangle by AutoVScrollMargin at
            // the top and at the bottom, leaving scroll zones at both edges. For example, Y 20,
            // height 200 and margin 10 give Y 30 and Bottom 210: a pointer at y 25 scrolls up, one
            // at y 210 scrolls down, and anything in between gives None.
            Rectangle TreeDisplayArea = this.CombinedPanes;
            TreeDisplayArea.Inflate(0, - this.OwningControl.Dimensions.AutoVScrollMargin);
            AutoScrollDirectionEnum AutoScrollDirection = AutoScrollDirectionEnum.None;
            if (MyDragToPoint.Y < TreeDisplayArea.Y)
            {
                AutoScrollDirection |= AutoScrollDirectionEnum.Up;
            }
            else if (MyDragToPoint.Y >= TreeDisplayArea.Bottom)
            {
                AutoScrollDirection |= AutoScrollDirectionEnum.Down;
            }
            // AutoScrollStart is called on every DragOver, including with None when the pointer is
            // in neither zone.
            AutoScrollStart(AutoScrollDirection, false);
        }

        /// <summary>
        /// Raises the <see cref="System.Windows.Forms.Control.DragDrop">DragDrop</see> event.
        /// </summary>
        [
        Description("Raises the DragDrop event.")
        ]
        protected override void OnDragDrop(DragEventArgs drgEvent)
        {
            // Hover expansion and auto-scrolling stop before DragDrop handlers run, so nothing
            // expands or scrolls while the drop is processed. DropTarget is cleared only after the
            // handlers, so they can still read it.
            m_DragDropHoverTimer.Stop();
            AutoScrollOff();
            base.OnDragDrop(drgEvent);
            this.DropTarget = null;
        }

        /// <summary>
        /// Raises the <see cref="System.Windows.Forms.Control.GiveFeedback">GiveFeedback</see> event.
        /// </summary>
        [
        Description("Raises the GiveFeedback event.")
        ]
        protected override void OnGiveFeedback(GiveFeedbackEventArgs gfbEvent)
        {
            base.OnGiveFeedback (gfbEvent);
        }

        /// <summary>
        /// Raises the <see cref="SftTree.SelectionChanged"/> event.
        /// </summary>
        [
        Description("Raises the SelectionChanged event.")
        ]
        protected virtual void OnSelectionChanged(EventArgs e)
        {
            // Subscribers are invoked only here, so an override must call the base method for them
            // to be notified.
            if (m_SelectionChangedHandler != null)
            {
                m_SelectionChangedHandler(this, e);
            }
        }

        /// <summary>
        /// Internal entry point for selection changes; the event is skipped while
        /// m_fSuppressSelectionChangeEvent is non-zero.
        /// </summary>
        internal void CallSelectionChanged(EventArgs e)
        {
            if (m_fSuppressSelectionChangeEvent == 0)
            {
                this.OnSelectionChanged(e);
            }
        }

        /// <summary>
        /// Raises the <see cref="SftTree.FocusObjectChanged"/> event.
        /// </summary>
        [
        Description("Raises the FocusObjectChanged event.")
        ]
        protected virtual void OnFocusObjectChanged(EventArgs e)
        {
            if (m_FocusObjectChangedHandler != null)
            {
                m_FocusObjectChangedHandler(this, e);
            }
        }

        internal void CallFocusObjectChanged(EventArgs e)
        {
            // Uses the same suppression counter as selection changes, so suppressing selection
            // notifications also suppresses focus-object notifications.
            if (m_fSuppressSelectionChangeEvent == 0)
            {
                this.OnFocusObjectChanged(e);
            }
        }

        /// <summary>
        /// Raises the <see cref="SftTree.HeaderHeightChanged"/> event.
        /// </summary>
        [
        Description("Raises the HeaderHeightChanged event.")
        ]
        protected virtual void OnHeaderHeightChanged(EventArgs e)
        {
            if (m_HeaderHeightChangedHandler != null)
            {
                m_HeaderHeightChangedHandler(this, e);
            }
        }

        internal void CallHeaderHeightChanged(EventArgs e)
        {
            // Header height notifications are gated by the same m_fSuppressSelectionChangeEvent
            // counter.
            if (m_fSuppressSelectionChangeEvent == 0)
            {
                this.OnHeaderHeightChanged(e);
            }
        }

        /// <summary>
        /// Raises the <see cref="SftTree.FooterHeightChanged"/> event.
        /// </summary>
        [
        Description("Raises the FooterHeightChanged event.")
        ]
        protected virtual void OnFooterHeightChanged(EventArgs e)
        {
            if (m_FooterHeightChangedHandler != null)
            {
                m_FooterHeightChangedHandler(this, e);
            }
        }

        internal void CallFooterHeightChanged(EventArgs e)
        {
            // Footer height notifications are gated by the same counter as selection, focus and
            // header height.
            if (m_fSuppressSelectionChangeEvent == 0)
            {
                this.OnFooterHeightChanged(e);
            }
        }

        /// <summary>
        /// Shows, keeps or hides the tooltip for the object under the mouse, and returns true when
        /// a tooltip counts as shown for it. The hover object is reduced to a cell or row header,
        /// and its item's area and column decide whether tooltips are enabled. The ShowToolTip
        /// event may change the text, and for the Standard style the measured size against the
        /// visible rectangle decides whether a tooltip is needed.
        /// </summary>
        private bool ShowTooltip()
        {
            // When nothing is hovered, the last object is also forgotten, so re-entering the same
            // cell evaluates it again.
            Object HoverObject = HoverState.HoverObject;
            if (HoverObject == null)
            {
                this.HideToolTip(true);
                return false;
            }
            // No tooltip is shown during cell editing, column reordering or while a scroll tip is
            // up. These cases return false without hiding; UpdateToolTip hides the tooltip
            // afterwards.
            if (this.IsEditingActive)
            {
                return false;
            }
            if (CellClass.IsReordering)
            {
                return false;
            }
            if (ScrollTip.HaveToolTip)
            {
                return false;
            }
            ItemClass ReactToItem = null;
            CellBaseClass ReactToObject = null;
            int ColumnIndex = -1;
            // A hovered part resolves to the cell or row header that owns it. An owner of any
            // other type leaves ReactToObject null, and the tooltip is hidden.
            if (HoverObject is GenericPartClass)
            {
                GenericPartClass Part = HoverObject as GenericPartClass;
                if (Part != null)
                {
                    Object PartOwner = Part.PartOwner;
                    if (PartOwner != null)
                    {
                        ReactToObject = PartOwner as CellBaseClass;
                    }
                }
            }
            else if (HoverObject is CellBaseClass)
            {
                ReactToObject = HoverObject as CellBaseClass;
            }
            if (ReactToObject == null)
            {
                this.HideToolTip(true);
                return false;
            }
            // A cell supplies its item and column index. A row header supplies its item and leaves
            // ColumnIndex at -1, which later selects RowHeaders.ShowToolTips.
            if (ReactToObject is CellClass)
            {
                CellClass Cell = ReactToObject as CellClass;
                ReactToItem = Cell.OwningItem;
                ColumnIndex = Cell.ColumnIndex;
            }
            else if (ReactToObject is RowHeaderClass)
            {
                RowHeaderClass RowHeader = ReactToObject as RowHeaderClass;
                ReactToItem = RowHeader.OwningItem;
            }
            if (ReactToItem == null)
            {
                this.HideToolTip(true);
                return false;
            }
            // For the same object as last time, the call reports success without measuring again
            // or raising ShowToolTip again. The object is recorded before the checks below and
            // HideToolTip(false) keeps it, so an object whose tooltip is disabled or not needed is
            // not looked at again until the mouse moves to another object or leaves.
            if (m_LastToolTipCell == ReactToObject)
            {
                return true;
            }
            m_LastToolTipCell = ReactToObject;
            bool ShowUsedToolTips = false;
            // Each area has its own switch: item cells use their column's ShowToolTips, row
            // headers use RowHeaders.ShowToolTips, and header and footer rows use Headers and
            // Footers.
            switch (ReactToItem.UsageLocation)
            {
                case UsageLocationEnum.items:
                    if (ColumnIndex < 0)
                    {
                        ShowUsedToolTips = this.RowHeaders.ShowToolTips;
                    }
                    else
                    {
                        ShowUsedToolTips = this.Columns[ColumnIndex].ShowToolTips;
                    }
                    break;
                case UsageLocationEnum.header:
                    ShowUsedToolTips = this.Headers.ShowToolTips;
                    break;
                case UsageLocationEnum.footer:
                    ShowUsedToolTips = this.Footers.ShowToolTips;
                    break;
            }
            if (! ShowUsedToolTips)
            {
                HideToolTip(false);
                return false;
            }
            // The args start with the control's tooltip style, title and icon and the object's own
            // text. A ShowToolTip handler may change them, and an empty text means no tooltip.
            ToolTipEventArgs EventArgs = new ToolTipEventArgs(ReactToObject as CellClass, ReactToObject as RowHeaderClass, 
                                                              ReactToItem.UsageLocation, this.ToolTip.Style, 
                                                              m_ToolTip.ToolTipTitle, m_ToolTip.ToolTipIcon, ReactToObject.Text);
            if (m_ShowToolTipHandler != null)
            {
                m_ShowToolTipHandler(this, EventArgs);
            }
            if (EventArgs.ToolTipText == "")
            {
                HideToolTip(false);
                return false;
            }
            // The object's best size is measured with a Graphics for the desktop window, passing
            // Int32.MaxValue as the limit to BestDimensions; the Graphics is disposed at once.
            Graphics Grfx = Graphics.FromHwnd(NativeMethods.GetDesktopWindow());
            Size ToolTipSize = ReactToObject.BestDimensions(Grfx, Int32.MaxValue);
            Grfx.Dispose();
            // An empty rectangle from GetDimensions means the object has no on-screen area to
            // cover, so the tooltip is hidden.
            Rectangle TooltipRectangle = GetDimensions(ReactToObject);
            if (TooltipRectangle.IsEmpty)
            {
                HideToolTip(false);
                return false;
            }
            int BottomAdjust = 0;
            int RightAdjust = 0;
            CellClass LocalCell = ReactToObject as CellClass;
            // For item-area cells, grid lines are resolved from cell to column to control, with
            // each Default deferring to the next level. Horizontal or Both sets BottomAdjust to 1.
            // Vertical or Both sets RightAdjust to 1, unless the cell is last in the left pane
            // while the splitter is visible, or it is the last displayed cell and the last column
            // is open-ended. These one-pixel amounts are taken off the size used to place a
            // Standard tooltip.
            if ((LocalCell != null) && (LocalCell.OwningItem.UsageLocation == UsageLocationEnum.items))
            {
                GridLinesOptStyleEnum GridLinesStyle = LocalCell.GridLines;
                if (GridLinesStyle == GridLinesOptStyleEnum.Default)
                {
                    GridLinesStyle = this.Columns[LocalCell.ColumnIndex].GridLines;
                }
                if (GridLinesStyle == GridLinesOptStyleEnum.Default)
                {
                    GridLinesStyle = (GridLinesOptStyleEnum) this.GridLines;
                }
                switch(GridLinesStyle)
                {
                    case GridLinesOptStyleEnum.Horizontal:
                    case GridLinesOptStyleEnum.Both:
                        BottomAdjust = 1;
                        break;
                    default:
                        break;
                }
                if ((GridLinesStyle == GridLinesOptStyleEnum.Vertical) || (GridLinesStyle == GridLinesOptStyleEnum.Both))
                {
                    if ((! Splitter.Visible) || (! LocalCell.IsLastDisplayedAndVisibleInLeftPane))
                    {
                        if ((! Columns.LastOpenended) || (! LocalCell.IsLastDisplayedAndVisible))
                        {
                            RightAdjust = 1;
                        }
                    }
                }
            }
            // In a column that shows the hierarchy, the cell's OverheadWidth is subtracted from
            // the measured width. Both the fit test and the tooltip size then use the width
            // without that overhead.
            if ((ReactToItem.UsageLocation == UsageLocationEnum.items) && (ColumnIndex >= 0))
            {
                if (this.Columns[ColumnIndex].ShowHierarchy)
                {
                    CellClass MainTreeCell = (CellClass) ReactToObject;
                    ToolTipSize.Width -= MainTreeCell.OverheadWidth;
                }
            }
            // Any style other than Balloon or Standard falls through to the hide at the end.
            switch (EventArgs.ToolTipStyle)
            {
                case ToolTipAppearanceEnum.Balloon:
                    // A Balloon tip is placed at the cursor, converted to client and back to
                    // screen coordinates. It is shown whenever tooltips are enabled and the text
                    // is non-empty, whether or not the text fits and whether or not the object has
                    // parts.
                    Point Upper = Cursor.Position;
                    Upper = PointToClient(Upper);
                    m_ToolTip.Show(ReactToObject, 
                                   PointToScreen(Upper), 
                                   ToolTipSize, 
                                   ToolTipSize, 
                                   RectangleToScreen(TooltipRectangle),
                                   ToolTipAppearanceEnum.Balloon, 
                                   EventArgs.ToolTipIcon, 
                                   EventArgs.ToolTipTitle, 
                                   EventArgs.ToolTipText);
                    return true;
                case ToolTipAppearanceEnum.Standard:
                    // The target rectangle is clipped to the pane that holds the object, and row
                    // headers always use the left pane. The fit test therefore compares against
                    // only the visible part of a cell cut by the splitter.
                    Rectangle SplitTooltipRectangle = TooltipRectangle;
                    CellClass SftCell = ReactToObject as CellClass;
                    RowHeaderClass SftRowHeader = ReactToObject as RowHeaderClass;
                    if (SftCell != null)
                    {
                        if (SftCell.InLeftPane)
                        {
                            SplitTooltipRectangle.Intersect(this.Splitter.Left.Area);
                        }
                        else
                        {
                            SplitTooltipRectangle.Intersect(this.Splitter.Right.Area);
                        }
                    }
                    else if (SftRowHeader != null)
                    {
                        SplitTooltipRectangle.Intersect(this.Splitter.Left.Area);
                    }
                    // A Standard tooltip needs an object with parts. It is shown only if
                    // ShowAlways is set or the measured size exceeds the clipped rectangle in
                    // width or height. For example, a size 120 wide in a cell clipped to 80 wide
                    // gets a tooltip, while one 60 wide does not unless ShowAlways is set.
                    if ((ReactToObject.Parts != null) && (ReactToObject.Parts.Count > 0))
                    {
                        if (this.ToolTip.ShowAlways || 
                            (ToolTipSize.Width > SplitTooltipRectangle.Width) || 
                            (ToolTipSize.Height > SplitTooltipRectangle.Height))
                        {
                            // The location height is the taller of the cell height and the
                            // measured height, each minus BottomAdjust, and ToolTipSize is raised
                            // to match. Example: cell height 18, measured height 15 and
                            // BottomAdjust 1 give a location height of 17 and a ToolTipSize height
                            // of 18. A measured height of 22 gives 21 and leaves 22.
                            Size TooltipLocationSize = Size.Empty;
                            TooltipLocationSize.Height = TooltipRectangle.Height - BottomAdjust;
                            TooltipLocationSize.Width = ToolTipSize.Width - RightAdjust;
                            if (TooltipLocationSize.Height < ToolTipSize.Height - BottomAdjust)
                            {
                                TooltipLocationSize.Height = ToolTipSize.Height - BottomAdjust;
                            }
                            if (TooltipLocationSize.Height > ToolTipSize.Height - BottomAdjust)
                            {
                                ToolTipSize.Height = TooltipLocationSize.Height + BottomAdjust;
                            }
                            if (TooltipLocationSize.Width > ToolTipSize.Width - RightAdjust)
                            {
                                ToolTipSize.Width = TooltipLocationSize.Width + RightAdjust;
                            }
                            // A Standard tip is anchored at the object's own top-left corner in
                            // screen coordinates, with no icon and an empty title. Its location
                            // width is the measured width less RightAdjust.
                            m_ToolTip.Show(ReactToObject, 
                                           PointToScreen(TooltipRectangle.Location), 
                                           TooltipLocationSize,
                                           ToolTipSize,
                                           RectangleToScreen(TooltipRectangle),
                                           ToolTipAppearanceEnum.Standard, ToolTipIcon.None, "", "");
                            return true;
                        }
                    }
                    break;
            }
            // Reached when a Standard tooltip is not needed or the style is not handled. The last
            // object is kept, so the same object is not evaluated again on the next tick.
            this.HideToolTip(false);
            return false;
        }

        /// <summary>
        /// Passing fForgetLast as true also clears m_LastToolTipCell, so the next ShowTooltip call
        /// evaluates the hovered object afresh even if it has not changed.
        /// </summary>
        private void HideToolTip(bool fForgetLast)
        {
            m_ToolTip.Hide();
            if (fForgetLast)
            {
                m_LastToolTipCell = null;
            }
        }

        /// <summary>
        /// Makes sure the tooltip is hidden whenever ShowTooltip reports false, including its early
        /// returns that do not hide it themselves.
        /// </summary>
        private void UpdateToolTip()
        {
            if (! ShowTooltip())
            {
                this.HideToolTip(false);
            }
        }

        /// <summary>
        /// Each tick of the mouse-move timer re-evaluates the tooltip. Because of
        /// m_LastToolTipCell, this returns almost at once while the hovered object is unchanged.
        /// </summary>
        private void HandleMouseMoveTimerEvent(object sender, System.EventArgs e)
        {
            UpdateToolTip();
        }

        /// <summary>
        /// Auto-expansion on hover outside drag-and-drop, active only when AutoExpandHover is set.
        /// Only cells, or parts owned by cells, are considered, and row headers are ignored. The
        /// area rule and the expansion match DragDropHoverTimerEventProcessor, except that the cell
        /// comes from the current hover state rather than a stored drag point.
        /// </summary>
        private void HandleMouseMoveHoverTimerEvent(object sender, System.EventArgs e)
        {
            if (! this.AutoExpandHover) return;
            Object HoverObject = HoverState.HoverObject;
            CellClass HoverCell = null;
            if (HoverObject == null) return;
            if (HoverObject is GenericPartClass)
            {
                GenericPartClass CurrentPart = (GenericPartClass) HoverObject;
                if (CurrentPart.PartOwner is CellClass)
                {
                    HoverCell = (CellClass) CurrentPart.PartOwner;
                }
            }
            else if (HoverObject is CellClass)
            {
                HoverCell = (CellClass) HoverObject;
            }
            else
            {
                return;
            }
            if (HoverCell == null) return;
            switch (this.AutoExpandArea)
            {
                case AutoExpandAreaEnum.FirstColumn:
                    if (HoverCell.ColumnIndex != Columns.FirstDisplayedAndVisibleIndex) return;
                    break;
                case AutoExpandAreaEnum.HierarchyColumn:
                    if (! Columns[HoverCell.ColumnIndex].ShowHierarchy) return;
                    break;
                case AutoExpandAreaEnum.AllColumns:
                    break;
            }
            ItemClass HoverItem = HoverCell.OwningItem;
            if (HoverItem.HasChildren && (! HoverItem.Expanded))
            {
                HoverItem.Expand(ExpandStyleEnum.DirectOnly);
            }
        }

        /// <summary>
        /// Shows the scroll tip beside the vertical scroll bar, with the first displayed cell's
        /// text of the current top item. It returns early when the bar is hidden, when there is no
        /// top item or first displayed cell, when the top item equals m_LastScrollTipItem, or when
        /// ScrollTip.ShowAlways is off.
        /// </summary>
        private void ShowScrolltip()
        {
            if (! m_sbVert.Visible) return;
            if (TopItem == null) return;
            if (TopItem == this.m_LastScrollTipItem) return;
            if (TopItem.FirstDisplayedCell == null) return;
            if (! this.ScrollTip.ShowAlways) return;
            String InitialText = TopItem.FirstDisplayedCell.Text;
            ToolTipEventArgs EventArgs = 
                new ToolTipEventArgs(TopItem.FirstDisplayedCell, null, 
                    TopItem.UsageLocation, this.ScrollTip.Style, 
                    this.ScrollTip.ToolTipTitle, this.ScrollTip.ToolTipIcon,
                    InitialText);
            // A ShowScrollTip handler may change the text, title or icon; an empty text hides the
            // scroll tip instead of showing it.
            if (m_ShowScrollTipHandler != null)
            {
                m_ShowScrollTipHandler(this, EventArgs);
            }
            if (EventArgs.ToolTipText == "")
            {
                this.HideScrollTip();
                return;
            }
            Point TooltipLocation;
            // The point is in the scroll bar's client coordinates: vertically centred, and two
            // thirds of the bar's width to its left or beyond its right edge. With a bar 17 wide
            // and 300 high, integer division gives 11, so Left uses (-11, 150) and otherwise (28,
            // 150), before converting to screen.
            if (m_ScrollTip.Position == PositionEnum.Left)
            {
                TooltipLocation = new Point(-m_sbVert.ClientRectangle.Width*2/3, m_sbVert.ClientRectangle.Height/2);
            }
            else
            {
                TooltipLocation = new Point(m_sbVert.ClientRectangle.Width+m_sbVert.ClientRectangle.Width*2/3, m_sbVert.ClientRectangle.Height/2);
            }
            TooltipLocation = m_sbVert.PointToScreen(TooltipLocation);
            m_ScrollTip.Show(TooltipLocation, this.ScrollTip.Style, EventArgs.ToolTipIcon, EventArgs.ToolTipTitle, EventArgs.ToolTipText);
        }

        private void HideScrollTip()
        {
            m_ScrollTip.Hide();
        }

#endregion

        #region SftTree cell editing events
        // Cell editing event declarations:

        /// <summary>
        /// Occurs to determine whether a cell can be reached for cell editing.
        /// </summary>
        [
        Category("Cell Editing"),
        Description("Occurs to determine whether a cell can be reached for cell editing.")
        ]
        public event EditAllowedEventHandler EditAllowed
        {
            // Synchronized makes each accessor lock the instance, so concurrent subscribe and
            // unsubscribe calls on this event are serialized. Every edit event below uses the same
            // pattern.
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_EditAllowedHandler += value;
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_EditAllowedHandler -= value;
            }
        }
    
        /// <summary>
        /// Raises the <see cref="SftTree.EditAllowed"/> event.
        /// </summary>
        [
        Description("Raises the EditAllowed event.")
        ]
        protected virtual void OnEditAllowed(EditAllowedEventArgs e)
        {
            // Subscribers run only through this method, so an override must call the base method
            // to keep them notified.
            if (m_EditAllowedHandler != null)
            {
                m_EditAllowedHandler(this, e);
            }
        }

        /// <summary>
        /// Unlike the selection and layout Call methods, the edit Call methods have no suppression
        /// counter; each call raises its event.
        /// </summary>
        internal void CallEditAllowed(EditAllowedEventArgs e)
        {
            this.OnEditAllowed(e);
        }

        /// <summary>
        /// Occurs when a cell is about to be edited and a control must be positioned over the cell for editing purposes.
        /// </summary>
        [
        Category("Cell Editing"),
        Description("Occurs when a cell is about to be edited and a control must be positioned over the cell for editing purposes.")
        ]
        public event EditSetupEventHandler EditSetup
        {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_EditSetupHandler += value;
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_EditSetupHandler -= value;
            }
        }
    
        /// <summary>
        /// Raises the <see cref="SftTree.EditSetup"/> event.
        /// </summary>
        [
        Description("Raises the EditSetup event.")
        ]
        protected virtual void OnEditSetup(EditSetupEventArgs e)
        {
            // Handlers run one after another inside this call, so the last one to set a value in
            // the args decides what the caller reads.
            if (m_EditSetupHandler != null)
            {
                m_EditSetupHandler(this, e);
            }
        }

        internal void CallEditSetup(EditSetupEventArgs e)
        {
            this.OnEditSetup(e);
        }

        /// <summary>
        /// Occurs when cell editing is about to end and the control used for cell editing can be destroyed.
        /// </summary>
        [
        Category("Cell Editing"),
        Description("Occurs when cell editing is about to end and the control used for cell editing can be destroyed.")
        ]
        public event EditEndedEventHandler EditEnded
        {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_EditEndedHandler += value;
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_EditEndedHandler -= value;
            }
        }
    
        /// <summary>
        /// Raises the <see cref="SftTree.EditEnded"/> event.
        /// </summary>
        [
        Description("Raises the EditEnded event.")
        ]
        protected virtual void OnEditEnded(EditEndedEventArgs e)
        {
            if (m_EditEndedHandler != null)
            {
                m_EditEndedHandler(this, e);
            }
        }

        /// <summary>
        /// Raised on every call, with no suppression check; the caller reads the args after all
        /// handlers have returned.
        /// </summary>
        internal void CallEditEnded(EditEndedEventArgs e)
        {
            this.OnEditEnded(e);
        }

        /// <summary>
        /// Occurs when cell editing is active and new contents need to be validated.
        /// </summary>
        [
        Category("Cell Editing"),
        Description("Occurs when cell editing is active and new contents need to be validated.")
        ]
        public event EditValidateEventHandler EditValidate
        {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_EditValidateHandler += value;
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_EditValidateHandler -= value;
            }
        }
    
        /// <summary>
        /// Raises the <see cref="SftTree.EditValidate"/> event.
        /// </summary>
        [
        Description("Raises the EditValidate event.")
        ]
        protected virtual void OnEditValidate(EditValidateEventArgs e)
        {
            if (m_EditValidateHandler != null)
            {
                m_EditValidateHandler(this, e);
            }
        }

        /// <summary>
        /// Validation handlers run synchronously inside this call, so any change they make to the
        /// args is visible to the caller as soon as it returns.
        /// </summary>
        internal void CallEditValidate(EditValidateEventArgs e)
        {
            this.OnEditValidate(e);
        }

        /// <summary>
        /// Occurs during cell editing when the user clicks a mouse button outside of the control used for cell editing.
        /// </summary>
        [
        Category("Cell Editing"),
        Description("Occurs during cell editing when the user clicks a mouse button outside of the control used for cell editing.")
        ]
        public event EditClickOutsideEventHandler EditClickOutside
        {
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_EditClickOutsideHandler += value;
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_EditClickOutsideHandler -= value;
            }
        }
    
        /// <summary>
        /// Raises the <see cref="SftTree.EditClickOutside"/> event.
        /// </summary>
        [
        Description("Raises the EditClickOutside event.")
        ]
        protected virtual void OnEditClickOutside(EditClickOutsideEventArgs e)
        {
            if (m_EditClickOutsideHandler != null)
            {
                m_EditClickOutsideHandler(this, e);
            }
        }

        /// <summary>
        /// The message filter calls this before it reads EndEditing, so handlers run during message
        /// pre-filtering, before the click reaches the window that was clicked.
        /// </summary>
        internal void CallEditClickOutside(EditClickOutsideEventArgs e)
        {
            this.OnEditClickOutside(e);
        }

#endregion

    }

}
