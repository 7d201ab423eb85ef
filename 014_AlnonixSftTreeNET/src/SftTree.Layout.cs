/*
 * Lays out, scrolls and hit-tests a tree control made of a left and an optional right pane, each
 * with a core item window, a header window and a footer window, plus one vertical and two
 * horizontal scrollbars. The first visible item and the two horizontal offsets are the scroll
 * state. When optimized rendering and smooth scrolling are on, a small scroll moves the existing
 * window pixels by the computed distance and repaints only the exposed strip. Larger changes mark
 * the whole control invalid. Each full invalidation raises a painting counter, and the smooth
 * vertical path compares items' counters with it before it trusts their recorded positions. Bottom
 * and partial items are found by adding item heights against the left core window's client height.
 */
using System;


using System.ComponentModel;

using System.Diagnostics;

using System.Drawing;

using System.Drawing.Imaging;

using System.Drawing.Design;



using System.Security.Permissions;


using System.Windows.Forms;

using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
    public partial class SftTree : AlnonixUserControl, ISupportInitialize, IOwnerControl, IOwningControl
    {
        #region Sizing Grip

        /// <summary>
        /// True only when the vertical and left horizontal scrollbars are both visible and the
        /// nearest ancestor Form shows a size grip. That means SizeGripStyle.Show, or Auto with a
        /// Sizable or SizableToolWindow border. The form's client bottom-right corner must also
        /// land on the same screen point as this control's bottom-right corner, so the grip would
        /// sit on the scrollbar corner. Returns false when no ancestor is a Form.
        /// </summary>
        private bool ParentHasSizingGrip
        {
            get
            {
                if (!m_sbHorzL.Visible || !m_sbVert.Visible)
                    return false;
                Form form = null;
                Control ctl = Parent;
                while (true)
                {
                    if (ctl == null)
                        return false;
                    form = ctl as Form;
                    if (form != null)
                        break;
                    ctl = ctl.Parent;
                }
                if (form.SizeGripStyle == SizeGripStyle.Hide)
                    return false;
                if (form.SizeGripStyle == SizeGripStyle.Auto)
                {
                    if (form.FormBorderStyle != FormBorderStyle.Sizable && form.FormBorderStyle != FormBorderStyle.SizableToolWindow)
                        return false;
                }
                else if (form.SizeGripStyle != SizeGripStyle.Show)
                    return false;
                Point pt = new Point(form.ClientRectangle.Right, form.ClientRectangle.Bottom);
                // The control's full outer Size is used here, not its client rectangle.
                Point pt2 = new Point(Size.Width, Size.Height);
                pt = form.PointToScreen(pt);
                pt2 = PointToScreen(pt2);
                if (pt != pt2)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// The square between the vertical and left horizontal scrollbars, in client coordinates,
        /// or Rectangle.Empty when either is hidden. Example: a 200x100 client with 17-pixel
        /// scrollbars gives (183, 83, 17, 17).
        /// </summary>
        Rectangle SizingGripArea
        {
            get
            {
                Rectangle rcDrag = Rectangle.Empty;
                if (m_sbVert.Visible && m_sbHorzL.Visible)
                    rcDrag = new Rectangle(ClientRectangle.Right - m_sbVert.Width, ClientRectangle.Bottom - m_sbHorzL.Height, m_sbVert.Width, m_sbHorzL.Height);
                return rcDrag;
            }
        }
        #endregion

        #region WndProc
        /// <summary>
        /// Outside design mode, a WM_NCHITTEST whose point falls in the bottom-right square answers
        /// -1 (HTTRANSPARENT), so hit testing passes to the window underneath. That square is sized
        /// by the vertical scrollbar width and the left horizontal scrollbar height. All other
        /// messages, and every message in design mode, go to the base handler.
        /// </summary>
        [Description("Processes Windows messages.")]
        protected override void WndProc(ref Message m)
        {
            int i = m.Msg;
            if (i == NativeMethods.WM_NCHITTEST)
            {
                if (DesignMode)
                    base.WndProc(ref m);
                else
                {
                    // The hit-test LParam packs screen X and Y as 16-bit halves, which the
                    // Point(int) constructor splits. The rectangle is then converted to screen
                    // coordinates so both are compared in the same space.
                    Point pt = new Point(m.LParam.ToInt32());
                    Rectangle rcDrag = ClientRectangle;
                    rcDrag = new Rectangle(rcDrag.Right - m_sbVert.Width, ClientRectangle.Bottom - m_sbHorzL.Height, m_sbVert.Width, m_sbHorzL.Height);
                    rcDrag = RectangleToScreen(rcDrag);
                    if (rcDrag.Contains(pt))
                        m.Result = (IntPtr)(-1);
                    else
                        base.WndProc(ref m);
                }
            }
            else
                base.WndProc(ref m);
        }
        #endregion

        #region Misc
        /// <summary>
        /// Flushes pending paint synchronously for the control itself and for every child window:
        /// both cores, headers, footers and the splitter.
        /// </summary>
        [Description("Causes the control to redraw the invalidated regions within its client area.")]
        public override void Update()
        {
            base.Update();
            m_CoreLeft.Update();
            m_CoreRight.Update();
            m_HeaderLeft.Update();
            m_HeaderRight.Update();
            m_FooterLeft.Update();
            m_FooterRight.Update();
            m_SplitterControl.Update();
        }
        #endregion

        #region public Columns
        [Description("The control's ColumnsClass instance describing all columns.")]
        [Category("Misc")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SavePropsAttribute]
        public ColumnsClass Columns { get { return m_Columns; } }
        #endregion
        internal SplitterControlClass SplitterControl { get { return m_SplitterControl; } }
        #region public Headers
        [Description("The control's HeadersClass instance describing all headers.")]
        [Category("Misc")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SavePropsAttribute]
        public HeadersClass Headers { get { return m_Headers; } }
        #endregion
        #region public Footers
        [Description("The control's FootersClass instance describing all footers.")]
        [Category("Misc")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SavePropsAttribute]
        public FootersClass Footers { get { return m_Footers; } }
        #endregion

        #region Invalidation
        /// <summary>
        /// Only a resize needs any work here, and then the child windows are laid out again.
        /// </summary>
        void InvalidateThis(bool fResize)
        {
            if (fResize)
                RepositionChildWindows();
        }
        /// <summary>
        /// Ignored while initializing. The painting counter is raised so that positions recorded
        /// during earlier paints no longer match the current counter. m_fSuppressReposition is held
        /// up while the child windows and columns are marked, then lowered before the one
        /// reposition done by InvalidateThis. The splitter and the right-pane windows are touched
        /// only while the splitter is visible.
        /// </summary>
        internal override void MarkInvalidOutsideIn(bool fResize)
        {
            if (Initializing)
                return;

            base.MarkInvalidOutsideIn();

            m_PaintingCounter++;
            m_fSuppressReposition++;

            m_CoreLeft.MarkInvalidOutsideIn(fResize);
            m_HeaderLeft.MarkInvalidOutsideIn(fResize);
            m_FooterLeft.MarkInvalidOutsideIn(fResize);

            m_Columns.MarkInvalidOutsideIn(fResize);

            if (Splitter.Visible)
            {
                SplitterControl.Invalidate();
                m_CoreRight.MarkInvalidOutsideIn(fResize);
                m_HeaderRight.MarkInvalidOutsideIn(fResize);
                m_FooterRight.MarkInvalidOutsideIn(fResize);
            }
            m_fSuppressReposition--;
            InvalidateThis(fResize);
        }
        /// <summary>
        /// Marks the whole control invalid without a resize.
        /// </summary>
        internal override void MarkInvalidOutsideIn()
        {
            MarkInvalidOutsideIn(false);
        }
        /// <summary>
        /// Only raises the painting counter and defers to the base; no child window is marked from
        /// here.
        /// </summary>
        internal override void MarkInvalidInsideOut(bool fResize)
        {
            if (Initializing)
                return;
            m_PaintingCounter++;
            base.MarkInvalidInsideOut(fResize);
        }
        internal override void MarkInvalidInsideOut()
        {
            MarkInvalidInsideOut(false);
        }
        #endregion
        internal int PaintingCounter { get { return m_PaintingCounter; } }

        #region Scrollbar Update
        /// <summary>
        /// Vertical scrollbar units are visible item indexes, not pixels. The bar is disabled when
        /// the top item is the first item and nothing follows the bottom item; with the Conditional
        /// style it is also hidden. Example: top VisibleIndex 10 and bottom 24 give LargeChange 15
        /// and Value 10. With 100 visible items, Maximum is max(24, 99) = 99. A change in
        /// visibility relays out the child windows, because the scrollbar takes space from them.
        /// </summary>
        internal void UpdateVerticalScrollbar()
        {
            if (Initializing)
                return;

            if (ScrollbarVertical == ScrollStyleEnum.Hidden)
            {
                m_sbVert.Visible = false;
                m_sbVert.Enabled = false;
                return;
            }

            bool fTmpVisible = true;
            bool fTmpEnabled = true;
            if (TopItem == FirstItem)
            {
                ItemClass biTmp = BottomItem;
                if (biTmp == null || biTmp.NextVisible == null)
                {
                    fTmpEnabled = false;
                    if (ScrollbarVertical == ScrollStyleEnum.Conditional)
                        fTmpVisible = false;
                }
            }

            m_sbVert.SmallChange = 1;
            int topPos = 0;
            int largeChange = 1;
            ItemClass topItem = TopItem;
            if (topItem != null)
            {
                topPos = topItem.VisibleIndex;
                ItemClass bottomItem = BottomItem;
                // BottomItem is never null once TopItem is set, because it starts from TopItem.
                int btmPos = bottomItem.VisibleIndex;
                largeChange = Math.Max(1, btmPos - topPos + 1);
            }
            m_sbVert.LargeChange = largeChange;
            m_sbVert.Minimum = 0;
            // Keeping Maximum at least topPos + largeChange - 1 lets Value stay in range even when
            // the rows on screen reach past the last visible index.
            m_sbVert.Maximum = Math.Max(topPos + largeChange - 1, m_RootLevelParent.TotalVisibleCount - 1);
            m_sbVert.Value = Math.Max(0, topPos);
            if (m_sbVert.Visible != fTmpVisible)
            {
                m_sbVert.Visible = fTmpVisible;
                RepositionChildWindows();
            }
            m_sbVert.Enabled = Enabled ? fTmpEnabled : false;
            // A disabled or hidden bar cannot be dragged, so any scroll tip is removed.
            if ((!m_sbVert.Enabled) || !m_sbVert.Visible)
                HideScrollTip();
        }

        /// <summary>
        /// Horizontal units are pixels. The left pane's usable width is its scrollbar's client
        /// width minus the row headers. SmallChange is a tenth of it and LargeChange a third.
        /// Example: scrollbar width 317, row headers 17 and extent 900 give usable 300, SmallChange
        /// 30, LargeChange 100 and Maximum 900 - 200 = 700. WinForms lets the user reach Maximum -
        /// LargeChange + 1, here 601. The right pane uses the same sums without row headers.
        /// </summary>
        internal void UpdateHorizontalScrollbars()
        {
            if (Initializing)
                return;

            if (ScrollbarHorizontal == ScrollStyleEnum.Hidden)
            {
                m_sbHorzL.Visible = false;
                m_sbHorzL.Enabled = false;
                m_sbHorzR.Visible = false;
                m_sbHorzR.Enabled = false;
                return;
            }

            bool fTmpRepositionControls = false;

            bool fTmpVisible = true;
            bool fTmpEnabled = true;

            // The bar is disabled when all content fits beside the row headers; the Conditional
            // style also hides it.
            if (HorizontalExtent <= m_sbHorzL.ClientRectangle.Width - RowHeaders.Width)
            {
                fTmpEnabled = false;
                if (ScrollbarHorizontal == ScrollStyleEnum.Conditional)
                    fTmpVisible = false;
            }
            // Math.Max keeps the values at zero when the row headers are wider than the scrollbar.
            m_sbHorzL.SmallChange = Math.Max(0, (m_sbHorzL.ClientRectangle.Width - RowHeaders.Width) / 10);
            m_sbHorzL.LargeChange = Math.Max(0, (m_sbHorzL.ClientRectangle.Width - RowHeaders.Width) / 3);
            m_sbHorzL.Minimum = 0;
            int maxL = Math.Max(0, HorizontalExtent - (m_sbHorzL.ClientRectangle.Width - RowHeaders.Width - m_sbHorzL.LargeChange));
            m_sbHorzL.Maximum = maxL;
            m_sbHorzL.Value = Math.Min(HorizontalOffset, m_sbHorzL.Maximum);

            bool fTmpVisibleR = true;
            bool fTmpEnabledR = true;
            // The right scrollbar exists only while the splitter shows the right pane.
            if (!Splitter.Visible)
            {
                fTmpEnabledR = false;
                fTmpVisibleR = false;
            }
            else if (HorizontalExtentRight <= m_sbHorzR.ClientRectangle.Width)
            {
                fTmpEnabledR = false;
                if (ScrollbarHorizontal == ScrollStyleEnum.Conditional)
                    fTmpVisibleR = false;
            }
            m_sbHorzR.SmallChange = m_sbHorzR.ClientRectangle.Width / 10;
            m_sbHorzR.LargeChange = m_sbHorzR.ClientRectangle.Width / 3;
            m_sbHorzR.Minimum = 0;
            int maxR = Math.Max(0, HorizontalExtentRight - (m_sbHorzR.ClientRectangle.Width - m_sbHorzR.LargeChange));
            m_sbHorzR.Maximum = maxR;
            m_sbHorzR.Value = Math.Min(HorizontalOffsetRight, m_sbHorzR.Maximum);

            // With both panes showing, the two horizontal scrollbars are shown together whenever
            // either needs to be, though each keeps its own enabled state.
            if (Splitter.Visible)
                if (fTmpVisible || fTmpVisibleR)
                    fTmpVisible = fTmpVisibleR = true;

            if (m_sbHorzL.Visible != fTmpVisible)
            {
                m_sbHorzL.Visible = fTmpVisible;
                fTmpRepositionControls = true;
            }
            m_sbHorzL.Enabled = Enabled ? fTmpEnabled : false;

            if (m_sbHorzR.Visible != fTmpVisibleR)
            {
                m_sbHorzR.Visible = fTmpVisibleR;
                fTmpRepositionControls = true;
            }
            m_sbHorzR.Enabled = Enabled ? fTmpEnabledR : false;

            // One relayout covers a visibility change of either bar.
            if (fTmpRepositionControls)
                RepositionChildWindows();
        }
        #endregion

        #region Offset Updates
        /// <summary>
        /// Sets the top item. It tries to scroll the left core window's pixels instead of
        /// repainting. That needs optimized rendering, smooth scrolling, a hidden splitter, both
        /// items present, and an old top item still attached to an owner and painted under the
        /// current counter. Scrolling down uses the difference of the two items' recorded LastY,
        /// and only if the new item was also painted under the current counter. Scrolling up, for
        /// fewer than 20 items, adds the heights of the items passed. A zero distance, or one at
        /// least the window height, falls back to a full invalidation.
        /// </summary>
        internal void UpdateTopItem(ItemClass newItem)
        {
            int width = 0;
            bool fCanBlit = false;
            ItemClass oldItem = null;
            if (m_TopItem != null && m_TopItem.OwningItem != null)
                oldItem = m_TopItem;

            if (OptimizedRendering && SmoothScroll && oldItem != null && newItem != null && !Splitter.Visible)
            {
                if (oldItem.PaintingCounter == m_PaintingCounter)
                {
                    int oldIndex = oldItem.VisibleIndex;
                    int newIndex = newItem.VisibleIndex;
                    // A jump of at most three items adds flag 0x10 to the scroll call.
                    fCanBlit = (Math.Abs(oldIndex - newIndex) <= 3);
                    int dir = (newIndex < oldIndex) ? -1 : 1;
                    if (dir > 0)
                    {
                        if (newItem.PaintingCounter == m_PaintingCounter)
                            width = oldItem.LastY - newItem.LastY;
                    }
                    else if (Math.Abs(oldIndex - newIndex) < 20)
                    {
                        ItemClass itemT = oldItem;
                        // Example: moving up three 20-pixel items adds up to 60, and the content
                        // moves down 60 pixels.
                        for (int i = oldIndex; i != newIndex; i += dir)
                        {
                            itemT = (dir > 0) ? itemT.NextVisible : itemT.PreviousVisible;
                            width += itemT.RealHeight;
                        }
                    }
                }
            }
            if (width == 0 || Math.Abs(width) >= m_CoreLeft.ClientRectangle.Height)
            {
                m_TopItem = newItem;
                m_PaintingCounter++;
                UpdateVerticalScrollbar();
                MarkInvalidOutsideIn();
            }
            else
            {
                // Pending paint is flushed first, because the scroll copies what is on screen. The
                // counter is then raised so that the strip repainted afterwards does not reuse
                // stale positions.
                m_CoreLeft.Update();
                m_TopItem = newItem;
                m_PaintingCounter++;

                Rectangle rcClip = Rectangle.Empty;
                Rectangle rcUpdate = Rectangle.Empty;
                NativeMethods.ManagedScrollWindow(m_CoreLeft.Handle, 0, width, m_CoreLeft.ClientRectangle, rcClip, (Region)null, ref rcUpdate, NativeMethods.SW_INVALIDATE | (fCanBlit ? 0x10 : 0), 100);
                // The scroll call reports the newly exposed strip in rcUpdate, and only that strip
                // is invalidated.
                if (!rcUpdate.IsEmpty)
                    m_CoreLeft.Invalidate(rcUpdate);

                UpdateVerticalScrollbar();
            }
        }

        /// <summary>
        /// Clamps the requested offset to the range 0 through (extent - visible width) for the
        /// pane. In the left pane the visible width excludes the row headers. Example: extent 900,
        /// core width 317 and row headers 17 allow at most 600, so a request of 750 becomes 600.
        /// The Max comes after the Min, so an extent narrower than the window gives 0. The smooth
        /// path scrolls only the item area and skips the row-header strip. Headers and footers are
        /// repainted rather than scrolled.
        /// </summary>
        void UpdateHorizontalOffset(ItemsControlClass core, int oldOffset, int newOffset, bool fFakeMouseMove)
        {
            if (core == null)
                return;
            int width = 0;
            bool fCanBlit = false;
            if (core.LeftPane)
                newOffset = Math.Min(newOffset, HorizontalExtent - (m_CoreLeft.ClientRectangle.Width - OwningControl.RowHeaders.Width));
            else
                newOffset = Math.Min(newOffset, HorizontalExtentRight - m_CoreRight.ClientRectangle.Width);
            newOffset = Math.Max(0, newOffset);
            if (OptimizedRendering && SmoothScroll)
                width = oldOffset - newOffset;
            // While initializing, or for a zero or window-wide distance, the offset is stored and
            // everything is invalidated. The offset-changed event is raised on both paths.
            if (Initializing || width == 0 || Math.Abs(width) >= core.ClientRectangle.Width)
            {
                if (core.LeftPane)
                {
                    m_HorizontalOffset = newOffset;
                }
                else
                {
                    m_HorizontalOffsetRight = newOffset;
                }
                MarkInvalidOutsideIn();
                UpdateHorizontalScrollbars();
            }
            else
            {
                // Pending paint is flushed so that the pixels being shifted are current.
                core.Update();
                Rectangle rcUpdate = Rectangle.Empty;
                Rectangle rcClip = core.ClientRectangle;
                if (core.LeftPane)
                {
                    rcClip.X += RowHeaders.Width;
                    rcClip.Width -= RowHeaders.Width;
                    m_HorizontalOffset = newOffset;
                }
                else
                {
                    m_HorizontalOffsetRight = newOffset;
                }
                Rectangle rcClip2 = rcClip;
                NativeMethods.ManagedScrollWindow(core.Handle, width, 0, rcClip2, rcClip, (Region)null, ref rcUpdate, NativeMethods.SW_INVALIDATE | (fCanBlit ? 0x10 : 0), 100);
                if (!rcUpdate.IsEmpty)
                    core.Invalidate(rcUpdate);
                m_HeaderLeft.MarkInvalidOutsideIn(false);
                m_FooterLeft.MarkInvalidOutsideIn(false);
                if (Splitter.Visible)
                {
                    m_HeaderRight.MarkInvalidOutsideIn(false);
                    m_FooterRight.MarkInvalidOutsideIn(false);
                }
                UpdateHorizontalScrollbars();
            }
            CallHorizontalOffsetChanged(fFakeMouseMove, new HorizontalOffsetChangedEventArgs(core.LeftPane));
        }

        /// <summary>
        /// Passes each pane's current offset as both the old and the requested value, so the call
        /// mainly clamps it to the current extent. If clamping changes the offset, the difference
        /// is scrolled or repainted like any other change.
        /// </summary>
        internal void UpdateHorizontalOffset(bool fFakeMouseMove)
        {
            UpdateHorizontalOffset(m_CoreLeft, m_HorizontalOffset, Math.Max(0, m_HorizontalOffset), fFakeMouseMove);
            UpdateHorizontalOffset(m_CoreRight, m_HorizontalOffsetRight, Math.Max(0, m_HorizontalOffsetRight), fFakeMouseMove);
        }
        #endregion

        #region Hierarchy Width Calculation
        /// <summary>
        /// Width of one indent level: LevelIndent, widened to fit the expand/collapse button plus
        /// MinimumAroundButton on each side unless buttons are never shown. Example: LevelIndent
        /// 16, a 9-pixel button and margin 4 give max(16, 17) = 17.
        /// </summary>
        internal int CalcHierarchyWidthOneLevel()
        {
            int totalIndent = Dimensions.LevelIndent;
            if (ShowExpandCollapseButtons != ShowExpandCollapseButtonsEnum.Never)
            {
                Size szButton = m_Buttons.GetSize(ButtonLook);
                totalIndent = Math.Max(totalIndent, szButton.Width + (2 * Dimensions.MinimumAroundButton));
            }
            return totalIndent;
        }

        /// <summary>
        /// Adds one extra level for the root lines or buttons, unless tree lines are not AllLevels
        /// and buttons are never shown. Example: level 2 with a 17-pixel level gives 51 with the
        /// extra level, or 34 without it.
        /// </summary>
        internal int CalcHierarchyWidth(int level)
        {
            int totalIndent = 0;
            if (TreeLineStyle != TreeLineStyleEnum.AllLevels && ShowExpandCollapseButtons == ShowExpandCollapseButtonsEnum.Never)
                totalIndent += (level * CalcHierarchyWidthOneLevel());
            else
                totalIndent += ((level + 1) * CalcHierarchyWidthOneLevel());
            return totalIndent;
        }
        #endregion

        #region General Helpers
        /// <summary>
        /// For items this is the scrolled top item; for headers and footers it is the first child
        /// of their parent, or null when that parent has none.
        /// </summary>
        internal static ItemClass GetTopItem(SftTree OwningControl, UsageLocationEnum itemUsage)
        {
            ItemClass topItem = null;
            switch (itemUsage)
            {
                case UsageLocationEnum.items:
                    topItem = OwningControl.TopItem;
                    break;
                case UsageLocationEnum.header:
                    if (OwningControl.m_HeaderParent.HasChildren)
                        topItem = OwningControl.m_HeaderParent.Children[0];
                    break;
                case UsageLocationEnum.footer:
                    if (OwningControl.m_FooterParent.HasChildren)
                        topItem = OwningControl.m_FooterParent.Children[0];
                    break;
            }
            return topItem;
        }

        internal static ItemClass GetRootItem(SftTree OwningControl, UsageLocationEnum itemUsage)
        {
            ItemClass rootItem = null;
            switch (itemUsage)
            {
                case UsageLocationEnum.items:
                    rootItem = OwningControl.m_RootLevelParent;
                    break;
                case UsageLocationEnum.header:
                    rootItem = OwningControl.m_HeaderParent;
                    break;
                case UsageLocationEnum.footer:
                    rootItem = OwningControl.m_FooterParent;
                    break;
            }
            return rootItem;
        }

        /// <summary>
        /// Unknown usage values fall back to the item windows. wRight is null whenever the splitter
        /// hides the right pane, so callers must allow for it.
        /// </summary>
        internal static void GetContainingWindows(SftTree OwningControl, UsageLocationEnum itemUsage, out ItemsControlClass wLeft, out ItemsControlClass wRight)
        {
            bool fShowRight = OwningControl.Splitter.Visible;
            switch (itemUsage)
            {
                case UsageLocationEnum.items:
                default:
                    wLeft = OwningControl.m_CoreLeft;
                    wRight = fShowRight ? OwningControl.m_CoreRight : null;
                    break;
                case UsageLocationEnum.footer:
                    wLeft = OwningControl.m_FooterLeft;
                    wRight = fShowRight ? OwningControl.m_FooterRight : null;
                    break;
                case UsageLocationEnum.header:
                    wLeft = OwningControl.m_HeaderLeft;
                    wRight = fShowRight ? OwningControl.m_HeaderRight : null;
                    break;
            }
        }
        #endregion
        #region general navigation
        #region TopItem
        [Description("The first item displayed in the tree control's client area.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ItemClass TopItem
        {
            get { return m_TopItem; }
            // Null is refused unless the tree has no root-level items, and setting the current
            // item again does nothing. The change goes through UpdateTopItem, so it may scroll
            // pixels rather than repaint.
            set
            {
                if (value == null && m_RootLevelParent.HasChildren)
                    throw new ArgumentNullException();
                if (m_TopItem == value)
                    return;
                UpdateTopItem(value);
                CallTopItemChanged(new EventArgs());
                NotifyPropertyChanged("TopItem");
            }
        }

        /// <summary>
        /// Unlike the TopItem setter, this always repaints fully. It first calls AdjustTopBottom so
        /// that no empty space is left below the last item.
        /// </summary>
        protected void SetTopItem(ItemClass newTop)
        {
            if (newTop == null && m_RootLevelParent.HasChildren)
                throw new ArgumentNullException();
            if (m_TopItem == newTop)
                return;
            m_TopItem = newTop;
            AdjustTopBottom();
            m_PaintingCounter++;
            UpdateVerticalScrollbar();
            MarkInvalidOutsideIn();
            CallTopItemChanged(new EventArgs());
            NotifyPropertyChanged("TopItem");
        }
        /// <summary>
        /// BottomItemPartial is null when the items run out before the window is filled, or fill it
        /// exactly. In that case the view is reset to the first item, and the old bottom is then
        /// set as the bottom again. This scrolls just far enough to keep it as the last full row.
        /// Both steps go through the public setters, so their events fire.
        /// </summary>
        private void AdjustTopBottom()
        {
            ItemClass oldBtm = BottomItem;
            ItemClass newBtm = BottomItemPartial;
            if (newBtm == null)
            {
                ItemClass newTop = FirstItem;
                if (newTop != null)
                    TopItem = newTop;
                BottomItem = oldBtm;
            }
        }
        /// <summary>
        /// Walks upward from the given item while whole items still fit, and makes the highest one
        /// that fits the new top. With fUseTop it stops on reaching the current top, so an item
        /// already reachable from there causes no extra scroll. Example: a 100-pixel window with
        /// 30-pixel rows leaves 70 after the bottom item. Two more rows fit, leaving 10, and the
        /// third does not, so the top is two rows above.
        /// </summary>
        internal void SetBottomItem(ItemClass BottomItem, bool fUseTop)
        {
            ItemClass newTop = BottomItem;
            // A bottom item taller than the window makes this negative; the loop then stops at
            // once and the bottom item becomes the top.
            int height = m_CoreLeft.ClientRectangle.Height - BottomItem.RealHeight;
            ItemClass i = BottomItem.PreviousVisible;
            while (i != null)
            {
                if (height < i.RealHeight)
                    break;
                newTop = i;
                height -= i.RealHeight;
                if (fUseTop && newTop == TopItem)
                    break;
                i = i.PreviousVisible;
            }
            TopItem = newTop;
        }
        #endregion
        #region BottomItem
        [Description("The last item displayed in the tree control's client area.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ItemClass BottomItem
        {
            // The last item that fits completely below TopItem. If even the top item is taller
            // than the window, TopItem is still returned. Example: in a 100-pixel window, 30-pixel
            // rows total 30, 60 and 90, and the fourth would need 120, so the third is returned.
            get
            {
                if (TopItem == null)
                    return null;
                ItemClass oldBtm = TopItem;
                int height = m_CoreLeft.ClientRectangle.Height;
                for (ItemClass i = TopItem; i != null; i = i.NextVisible)
                {
                    int newHeight = i.RealHeight;
                    if (newHeight > height)
                        break;
                    height -= newHeight;
                    oldBtm = i;
                }
                return oldBtm;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();
                // The item must belong to a collection attached to a control before it can be
                // scrolled to.
                if (value.OwningControl == null)
                    throw new ControlException("This item is not part of an item collection that is in use in the control.");

                SetBottomItem(value, false);
                NotifyPropertyChanged("BottomItem");
            }
        }
        #endregion
        #region BottomItemPartial
        [Description("The last item displayed in the tree control's client area, that is only partially visible.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ItemClass BottomItemPartial
        {
            // The item cut off by the bottom edge. It is null when no item is cut off, that is
            // when the items end first or fill the height exactly. Example: in a 100-pixel window
            // with 30-pixel rows, 10 pixels remain after three rows, and the fourth (30 > 10) is
            // returned.
            get
            {
                if (TopItem == null)
                    return null;
                ItemClass oldBtm = null;
                int height = m_CoreLeft.ClientRectangle.Height;
                ItemClass i = TopItem;
                while (height > 0)
                {
                    if (i == null)
                        return null;
                    int newHeight = i.RealHeight;
                    if (newHeight > height)
                    {
                        oldBtm = i;
                        break;
                    }
                    height -= newHeight;
                    i = i.NextVisible;
                }
                return oldBtm;
            }
        }
        #endregion
        #region FirstItem
        [Description("The first item in the control.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ItemClass FirstItem
        {
            get
            {
                if (!m_RootLevelParent.HasChildren)
                    return null;
                return m_RootLevelParent.Children[0];
            }
        }
        #endregion
        #region LastItem
        [Description("The last item in the control on level 0.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ItemClass LastItem
        {
            get
            {
                if (!m_RootLevelParent.HasChildren)
                    return null;
                return m_RootLevelParent.Children[m_RootLevelParent.Children.Count - 1];
            }
        }
        #endregion
        #region LastVisibleItem
        [Description("The last visible item in the control.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ItemClass LastVisibleItem
        {
            get
            {
                ItemClass ret = null;
                // Descends from the last root-level item through the last child at each level for
                // as long as the item is expanded and has children.
                for (ret = LastItem; ret != null; ret = ret.Children.Last)
                {
                    if (ret.HasChildren && ret.Expanded)
                        continue;
                    break;
                }
                return ret;
            }
        }
        #endregion
        #endregion

        #region source

        #region TotalItems
        [Description("The total items in the control, on all levels.")]
        [Browsable(false)]
        public int TotalItems
        {
            get { return m_RootLevelParent.TotalChildCount; }
        }
        #endregion
        #region VisibleItems
        [Description("The total number of visible items in the control, on all levels.")]
        [Browsable(false)]
        public int VisibleItems
        {
            get { return m_RootLevelParent.TotalVisibleCount; }
        }
        #endregion
        #region ItemCollection
        [Description("The item collection of the control.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Misc")]
        [Editor(typeof(PropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ItemCollectionClass ItemCollection
        {
            get
            {
                // The root's _CreateChildren flag is set on every read, before its Children
                // collection is returned.
                m_RootLevelParent._CreateChildren = true;
                return m_RootLevelParent.Children;
            }
        }
        #endregion

        #region ItemFromVisibleIndex
        [Description("The item given an index of visible items.")]
        public ItemClass FromVisibleIndex(int VisItemIndex)
        {
            ItemCollectionClass currentCollection = m_RootLevelParent.Children;
            int i = 0, VI = 0;
            ItemClass e;
            for (e = currentCollection.First; e != null; )
            {
                if (VI < VisItemIndex)
                {
                    ItemCollectionClass subcoll = e.Children;
                    int vital = (subcoll != null) ? subcoll.VisibleItems : 0;
                    if (subcoll == null || subcoll.VisibleItems == 0)
                    {
                        VI++;
                        i++;
                        e = currentCollection[i];
                    }
                    else if (vital > 0 && VI + vital >= VisItemIndex)
                    {
                        VI++;
                        e = e.FirstChild;
                        currentCollection = subcoll;
                        i = 0;
                    }
                    else
                    {
                        VI++;
                        VI += vital;
                        i++;
                        e = currentCollection[i];
                    }
                }
                else
                    break;
            }
            return e;
        }
        #endregion

        #endregion

        #region public mouse
        #region ItemFromPoint
        [Description("Determines the item given a point in the item area.")]
        public ItemClass ItemFromPoint(Point searchPoint, bool fIgnoreX, out bool fLeft)
        {
            fLeft = true;
            Point pt = PointToScreen(searchPoint);
            pt = m_CoreLeft.PointToClient(pt);
            if (m_CoreLeft.ClientRectangle.Contains(pt))
            {
                ItemClass idItemT = m_CoreLeft.ItemFromPoint(pt, fIgnoreX);
                fLeft = true;
                return idItemT;
            }
            else if (Splitter.Visible)
            {
                pt = PointToScreen(searchPoint);
                pt = m_CoreRight.PointToClient(pt);
                if (m_CoreRight.ClientRectangle.Contains(pt))
                {
                    ItemClass idItemT = m_CoreRight.ItemFromPoint(pt, fIgnoreX);
                    fLeft = false;
                    return idItemT;
                }
            }
            return null;
        }
        #endregion
        #region CellFromPoint
        [Description("Determines the cell given a point in the item area.")]
        public CellClass CellFromPoint(Point searchPoint, bool fReal)
        {
            Point pt = PointToScreen(searchPoint);
            pt = m_CoreLeft.PointToClient(pt);
            if (m_CoreLeft.ClientRectangle.Contains(pt))
            {
                CellClass cidTemp = m_CoreLeft.CellFromPoint(pt, fReal);
                return cidTemp;
            }
            else if (Splitter.Visible)
            {
                pt = PointToScreen(searchPoint);
                pt = m_CoreRight.PointToClient(pt);
                if (m_CoreRight.ClientRectangle.Contains(pt))
                {
                    CellClass cidTemp = m_CoreRight.CellFromPoint(pt, fReal);
                    return cidTemp;
                }
            }
            return null;
        }
        #endregion
        #region ColumnFromPoint
        /// <summary>
        /// A point outside the left column area is moved to the area's edges before the lookup,
        /// with its left limit measured from the end of the row headers. This lets a point dragged
        /// past the pane still map to a column.
        /// </summary>
        internal ColumnClass ColumnFromPointInLeftPane(Point searchPoint)
        {
            Rectangle rcColLeft = this.Splitter.Left.Area;
            if (!rcColLeft.Contains(searchPoint))
            {
                if (searchPoint.X < rcColLeft.X + RowHeaders.Width)
                    searchPoint.X = rcColLeft.X + RowHeaders.Width - 1;
                if (searchPoint.Y < rcColLeft.Y)
                    searchPoint.Y = rcColLeft.Y;
                if (searchPoint.X >= rcColLeft.Right)
                    searchPoint.X = rcColLeft.Right - 1;
                if (searchPoint.Y >= rcColLeft.Bottom)
                    searchPoint.Y = rcColLeft.Bottom - 1;
            }
            return ColumnFromPoint(searchPoint);
        }
        internal ColumnClass ColumnFromPointInRightPane(Point searchPoint)
        {
            Rectangle rcColRight = this.Splitter.Right.Area;
            if (!rcColRight.Contains(searchPoint))
            {
                if (searchPoint.X < rcColRight.X)
                    searchPoint.X = rcColRight.X - 1;
                if (searchPoint.Y < rcColRight.Y)
                    searchPoint.Y = rcColRight.Y;
                if (searchPoint.X >= rcColRight.Right)
                    searchPoint.X = rcColRight.Right - 1;
                if (searchPoint.Y >= rcColRight.Bottom)
                    searchPoint.Y = rcColRight.Bottom - 1;
            }
            return ColumnFromPoint(searchPoint);
        }
        [Description("Determines the column given a point in the control's client area.")]
        public ColumnClass ColumnFromPoint(Point searchPoint)
        {
            if (this.Splitter.Left.Area.Contains(searchPoint))
            {
                if (searchPoint.X < RowHeaders.Width)
                    return null;
                int cdTotal = this.Splitter.Left.Area.X + RowHeaders.Width - HorizontalOffset;
                ColumnClass retColumn = null;
                for (int i = 0; i < OwningControl.Splitter.Left.Columns; i++)
                {
                    int newIndex = Columns.PositionToIndex(i);
                    retColumn = Columns[newIndex];
                    int newCd = Columns[newIndex].Width;
                    if (searchPoint.X >= cdTotal && searchPoint.X < cdTotal + newCd)
                        return Columns[newIndex];
                    cdTotal += newCd;
                }
                return retColumn;
            }
            else if (this.Splitter.Right.Area.Contains(searchPoint))
            {
                int cdTotal = Splitter.Right.Area.X - HorizontalOffsetRight;
                ColumnClass retColumn = null;
                for (int i = OwningControl.Splitter.Left.Columns; i < OwningControl.Columns.Count; i++)
                {
                    int newIndex = Columns.PositionToIndex(i);
                    retColumn = Columns[newIndex];
                    int newCd = Columns[newIndex].Width;
                    if (searchPoint.X >= cdTotal && searchPoint.X < cdTotal + newCd)
                        return Columns[newIndex];
                    cdTotal += newCd;
                }
                return retColumn;
            }
            return null;
        }
        #endregion
        #endregion
        #region ItemImageArea
        /// <summary>
        /// Grows each dimension to the largest image size seen and never shrinks. Unlike the
        /// ItemImageArea setter, it does not invalidate anything.
        /// </summary>
        internal void UpdateItemImageArea(Size sz)
        {
            if (m_ItemImageArea.Width < sz.Width)
                m_ItemImageArea.Width = sz.Width;
            if (m_ItemImageArea.Height < sz.Height)
                m_ItemImageArea.Height = sz.Height;
        }
        /// <internalonly/>
        [Description("The size of the area reserved for each item's item image.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(typeof(Size), "0,0")]
        public Size ItemImageArea
        {
            get { return m_ItemImageArea; }
            internal set
            {
                // Repaints only when the size actually changes.
                if (m_ItemImageArea == value)
                    return;
                m_ItemImageArea = value;
                MarkInvalidOutsideIn();
            }
        }
        #endregion
    }
}
