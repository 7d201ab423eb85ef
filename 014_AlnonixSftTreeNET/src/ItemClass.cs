/*
 * Represents one row of the tree, whether in the body, a header or a footer. It holds the row's
 * colors, height limits, selection and expand flags, tag data, a lazily built row header and cell
 * collection, a link to its owning item, sibling links and a child collection. Navigation members
 * walk those links in display order. Painting and hit testing enter through StrategyRoutine, which
 * shifts graphics and pointer coordinates and hands each column's cell to HandleItemCells. Mouse
 * presses on the row or its icon go to MouseEvent, which raises click events, updates selection
 * and registers capture callbacks for dragging, range selection, auto-scroll and selection on
 * release. Changes to appearance call MarkInvalidInsideOut, which turns the cached LastY and
 * LastHeight into a strip to redraw.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Alnonix.Controls;
using Microsoft.Win32;

namespace Alnonix.SftTreeNET {
  /// <summary>
  /// An instance of the ItemClass class describes one individual item in a SftTree/NET control.
  /// </summary>
  [Description("An instance of the ItemClass class describes one individual item in a SftTree/NET control.")]
  [TypeDescriptionProvider(typeof(ItemTypeDescriptorProvider))]
  public class ItemClass : IPartOwner, IOwningControl, IOwningControlBase {
    /// <summary>
    /// Static, so one counter is shared by every item of every tree. While it is above zero,
    /// IPartOwner.PartChanged returns at once, which lets IconParts add a default part without
    /// causing a repaint.
    /// </summary>
    private static int        m_fTemporaryPartChanged;
    /// <summary>
    /// The tree that owns this item. It is set only by the constructors, and nearly every member
    /// dereferences it.
    /// </summary>
    private  SftTree m_OwningControl;
    /// <summary>
    /// Owning item in the tree, which can be the hidden root item. Parent hides the root and
    /// returns null instead, while OwningItem and OwningItemList use this field as it is.
    /// </summary>
    internal ItemClass         m_OwningItem;

    /// <summary>
    /// Body, header or footer. Many public members throw ControlException unless this is
    /// UsageLocationEnum.items, and selection, underline and root lookup all branch on it.
    /// </summary>
    private UsageLocationEnum m_UsageLocation;

    /// <summary>
    /// Sibling links read directly by NextSibling and PrevSibling. This class only reads them and
    /// never assigns them.
    /// </summary>
    internal ItemClass         m_NextInList;
    internal ItemClass         m_PreviousInList;

    /// <summary>
    /// Null until _CreateChildren creates the collection. HasChildren treats a null collection and
    /// an empty one alike, and RemoveChildren clears it but keeps the object.
    /// </summary>
    private  ItemCollectionClass  m_ChildItems;

    /// <summary>
    /// Color.Empty means no item-level color is set; the ShouldSerialize methods below skip Empty
    /// values.
    /// </summary>
    private  System.Drawing.Color m_BackColor         = System.Drawing.Color.Empty;
    private  System.Drawing.Color m_ForeColor         = System.Drawing.Color.Empty;
    private  System.Drawing.Color m_BackColorSelected = System.Drawing.Color.Empty;
    private  System.Drawing.Color m_ForeColorSelected = System.Drawing.Color.Empty;
    internal bool                 m_fLastExpandState;

    /// <summary>
    /// Starts true, but Expanded also requires HasChildren, so a new leaf still reports false until
    /// it gets children. RemoveChildren resets the flag to false.
    /// </summary>
    internal bool                 m_fExpanded = true;

    private  bool                 m_EditIgnore;
    private  bool                 m_WidthIgnore;
    private  bool                 m_fEnabled  = true;
    /// <summary>
    /// Zero means no limit. GetHeight applies these limits only when they are above zero, and the
    /// setters reject negative values.
    /// </summary>
    private  int                  m_MinHeight;
    private  int                  m_MaxHeight;

    private  bool                 m_fSelected;
    /// <summary>
    /// Set on a left press over an item that is already selected, so the selection is applied on
    /// mouse-up instead. Moving onto another item or starting a drag clears it.
    /// </summary>
    private  bool                 m_fHandleRelease;

    /// <summary>
    /// Set only through the Image setter. While these are null, IconPart and IconParts build a
    /// default part from the control's images on every read.
    /// </summary>
    private  PartsCollectionClass m_IconParts;
    private  GenericPartClass     m_IconPart;
    private  ExpandCollapseButtonStyleEnum m_ExpandCollapseButton;

    private  RowHeaderClass       m_RowHeader;
    private  CellCollectionClass  m_Cells;
    private  object[]             m_TagObjects;
    private  string               m_TagString;

    /// <summary>
    /// Copy of the control's PaintingCounter taken when LastHeight was measured. While the two
    /// match and LastHeight is not negative, GetHeight returns the cache.
    /// </summary>
    internal int                  PaintingCounter;
    /// <summary>
    /// LastHeight of -1 means the height is unknown and LastY of -1 means the position is unknown.
    /// This class only resets them to -1, and InvalidateThis treats either one as a reason to
    /// invalidate the whole pane range.
    /// </summary>
    internal int                  LastHeight = -1;
    internal int                  LastY;

    /// <summary>
    /// Leaves m_OwningItem null; Copy uses this form for the fresh copy it builds.
    /// </summary>
    internal ItemClass(SftTree owningControl, UsageLocationEnum itemUsage) {
      m_OwningControl = owningControl;
      m_UsageLocation = itemUsage;
    }
    internal ItemClass(SftTree owningControl, ItemClass owningItem, UsageLocationEnum itemUsage) {
      m_OwningControl = owningControl;
      m_OwningItem    = owningItem;
      m_UsageLocation = itemUsage;
    }

    /// <summary>
    /// Both explicit interface views return the same control as the public OwningControl.
    /// </summary>
    [Browsable(false)]
    SftTree IOwningControl.OwningControl { get { return m_OwningControl; } }

    [Browsable(false)]
    Alnonix.Controls.AlnonixUserControl IOwningControlBase.OwningControl { get { return m_OwningControl; } }

    /// <summary>
    /// The control owning this item.
    /// </summary>
    [Description("The control owning this item.")]
    [Browsable(false)]
    public SftTree OwningControl { get { return m_OwningControl; } }

    /// <summary>
    /// Returns the raw owner, including the root item, unlike Parent.
    /// </summary>
    internal ItemClass OwningItem {get {return m_OwningItem;}}


    /// <summary>
    /// A part of this item changed. Unless the shared counter suppresses it, the item is repainted,
    /// and fResize is passed through so a size change also redraws the rows below.
    /// </summary>
    void IPartOwner.PartChanged(GenericPartClass gp, bool fResize) {
      if (m_fTemporaryPartChanged > 0) {
        return;
      }
      MarkInvalidInsideOut(fResize);
    }

    /// <summary>
    /// Any action on an icon part is reported as an ItemClick on the ItemImage area, carrying the
    /// part and the original mouse arguments.
    /// </summary>
    void IPartOwner.PartAction(GenericPartClass gp, MouseEventArgs me, StrategyReasonEnum reason) {
      ItemClickEventArgs e = new ItemClickEventArgs(UsageLocation, ItemClickAreaEnum.ItemImage, this, null, gp, me);
      OwningControl.CallItemClick(reason, e);
    }

    /// <summary>
    /// Icon parts are always laid out left to right.
    /// </summary>
    OrientationEnum IPartOwner.GetOrientation() {return OrientationEnum.LeftToRight;}

    bool IPartOwner.GetEnabled() {return Enabled;}
    /// <summary>
    /// Parts are drawn as selected only when the owning item belongs to the body, the control uses
    /// item selection, and this item is selected.
    /// </summary>
    bool IPartOwner.GetSelected() {
      bool fIsItemSelection = OwningItem.UsageLocation == UsageLocationEnum.items && OwningControl.IsItemSelection;

      return fIsItemSelection && Selected;
    }

    /// <summary>
    /// An icon part is hot only for a body item under item selection that is the control's current
    /// flyby object.
    /// </summary>
    bool IPartOwner.GetHot() {
      return 
        UsageLocation == UsageLocationEnum.items && 
        OwningControl.IsItemSelection            &&
        OwningControl.FlybyObject == this;
    }

    /// <summary>
    /// Body items underline on hover only when flyby highlighting is on and the control asks for
    /// underlines. Header and footer items follow their section's FlybyHighlight, and any other
    /// location gets false.
    /// </summary>
    bool IPartOwner.GetShowUnderline() {
      switch(UsageLocation) {
        case UsageLocationEnum.items:
          if (OwningControl.FlybyHighlight) {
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

    /// <summary>
    /// A change in hover state only recolors the row, so it repaints without resizing.
    /// </summary>
    private void Item_OnHoverStateChangeCallback(object HoverObject, object HoverObjectID) {
      MarkInvalidInsideOut(false);
    }

    internal void Item_OnCaptureStateChangeCallback(object CaptureObject, object CaptureObjectID) {
      MarkInvalidInsideOut(false);
    }

    /// <summary>
    /// Called while the mouse is captured after a press on the icon part. Nothing happens until
    /// CaptureState reports that the pointer has moved. Once the move counts as a drag,
    /// DragDetected is raised instead of changing selection; if a handler marks it Handled, the
    /// capture is dropped. Otherwise, for body items under item selection, the selection follows
    /// the pointer and auto-scroll starts near the pane edges.
    /// </summary>
    internal void Item_OnCaptureMouseMove(object CaptureObject, object CaptureObjectID, MouseEventArgs e) {
      if (! OwningControl.CaptureState.HasMoved(e.X, e.Y)) {
        return;
      }

      m_fHandleRelease = false;
      if (OwningControl.CaptureState.IsDrag(e.X, e.Y)) {
        OwningControl.AutoScrollOff();
        DragDetectedEventArgs dde;
        // The capture object is the part registered by MouseEvent, so a drag that began on the
        // icon part is reported with the ItemImage area.
        if (CaptureObject == m_IconPart) {
          dde = new DragDetectedEventArgs(ItemClickAreaEnum.ItemImage, this, null, null, m_IconPart, e);
        } else {
          dde = new DragDetectedEventArgs(ItemClickAreaEnum.Item, this, null, null, null, e);
        }
        m_fHandleRelease = false;

        OwningControl.CallDragDetected(dde);

        if (dde.Handled) {
          OwningControl.CaptureState.ClearCaptureObject();
        }
        return;
      }

      // Selection by dragging applies only to body items, and only when the control selects whole
      // items.
      if (UsageLocation == UsageLocationEnum.items && OwningControl.IsItemSelection) {
        bool fInGap;
        ItemClass Item = OwningControl.ItemFromPoint(new Point(e.X, e.Y), true, out fInGap);

        // Leaving the pressed item cancels the selection that was put off until mouse-up, because
        // the drag has already chosen a selection.
        if (Item != this) {
          m_fHandleRelease = false;
        }
        if (Item != null) {
          bool fControlKey = ((AlnonixUserControl.ModifierKeys & Keys.Control) != Keys.None);
          bool fShiftKey   = ((AlnonixUserControl.ModifierKeys & Keys.Shift)   != Keys.None);

          // With single selection, the item under the pointer becomes the selection. Otherwise,
          // the range from this pressed item to the item under the pointer is selected, and Ctrl
          // or Shift is passed as the extend flag.
          if (OwningControl.IsSingleSelection) {
            Item.Selected = true;
          } else {
            OwningControl.SelectRangeIfNew(this, Item, true, fControlKey || fShiftKey);
            OwningControl.FocusObject = this;
          }
        }

        // Determine whether to scroll
        Rectangle rAvailableClent = OwningControl.CombinedPanes;
        // Shrinks the panes' combined area by the auto-scroll margin at top and bottom. For
        // example, with Y=0, Height=200 and a margin of 10, the band becomes 10 to 190, so a
        // pointer at y=5 scrolls up and one at y=190 scrolls down.
        rAvailableClent.Inflate(0, -OwningControl.Dimensions.AutoVScrollMargin);

        AutoScrollDirectionEnum AutoScrollDirection = AutoScrollDirectionEnum.None;
        if (e.Y < rAvailableClent.Y) {
          AutoScrollDirection |= AutoScrollDirectionEnum.Up;
        } else if (e.Y >= rAvailableClent.Bottom) {
          AutoScrollDirection |= AutoScrollDirectionEnum.Down;
        }
        // Called on every move that reaches here, so direction None is passed while the pointer is
        // inside the band.
        OwningControl.AutoScrollStart(AutoScrollDirection, false);
      }
    }
    /// <summary>
    /// Only a release of the button that started the capture ends it. A selection put off at press
    /// time is applied now, using the modifier keys held at release.
    /// </summary>
    internal void Item_OnCaptureMouseUp(object CaptureObject, object CaptureObjectID, MouseEventArgs e) {
      if (e.Button == OwningControl.CaptureState.CaptureButton) {
        OwningControl.CaptureState.ClearCaptureObject();
        OwningControl.AutoScrollOff();

        if (m_fHandleRelease) {
          bool fControlKey = ((AlnonixUserControl.ModifierKeys & Keys.Control) != Keys.None);
          bool fShiftKey   = ((AlnonixUserControl.ModifierKeys & Keys.Shift)   != Keys.None);

          OwningControl.HandleSelection(this, null, fControlKey, fShiftKey);
        }
      }
    }
    /// <summary>
    /// Escape abandons the capture; the release that follows then does not reach this item's
    /// mouse-up callback to select anything.
    /// </summary>
    internal void Item_OnCaptureKeyDown(object CaptureObject, object CaptureObjectID, KeyEventArgs e) {
      if (e.KeyCode == Keys.Escape) {
        OwningControl.CaptureState.ClearCaptureObject();
      }
    }

    /// <summary>
    /// Shared by the icon-part path (gp set) and the row-area path (gp null), and returns true when
    /// the event is consumed. The MouseEventHandled flag on strat means ItemClick or ItemReleased
    /// is raised at most once per mouse event, even when both paths reach here. A handler that sets
    /// Handled stops all further processing.
    /// </summary>
    private bool MouseEvent(Alnonix.Controls.GenericPartClass gp, Rectangle rArea, StrategyClass strat) {
      switch(strat.reason) {
        case StrategyReasonEnum.MouseDown:
        case StrategyReasonEnum.MouseMove: {
            ItemClickEventArgs e;

            if (! strat.MouseEventHandled) {
              strat.MouseEventHandled = true;

              if (gp == null) {
                e = new ItemClickEventArgs(UsageLocation, ItemClickAreaEnum.Item, this, null, null, strat.evArgs);
              } else {
                e = new ItemClickEventArgs(UsageLocation, ItemClickAreaEnum.ItemImage, this, null, gp, strat.evArgs);
              }
              OwningControl.CallItemClick(strat.reason, e);
              if (e.Handled) {
                return true;
              }
            }

            // Selection is handled here for presses on the icon part, and for presses on the row
            // area of a body item when the control's SelectableArea is None.
            bool fCallHandleSelection = false;
            if (gp != null) {
              fCallHandleSelection = true;
            } else if (UsageLocation == UsageLocationEnum.items && OwningControl.SelectableArea == SelectableAreaEnum.None) {
              fCallHandleSelection = true;
            }

            m_fHandleRelease = false;
            bool fWasSelected = this.Selected;
            // Left button only. Pressing an unselected item selects it at once. Pressing one that
            // is already selected puts selection off until release, so a drag can start without
            // changing the selection first.
            if (fCallHandleSelection && strat.evArgs.Button == MouseButtons.Left) {
              if (this.Selected) {
                m_fHandleRelease = true;
              } else {
                OwningControl.HandleSelection(this, null, strat.ControlKey, strat.ShiftKey);
              }
            }

            // Recomputes the deferral flag. In this case only a body item that was selected before
            // the press defers under item selection, so header and footer items never select on
            // release.
            if (fCallHandleSelection && strat.evArgs.Button == MouseButtons.Left) {
              m_fHandleRelease = false;
              if (UsageLocation == UsageLocationEnum.items && OwningControl.IsItemSelection && fWasSelected) {
                m_fHandleRelease = true;
              }

              // The hit rectangle is converted from the containing pane to control coordinates,
              // then shifted by the current horizontal transform so it matches where the part was
              // drawn.
              Rectangle rCapture = HelperFunctions.RectangleWW(strat.ContainingControl, OwningControl, rArea);
              rCapture.Offset(strat.XTransform, 0);

              // Capture is registered only for presses on the icon part. A left press on the plain
              // row area still returns true, but without capture.
              if (gp != null) {
                OwningControl.CaptureState.RegisterCaptureObject(
                  OwningControl,
                  gp,
                  null,
                  strat.reason,
                  strat.evArgs.Button,
                  rCapture,
                  OwningControl.PointToScreen(new Point(strat.evArgs.X, strat.evArgs.Y)),
                  null,
                  new Alnonix.Controls.CaptureObject_OnMouseMoveCallback(Item_OnCaptureMouseMove),
                  new Alnonix.Controls.CaptureObject_OnMouseUpCallback(Item_OnCaptureMouseUp),
                  new Alnonix.Controls.CaptureObject_OnKeyDownCallback(Item_OnCaptureKeyDown),
                  null,
                  null,
                  new Alnonix.Controls.CaptureObject_OnStateChangeCallback(Item_OnCaptureStateChangeCallback)
                );
                // The drag start point is recorded only when DragStyle is Detect.
                if (OwningControl.DragStyle == DragStyleEnum.Detect) {
                  OwningControl.CaptureState.RegisterDragPoint();
                }
              }
              return true;
            }
          }
          break;
        // Mouse-up only raises ItemReleased here. A selection put off at press time is applied by
        // Item_OnCaptureMouseUp instead.
        case StrategyReasonEnum.MouseUp: {
            if (! strat.MouseEventHandled) {
              strat.MouseEventHandled = true;

              ItemClickEventArgs e;

              if (gp == null) {
                e = new ItemClickEventArgs(UsageLocation, ItemClickAreaEnum.Item, this, null, null, strat.evArgs);
              } else {
                e = new ItemClickEventArgs(UsageLocation, ItemClickAreaEnum.ItemImage, this, null, gp, strat.evArgs);
              }
              OwningControl.CallItemReleased(strat.reason, e);
              if (e.Handled) {
                return true;
              }
            }
          }
          break;
      }
      return false;
    }

    /// <summary>
    /// Receives events from the icon parts. It first sets or clears this item as the flyby (hot)
    /// object, depending on whether item selection applies, then routes the event through
    /// MouseEvent with the part.
    /// </summary>
    internal void ItemIcon_PartsEvent(object sender, Alnonix.Controls.PartsEventArgs e) {
      if (UsageLocation == UsageLocationEnum.items && OwningControl.IsItemSelection) {
        OwningControl.FlybyObject = this;
      } else {
        OwningControl.FlybyObject = null;
      }
      if(MouseEvent(e.Part, e.rPart, e.strat)) {
        e.Handled = true;
      }
    }

    /// <summary>
    /// Widens the yTop and yBottom range to cover every item that shares a merged row header or
    /// merged cell with this one. Each chain runs from the main cell down through
    /// LowerSubordinateCell, one link per item. For example, this item at LastY 40 with height 20
    /// and a cell merged into the next item at LastY 60 with height 20 gives 40 to 80. On resize,
    /// each link is marked and its cached position and height are cleared, which forces the full
    /// MinY to MaxY range.
    /// </summary>
    private void InvalidateThis(ref bool fResize, ref int yTop, ref int yBottom, int MinY, int MaxY) {

      for(RowHeaderClass rh = RowHeader.MainCell ?? RowHeader; rh != null; rh = rh.LowerSubordinateCell) {
        // if some row header is resized the entire item and all following items need to be re-drawn
        ItemClass itemTemp = rh.OwningItem;
        if (fResize) {
          rh.MarkInvalidOutsideIn(true);
          itemTemp.LastHeight = -1;
          itemTemp.LastY = -1;
        }

        if (itemTemp.LastY < 0 || itemTemp.LastHeight < 0) {
          yTop    = MinY;
          yBottom = MaxY;
        } else {
          yTop    = Math.Min(yTop, itemTemp.LastY);
          yBottom = Math.Max(yBottom, itemTemp.LastY + itemTemp.LastHeight);
        }
      }

      if (Cells != null) {
        // Walks every column index, not only the visible ones, because a hidden column can still
        // take part in a merge.
        for(int i = 0; i < OwningControl.Columns.Count; i++) {
          CellClass c = Cells[i];

          for(CellClass mc = c.MainCell ?? c; mc != null; mc = mc.LowerSubordinateCell) {
            // if some cell is resized the entire item and all following items need to be re-drawn
            ItemClass itemTemp = mc.OwningItem;
            if (fResize) {
              mc.MarkInvalidOutsideIn(true);
              itemTemp.LastHeight = -1;
              itemTemp.LastY = -1;
            }

            if (itemTemp.LastY < 0 || itemTemp.LastHeight < 0) {
              yTop    = MinY;
              yBottom = MaxY;
            } else {
              yTop    = Math.Min(yTop, itemTemp.LastY);
              yBottom = Math.Max(yBottom, itemTemp.LastY + itemTemp.LastHeight);
            }

          }
        }
      }
    }

    /// <summary>
    /// An item has no separate outside-in path; both directions end in MarkInvalidInsideOut.
    /// </summary>
    internal void MarkInvalidOutsideIn(bool fResize) {
      MarkInvalidInsideOut(fResize);
    }
    internal void MarkInvalidOutsideIn() {
      MarkInvalidInsideOut(false);
    }

    /// <summary>
    /// Does nothing while the control is Initializing; Expand, Collapse, Move, Copy and the Visible
    /// setter raise that flag around their work. The strip starts at the cached LastY and height
    /// and may be widened by InvalidateThis. An item that was never placed (LastY -1) invalidates
    /// everything from MinY down to the bottom of the client area. For example, LastY 100 and
    /// LastHeight 18 with no merges gives a strip at Y 100 with Height 18.
    /// </summary>
    internal void MarkInvalidInsideOut(bool fResize) {
      if (OwningControl.Initializing) {
        return;
      }

      ItemsControlClass wLeft;
      ItemsControlClass wRight;

      GetContainingWindows(out wLeft, out wRight);

      int yTop = LastY;
      int yBottom = yTop + LastHeight;

      InvalidateThis(ref fResize, ref yTop, ref yBottom, Math.Max(yTop, wLeft.ClientRectangle.Y), wLeft.ClientRectangle.Y + wLeft.ClientRectangle.Height);

      Rectangle r = wLeft.ClientRectangle;
      r.Y = yTop;
      // On resize, the height stays at the full client height, so everything below the item is
      // redrawn as well, because the following rows move.
      if (! fResize) {
        r.Height = yBottom - yTop;
      }
      wLeft.MarkInvalidInsideOut(fResize, r);

      // wRight is null when there is no right pane; otherwise the same vertical strip is applied
      // there.
      if (wRight != null) {
        r = wRight.ClientRectangle;
        r.Y = yTop;
        if (! fResize) {
          r.Height = yBottom - yTop;
        }
        wRight.MarkInvalidInsideOut(fResize, r);
      }
    }
    internal void MarkInvalidInsideOut() {
      MarkInvalidInsideOut(false);
    }

    /// <summary>
    /// Returns the cached height when it was measured during the current painting pass. Without a
    /// Graphics it measures on a desktop-window device context and disposes it afterwards. Only
    /// LastHeight and PaintingCounter are updated here; LastY is not.
    /// </summary>
    internal int GetHeight(Graphics g) {
      int counter;

      if(PaintingCounter == OwningControl.PaintingCounter && LastHeight >= 0) {
        return LastHeight;
      }

      Graphics tempg = null;
      if (g == null) {
        tempg = g = Graphics.FromHwnd(NativeMethods.GetDesktopWindow());
      }

      int h = 0;

      // The row header counts only when row headers are shown and the header does not continue
      // into the next item.
      if (OwningControl.RowHeaders.Width > 0 && RowHeader != null && RowHeader.LowerSubordinateCell == null) {
        Size s = RowHeader.BestDimensions(g, -1);

        if(s.Height > h) h = s.Height;
      }

      // maxh tracks the tallest visible cell, and h only cells that end in this item (no
      // LowerSubordinateCell). fFound stays true when no visible cell ends here, including when no
      // column has width, and h is then replaced by maxh.
      bool    fFound = true;
      int maxh = 0;

      for(counter = 0; counter < OwningControl.Columns.Count; counter++) {
        CellClass c = Cells[counter];
        if (c.RealWidth > 0) {
          Size s = c.BestDimensions(g, -1);

          if(maxh < s.Height) maxh= s.Height;

          if (c.LowerSubordinateCell == null) {
            fFound = false;

            if(s.Height > h) h= s.Height;
          }
        }
      }
      if (fFound) {
        h = maxh;
      }
      // Minimum of 5 so an empty row still has a height. The item's own limits apply next, then
      // the control's limits, so the control's limits win. For example, cells of 14 and 22 with
      // MinHeight 25 and a control ItemMaxHeight of 20 give 22, then 25, then 20.
      if (h <= 0) {
        h = 5;
      }
      if (m_MinHeight > 0) {
        h = Math.Max(h, m_MinHeight);
      }
      if (m_MaxHeight > 0) {
        h = Math.Min(h, m_MaxHeight);
      }
      if (OwningControl.Dimensions.ItemMinHeight > 0) {
        h = Math.Max(h, OwningControl.Dimensions.ItemMinHeight);
      }
      if (OwningControl.Dimensions.ItemMaxHeight > 0) {
        h = Math.Min(h, OwningControl.Dimensions.ItemMaxHeight);
      }

      PaintingCounter = OwningControl.PaintingCounter;
      LastHeight = h;

      if (tempg != null) {
        tempg.Dispose();
      }

      return h;
    }

    /// <summary>
    /// Walks the columns of one pane in display order. The left pane covers positions 0 up to
    /// Left.Columns, and the right pane starts after those and runs for Right.Columns. For example,
    /// with 2 left and 3 right columns, the left pane uses positions 0 and 1 and the right uses 2
    /// to 4. PositionToIndex maps each position to a cell index. Returns true as soon as one cell
    /// handles the strategy.
    /// </summary>
    internal bool HandleItemCells(StrategyClass strat, bool fLeft, Rectangle rRealItem, int itemCount) {
      int startColumn = fLeft ? 0 : OwningControl.Splitter.Left.Columns;
      int endExclusive = fLeft ? OwningControl.Splitter.Left.Columns : OwningControl.Splitter.Right.Columns;
      endExclusive += startColumn;

      // X starts at 0 because StrategyRoutine_Item has already translated the graphics;
      // rRealItem.X holds the horizontal scroll offset.
      Point cellStart = new Point(0, rRealItem.Y);

      for(int cnt = startColumn; cnt < endExclusive; cnt++) {
        int idx = OwningControl.Columns.PositionToIndex(cnt);

        // Stops once the next column would begin past the right edge of the visible range.
        if(cellStart.X >= rRealItem.X + rRealItem.Width) {
          break;
        }

        CellClass c = Cells[idx];

        CellClass master = c;
        Point cellPos = cellStart;

        // Only the control's top item checks for a merge. If the cell belongs to a merge whose
        // main cell is elsewhere, GetMainCell returns that main cell and its offset, and the main
        // cell is drawn at the shifted position with its full size.
        if(this == TopItem) {
          Point cellDelta = new Point(0, 0);

          CellBaseClass cmBase;
          c.GetMainCell(ref cellDelta, out cmBase);
          if(cmBase != null) {
            cellPos.Offset(cellDelta.X, cellDelta.Y);
            master = (CellClass)cmBase;
          }
        }

        Size Dim = master.Dimensions;

        // Columns that end at or left of the scroll offset are skipped, as are zero-width ones.
        if(Dim.Width > 0 && cellStart.X + Dim.Width > rRealItem.X) {
          Rectangle rRealCell = new Rectangle(cellPos.X, cellPos.Y, Dim.Width, Dim.Height);
          // For mouse events, only the cell under the pointer is routed; painting and other
          // reasons visit every overlapping cell. The clip is narrowed to the cell and then
          // restored, so a cell cannot draw outside itself.
          if (!strat.IsMouseEvent || rRealCell.Contains(strat.pt)) {
            Region savedRegion = strat.g.Clip;

            strat.g.SetClip(rRealCell, CombineMode.Intersect);
            bool handled = master.StrategyRoutine(strat, rRealCell, itemCount, true);
            strat.g.Clip = savedRegion;

            if (handled) {
              return true;
            }
          }
        }
        // Advances by the column's own width, not the merged main cell's width, so the next column
        // keeps its place.
        cellStart.X += c.RealWidth;
      }
      // While painting, any space left after the last column is filled by a temporary filler cell
      // that reaches the right edge. For example, with X 50, Width 500 and columns ending at 380,
      // the filler covers 380 to 550. A new one is built on every paint and never stored.
      if (cellStart.X < rRealItem.Right && strat.reason == StrategyReasonEnum.Paint) {
        CellClass foobar = new CellClass(OwningControl, this, endExclusive, true);
        Rectangle rRealCell = new Rectangle(cellStart.X, rRealItem.Top, rRealItem.Width - (cellStart.X - rRealItem.X), rRealItem.Height);
        if (!strat.IsMouseEvent || rRealCell.Contains(strat.pt)) {
          Region savedRegion = strat.g.Clip;

          strat.g.SetClip(rRealCell, CombineMode.Intersect);
          bool handled = foobar.StrategyRoutine(strat, rRealCell, itemCount, true);
          strat.g.Clip = savedRegion;

          if (handled) {
            return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Chooses the left or right pane by comparing the strategy's control with the left window, and
    /// uses that pane's horizontal scroll offset. The graphics and the pointer are shifted by
    /// rItemCells.X minus the offset, so cells are laid out in column space. For example,
    /// rItemCells.X 20 and offset 100 give an XTransform of -80, so a column that starts at 100 is
    /// drawn at 20.
    /// </summary>
    internal bool StrategyRoutine_Item(StrategyClass strat, Rectangle rItemCells, int itemCount) {
      ItemsControlClass wLeft;
      ItemsControlClass wRight;

      GetContainingWindows(out wLeft, out wRight);

      bool fLeft = strat.ContainingControl == wLeft;
      int HorizontalOffset = fLeft ? OwningControl.HorizontalOffset : OwningControl.HorizontalOffsetRight;
      Rectangle rItemCellsDelta = new Rectangle(HorizontalOffset, rItemCells.Y, rItemCells.Width, rItemCells.Height);

      bool fHandled;

      int savedXTransform = strat.XTransform;
      System.Drawing.Drawing2D.Matrix savedTransform = strat.g.Transform;

      strat.XTransform = rItemCells.X - HorizontalOffset;
      strat.g.TranslateTransform(strat.XTransform, 0);

      int savedMouseX = strat.pt.X;
      strat.pt.X -= strat.XTransform;
      fHandled = HandleItemCells(strat, fLeft, rItemCellsDelta, itemCount);
      // The pointer, XTransform and graphics transform are restored, so callers and later items
      // see unchanged state.
      strat.pt.X = savedMouseX;

      strat.XTransform = savedXTransform;
      strat.g.Transform = savedTransform;

      return fHandled;
    }
    /// <summary>
    /// A dimension query aimed at this item just reports its rectangle. Otherwise the cells get the
    /// strategy first. Only if none handles it and the pointer lies inside the row does the row
    /// itself act: it registers as the hover object on MouseEnter, or passes mouse events to
    /// MouseEvent with no part.
    /// </summary>
    internal bool StrategyRoutine(StrategyClass strat, Rectangle rItem, int itemCount) {
      if (strat.IsDimensionCall && strat.objectDimensions == this) {
        strat.rDimensions = rItem;
        return true;
      }

      if (StrategyRoutine_Item(strat, rItem, itemCount)) {
        return true;
      }
      if (! rItem.Contains(strat.pt)) {
        return false;
      }

      if (strat.reason == StrategyReasonEnum.MouseEnter) {
        OwningControl.HoverState.RegisterHoverObject(this, null, new HoverObject_OnStateChangeCallback(this.Item_OnHoverStateChangeCallback));
        return true;
      }

      if (strat.IsMouseEvent && MouseEvent(null, rItem, strat)) {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Delegates to the cell in the given column.
    /// </summary>
    internal void TurnRadioButtonOff(int ColIndex) {
      Cells[ColIndex].TurnRadioButtonOff();
    }

    /// <summary>
    /// The item's cell collection.
    /// </summary>
    [Browsable(false)]
    [Description("The item's cell collection.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public CellCollectionClass Cells {
      // Created on first read with one cell per column that exists at that moment.
      get {
        if (m_Cells == null) {
          m_Cells = new CellCollectionClass(OwningControl, this);
          m_Cells.Count = OwningControl.Columns.Count;
        }
        return m_Cells;
      }
    }
    /// <summary>
    /// Cells are serialized only once they have been created, so untouched items add nothing to
    /// designer output.
    /// </summary>
    private bool ShouldSerializeCells() {
      return m_Cells != null;
    }

    /// <summary>
    /// Removes this item.
    /// </summary>
    [Usage(UsageLocationEnum.items)]
    [Description("Removes this item.")]
    public void Remove() {
      // Only body items can be removed. If the parent is left empty and is not the root, setting
      // its _CreateChildren to false runs RemoveChildren, which clears its expanded flag.
      if (UsageLocation != UsageLocationEnum.items) {
        throw new ControlException("Can't use this method with header or footer items.");
      }
      
      ItemClass OwningItem = this.OwningItem;

      OwningItem.Children.Remove(this);
      if (! OwningItem.HasChildren && ! OwningItem.IsRoot) {
        OwningItem._CreateChildren = false;
      }
    }

    /// <summary>
    /// The parent item of the item.
    /// </summary>
    [Description("The parent item of the item.")]
    [Browsable(false)]
    public ItemClass Parent {
      // Top-level items report no parent because their owner is the root item.
      get {
        ItemClass temp = null;
        if (m_OwningItem != RootItem) {
          temp = m_OwningItem;
        }
        return temp;
      }
    }
    /// <summary>
    /// True when this item is Item itself or one of Item's ancestors; the walk climbs through
    /// Parent until it runs out.
    /// </summary>
    internal bool IsParent(ItemClass Item) {
      while(Item != null) {
        if (Item == this) {
          return true;
        }

        Item = Item.Parent;
      }

      return false;
    }

    /// <summary>
    /// The item's top-most parent item. 
    /// </summary>
    [Browsable(false)]
    [Description("The item's top-most parent item. ")]
    public ItemClass TopParent {
      // Climbs owners until the next one is the root, so a top-level item returns itself.
      get {
        ItemClass ItemTemp;

        for(ItemTemp = this; ItemTemp.m_OwningItem != RootItem; ItemTemp = ItemTemp.m_OwningItem) {
        }

        return ItemTemp;
      }
    }

    /// <summary>
    /// The dependent items of the this item.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Usage(UsageLocationEnum.items)]
    [Browsable(false)]
    [Description("The dependent items of the this item.")]
    public ItemCollectionClass Children {
      // A header or footer item returns children only if it is the control's header or footer
      // parent. Body items return the collection, which is null if it was never created.
      get {
        if (UsageLocation == UsageLocationEnum.header && this != OwningControl.m_HeaderParent) {
          return null;
        }
        if (UsageLocation == UsageLocationEnum.footer && this != OwningControl.m_FooterParent) {
          return null;
        }

        return m_ChildItems;
      }
    }

    /// <exclude />
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool _CreateChildren {
      // Hidden plumbing for the designer. Setting true creates an empty collection once and
      // repaints. Setting false delegates to RemoveChildren, which throws for header and footer
      // items.
      get {
        return m_ChildItems != null;
      }
      set {
        if (value) {
          if (m_ChildItems == null) {
            m_ChildItems = new ItemCollectionClass(OwningControl, this);
            MarkInvalidInsideOut(false);
          }
        } else {
          RemoveChildren();
        }
      }
    }
    private bool ShouldSerializeChildren() {
      return m_ChildItems != null;
    }

    /// <summary>
    /// Removes the item's dependents.
    /// </summary>
    [Description("Removes the item's dependents.")]
    public void RemoveChildren() {
      // Empties the collection but keeps the object, then marks the item collapsed.
      if (UsageLocation != UsageLocationEnum.items) {
        throw new ControlException("Can't use this method with header or footer items.");
      }
      if (HasChildren) {
        Children.Clear();
      }
      m_fExpanded = false;
    }

    /// <summary>
    /// Indicates whether this item has dependents.
    /// </summary>
    [Usage(UsageLocationEnum.items)]
    [Description("Indicates whether this item has dependents.")]
    [Browsable(false)]
    public bool HasChildren {
      get {
        if (m_ChildItems == null) {
          return false;
        }
        // True only for an existing, non-empty collection, so a leaf with an empty collection
        // counts as having no children.
        return Children.Count > 0;
      }
    }

    /// <summary>
    /// The number of immediate dependents of this item.
    /// </summary>
    [Usage(UsageLocationEnum.items)]
    [Browsable(false)]
    [Description("The number of immediate dependents of this item.")]
    public int DirectChildCount {
      get {
        if (! HasChildren) {
          return 0;
        }

        return Children.Count;
      }
    }

    /// <summary>
    /// The number of all dependents of this item.
    /// </summary>
    [Browsable(false)]
    [Description("The number of all dependents of this item.")]
    [Usage(UsageLocationEnum.items)]
    public int TotalChildCount {
      get {
        if (! HasChildren) {
          return 0;
        }

        return Children.TotalItems;
      }
    }

    /// <summary>
    /// The total number of immediate and indirect dependents that are visible.
    /// </summary>
    [Browsable(false)]
    [Description("The total number of immediate and indirect dependents that are visible.")]
    [Usage(UsageLocationEnum.items)]
    public int TotalVisibleCount {
      // Zero when the item is itself hidden under a collapsed ancestor, even if it has visible
      // children inside.
      get {
        if (! Visible) {
          return 0;
        }

        if (! HasChildren) {
          return 0;
        }

        return Children.VisibleItems;
      }
    }

    /// <summary>
    /// Null for an item that has no owner, such as a fresh copy or the root.
    /// </summary>
    internal ItemCollectionClass OwningItemList() {
      if (m_OwningItem == null) {
        return null;
      }

      return m_OwningItem.Children;
    }

    /// <summary>
    /// The item's first sibling item.
    /// </summary>
    [Browsable(false)]
    [Description("The item's first sibling item.")]
    public ItemClass FirstSibling {
      // The list includes this item, so the first sibling can be the item itself.
      get {
        ItemCollectionClass List = OwningItemList();
        if (List == null) {
          return null;
        }

        int i = 0;
        if (i >= List.Count) {
          return null;
        }
        return List[i];
      }
    }

    /// <summary>
    /// The item's next sibling item.
    /// </summary>
    [Browsable(false)]
    [Description("The item's next sibling item.")]
    public ItemClass NextSibling {
      get {
        return m_NextInList;
      }
    }

    /// <summary>
    /// The item's previous sibling item.
    /// </summary>
    [Browsable(false)]
    [Description("The item's previous sibling item.")]
    public ItemClass PrevSibling {
      get {
        return m_PreviousInList;
      }
    }

    /// <summary>
    /// The item's last sibling item. 
    /// </summary>
    [Browsable(false)]
    [Description("The item's last sibling item. ")]
    public ItemClass LastSibling {
      get {
        ItemCollectionClass List = OwningItemList();
        if (List == null) {
          return null;
        }

        int i = List.Count - 1;
        if (i < 0) {
          return null;
        }
        return List[i];
      }
    }

    /// <summary>
    /// The item's first dependent.
    /// </summary>
    [Description("The item's first dependent.")]
    [Browsable(false)]
    public ItemClass FirstChild {
      get {
        if (! HasChildren) {
          return null;
        }

        return Children[0];
      }
    }

    /// <summary>
    /// The item's last dependent. 
    /// </summary>
    [Browsable(false)]
    [Description("The item's last dependent. ")]
    public ItemClass LastChild {
      get {
        if (! HasChildren) {
          return null;
        }

        return Children[Children.Count - 1];
      }
    }

    /// <summary>
    /// The item's last direct or indirect dependent.
    /// </summary>
    [Description("The item's last direct or indirect dependent.")]
    [Browsable(false)]
    public ItemClass LastDependent {
      // Descends through the last child at each level until it reaches a leaf. For example, with A
      // having children B and C, and C having child D, the result is D. Returns null when the item
      // has no children.
      get {
        ItemClass ItemTemp = this;

        ItemClass ItemLast = null;
        while(ItemTemp != null) {
          if (! ItemTemp.HasChildren) {
            break;
          }

          ItemLast = ItemTemp.Children.Last;
          ItemTemp = ItemLast;
        }

        return ItemLast;
      }
    }

    /// <summary>
    /// Next item in depth-first display order. A hidden item asked for the next visible item jumps
    /// to its nearest visible ancestor and returns that ancestor's next sibling directly, or null
    /// if it has none.
    /// </summary>
    internal ItemClass GetNextItem(bool VisibleOnly) {
      if (! Visible) {
        if (VisibleOnly) {
          ItemClass ItemPrev = GetPreviousItem(true);
          if (ItemPrev == null) {
            return null;
          }

          return ItemPrev.NextSibling;
        }
      }
      // The raw m_fExpanded flag is used here; HasChildren has already been checked.
      if (HasChildren) {
        if (! VisibleOnly || m_fExpanded) {
          return Children.First;
        }
      }

      // Climbs until some ancestor has a next sibling; past the last top-level item the result is
      // null.
      ItemClass ItemTemp = this;
      ItemClass ItemAfter = this.NextSibling;

      while(ItemAfter == null) {
        ItemClass ItemParent = ItemTemp.Parent;

        if (ItemParent == null) {
          return null;
        }

        ItemTemp = ItemParent;
        ItemAfter = ItemParent.NextSibling;
      }

      return ItemAfter;
    }

    /// <summary>
    /// A hidden item always returns its nearest visible ancestor, whatever VisibleOnly is.
    /// Otherwise, the first child returns its parent, and any other item returns the deepest last
    /// descendant of its previous sibling. For example, with P before this item and P having
    /// children Q and a leaf R, the result is R when P is expanded. With VisibleOnly and P
    /// collapsed, the result is P.
    /// </summary>
    internal ItemClass GetPreviousItem(bool VisibleOnly) {
      if (! Visible) {
        ItemClass ItemTemp = this;

        while(true) {
          ItemClass ItemParent = ItemTemp.Parent;

          if (ItemParent == null) {
            return null;
          }
          if (ItemParent.Visible) {
            return ItemParent;
          }

          ItemTemp = ItemParent;
        }
      }

      ItemClass ItemBefore = this.PrevSibling;
      if (ItemBefore == null) {
        ItemClass ItemParent = this.Parent;

        if (ItemParent == null) {
          return null;
        }

        return ItemParent;
      }

      ItemClass ItemCandidate = ItemBefore;
      while(true) {
        if (! ItemCandidate.HasChildren) {
          return ItemCandidate;
        }
        if (VisibleOnly && ! ItemCandidate.m_fExpanded) {
          return ItemCandidate;
        }

        ItemCandidate = ItemCandidate.LastChild;
      }
    }

    /// <summary>
    /// The next item (visible or hidden).
    /// </summary>
    [Browsable(false)]
    [Description("The next item (visible or hidden).")]
    public ItemClass Next {
      get {
        return GetNextItem(false);
      }
    }
      
    /// <summary>
    /// The next visible item.
    /// </summary>
    [Browsable(false)]
    [Description("The next visible item.")]
    public ItemClass NextVisible {
      get {
        return GetNextItem(true);
      }
    }

    /// <summary>
    /// The previous item (visible or hidden).
    /// </summary>
    [Description("The previous item (visible or hidden).")]
    [Browsable(false)]
    public ItemClass Previous {
      get {
        return GetPreviousItem(false);
      }
    }

    /// <summary>
    /// The previous visible item.
    /// </summary>
    [Description("The previous visible item.")]
    [Browsable(false)]
    public ItemClass PreviousVisible {
      get {
        return GetPreviousItem(true);
      }
    }

    /// <summary>
    /// The item's level number.
    /// </summary>
    [Browsable(false)]
    [Description("The item's level number.")]
    [Usage(UsageLocationEnum.items)]
    public int Level {
      // Top-level items are level 0, their children level 1, and so on, because the count starts
      // at -1 and Parent stops before the root.
      get {
        int level = -1;
        for(ItemClass itemTemp = this; itemTemp != null; itemTemp = itemTemp.Parent) {
          level++;
        }

        return level;
      }
    }

    /// <summary>
    /// The physical height of the item.
    /// </summary>
    [Browsable(false)]
    [Description("The physical height of the item.")]
    public int RealHeight {
      // Measured without a supplied Graphics, so GetHeight falls back to a desktop device context
      // unless the cache is valid.
      get {
        return GetHeight(null);
      }
    }

    /// <summary>
    /// Indicates whether this item is visible.
    /// </summary>
    [Usage(UsageLocationEnum.items)]
    [Description("Indicates whether this item is visible.")]
    [Category("Layout")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool Visible {
      // True when every ancestor is expanded. Expanded also requires children, which any ancestor
      // has. Top-level items are always visible.
      get {
        for(ItemClass ItemParent = Parent; ItemParent != null; ItemParent = ItemParent.Parent) {
          if (! ItemParent.Expanded) {
            return false;
          }
        }

        return true;
      }
      // Making an item visible expands each collapsed ancestor with the Simple style. Hiding it
      // collapses its parent and all of the parent's descendants, which also hides its siblings.
      // Initializing is raised during the change to hold off repainting.
      set {
        if (value == Visible) {
          return;
        }

        OwningControl.Initializing = true;
        if (value) {
          for(ItemClass ItemParent = Parent; ItemParent != null; ItemParent = ItemParent.Parent) {
            if (! ItemParent.Expanded) {
              ItemParent.Expand(ExpandStyleEnum.Simple);
            }
          }
        } else {
          ItemClass ItemParent = Parent;
          if (ItemParent != null) {
            ItemParent.Collapse(CollapseStyleEnum.All);
          }
        }
        OwningControl.Initializing = false;
      }
    }
    
    /// <summary>
    /// Indicates whether this item is expanded.
    /// </summary>
    [Browsable(false)]
    [Description("Indicates whether this item is expanded.")]
    [Category("Layout")]
    [Usage(UsageLocationEnum.items)]
    public bool Expanded {
      get {
        return m_fExpanded && HasChildren;
      }
    }

    /// <summary>
    /// The index of the item.
    /// </summary>
    [Browsable(false)]
    [Description("The index of the item.")]
    public int VisibleIndex {
      // Zero-based row position among visible items, or -1 when hidden. Each level adds the item
      // itself, its earlier siblings and their visible descendants. For example, with A expanded
      // over two visible children and then B, B gives 1 + 1 + 2 = 4, minus 1 = 3. A's second child
      // gives 2, then 3 at A's level, minus 1 = 2.
      get {
        if (! Visible) {
          return -1;
        }

        int index = 0;
        ItemClass topItem = this.RootItem;
        ItemClass Item = this;

        while(Item != null && Item != topItem) {
          ItemCollectionClass ItemList = Item.OwningItemList();
          if (ItemList == null) {
            return -1;
          }

          int cur = ItemList.IndexOf(Item);
          if (cur < 0) {
            return 0;
          }
          cur--;
          index++;

          if (cur >= 0) {
            index += cur + 1;
            for(; cur >= 0; cur--) {
              ItemClass Item2 = ItemList[cur];
              index += Item2.TotalVisibleCount;
            }
          }
          Item = ItemList.OwningItem;
        }

        return index - 1;
      }
    }

    /// <summary>
    /// Application-specific data.
    /// </summary>
    [Browsable(false)]
    [DefaultValue(null)]
    [Description("Application-specific data.")]
    public object[] TagObjects {
      get {
        return m_TagObjects;
      }
      set {
        m_TagObjects = value;
      }
    }
    private bool ShouldSerializeTagObjects() {
      return TagObjects != null;
    }

    /// <summary>
    /// Application-specific data.
    /// </summary>
    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    [Description("Application-specific data.")]
    public object TagObject {
      // A shortcut for slot 0 of TagObjects. The setter creates a one-element array only when none
      // exists; otherwise it overwrites slot 0 and keeps the other slots.
      get {
        if (m_TagObjects == null || m_TagObjects.Length == 0) {
          return null;
        }

        return m_TagObjects[0];
      }
      set {
        if (m_TagObjects == null || m_TagObjects.Length == 0) {
          m_TagObjects = new object[1];
        }

        m_TagObjects[0] = value;
      }
    }

    /// <summary>
    /// An application-specific string.
    /// </summary>
    [DefaultValue(null)]
    [Description("An application-specific string.")]
    [Category("Data")]
    public string TagString {
      get {
        return m_TagString;
      }
      set {
        if (m_TagString == value) {
          return;
        }

        m_TagString = value;
      }
    }

    /// <summary>
    /// Indicates whether the cells in this item are ignored for cell editing. 
    /// </summary>
    [DefaultValue(false)]
    [Category("Behavior")]
    [Usage(UsageLocationEnum.items)]
    [Description("Indicates whether the cells in this item are ignored for cell editing. ")]
    public bool EditIgnore {
      get {
        return m_EditIgnore;
      }
      // Only the setter checks the usage location; reading is allowed on any item.
      set {
        if (UsageLocation != UsageLocationEnum.items) {
          throw new ControlException("Can't use this property with header or footer items.");
        }

        m_EditIgnore = value;
      }
    }

    /// <summary>
    /// Indicates whether cells and the row header in this item are ignored for optimal column width calculation.
    /// </summary>
    [DefaultValue(false)]
    [Category("Behavior")]
    [Description("Indicates whether cells and the row header in this item are ignored for optimal column width calculation.")]
    public bool WidthIgnore {
      get {
        return m_WidthIgnore;
      }
      set {
        m_WidthIgnore = value;
      }
    }

    /// <summary>
    /// Indicates whether this item is enabled.
    /// </summary>
    [DefaultValue(true)]
    [Description("Indicates whether this item is enabled.")]
    [Category("Behavior")]
    public bool Enabled {
      get {
        return m_fEnabled;
      }
      // Repaints without resize, because the enabled state changes appearance but not height.
      set {
        if (m_fEnabled == value) {
          return;
        }

        m_fEnabled = value;
        MarkInvalidInsideOut(false);
      }
    }

    /// <summary>
    /// Expands the item so its dependents become visible.
    /// </summary>
    [Description("Expands the item so its dependents become visible.")]
    public void Expand(ExpandStyleEnum Style) {
      // Does nothing for an item already flagged expanded or one with no children. All expands
      // every descendant, DirectOnly collapses all children so only the direct level shows,
      // RestoreLast restores the children's saved state, and any other style leaves the children
      // as they were. After lifting Initializing, it updates the vertical scrollbar and raises
      // ItemExpanded.
      if (UsageLocation != UsageLocationEnum.items) {
        throw new ControlException("Can't use this method with header or footer items.");
      }
      if (m_fExpanded) {
        return;
      }
      if (! HasChildren) {
        return;
      }

      OwningControl.Initializing = true;

      m_fExpanded = true;
      Children.ExpandingParent();
      MarkInvalidInsideOut(true);

      switch(Style) {
        case ExpandStyleEnum.All: {
            if (Children != null) {
              Children.Expand(ExpandStyleEnum.All);
            }
          }
          break;
        case ExpandStyleEnum.DirectOnly: {
            if (Children != null) {
              Children.Collapse(CollapseStyleEnum.All);
            }
          }
          break;
        case ExpandStyleEnum.RestoreLast: {
            if (Children != null) {
              Children.RestoreLastExpandState();
            }
          }
          break;
      }

      OwningControl.Initializing = false;
      OwningControl.UpdateVerticalScrollbar();

      OwningControl.CallItemExpanded(new ItemExpandedEventArgs(this));
    }

    /// <summary>
    /// Collapses the item so its dependents are hidden.
    /// </summary>
    [Description("Collapses the item so its dependents are hidden.")]
    public void Collapse(CollapseStyleEnum Style) {
      // Does nothing unless the item is flagged expanded and has children. SaveCurrent first
      // records the children's expand state through SaveExpandState, then collapses them. The
      // descendants are collapsed before this item's flag is cleared, and ItemCollapsed is raised
      // once Initializing is lifted.
      if (UsageLocation != UsageLocationEnum.items) {
        throw new ControlException("Can't use this method with header or footer items.");
      }
      if (! m_fExpanded) {
        return;
      }

      if (! HasChildren) {
        return;
      }

      OwningControl.Initializing = true;
      switch(Style) {
        case CollapseStyleEnum.All: {
            if (Children != null) {
              Children.Collapse(CollapseStyleEnum.All);
            }
          }
          break;
        case CollapseStyleEnum.SaveCurrent: {
            Children.SaveExpandState();

            if (Children != null) {
              Children.Collapse(CollapseStyleEnum.All);
            }
          }
          break;
      }
      Children.CollapsingParent();
		  m_fExpanded = false;
      OwningControl.Initializing = false;

      OwningControl.CallItemCollapsed(new ItemCollapsedEventArgs(this));
    }

    /// <summary>
    /// The expand/collapse button style.
    /// </summary>
    [Usage(UsageLocationEnum.items)]
    [Description("The expand/collapse button style.")]
    [Category("Appearance")]
    [DefaultValue(ExpandCollapseButtonStyleEnum.Conditional)]
    public ExpandCollapseButtonStyleEnum ExpandCollapseButton {
      get {
        return m_ExpandCollapseButton;
      }
      // Repaints without resize, because only the button or default icon changes.
      set {
        if (UsageLocation != UsageLocationEnum.items) {
          throw new ControlException("Can't use this property with header or footer items.");
        }

        if (m_ExpandCollapseButton == value) {
          return;
        }

        m_ExpandCollapseButton = value;
        MarkInvalidInsideOut(false);
      }
    }

    /// <summary>
    /// The item image displayed in this item.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [Description("The item image displayed in this item.")]
    [Category("Appearance")]
    [Editor(typeof(ImageEditor), typeof(UITypeEditor))]
    [Usage(UsageLocationEnum.items)]
    public System.Drawing.Image Image {
      // Reads only an image set explicitly through this property; the default icon is not
      // returned. Setting null removes the explicit part, so the default icon from
      // GetDefaultIconPart appears again.
      get {
        ImagePartClass p = (ImagePartClass)m_IconPart;
        if (p == null) {
          return null;
        }

        return p.Image;
      }
      set {
        if (UsageLocation != UsageLocationEnum.items) {
          throw new ControlException("Can't use this property with header or footer items.");
        }

        m_IconParts = null;
        m_IconPart = null;

        if (value != null) {
          System.Drawing.Image imageTemp = value;

          m_IconPart = new ImagePartClass(imageTemp);
          m_IconParts = new PartsCollectionClass(this);
          m_IconParts.Add(m_IconPart);
        }
      }
    }

    /// <summary>
    /// An expanded item uses the control's expanded image. Otherwise, Hide uses the leaf image,
    /// Show the expandable image, and Conditional or an unknown style picks between them by
    /// HasChildren. Returns null when the chosen control image is not set, and builds a new part on
    /// each call.
    /// </summary>
    internal GenericPartClass GetDefaultIconPart() {
      System.Drawing.Image imageTemp = null;
      if (Expanded) {
        imageTemp = OwningControl.ItemExpandedImage;
      } else {
        switch (ExpandCollapseButton) {
          case ExpandCollapseButtonStyleEnum.Hide: {
              imageTemp = OwningControl.ItemLeafImage;
            }
            break;
          case ExpandCollapseButtonStyleEnum.Conditional:
          default: {
              if (HasChildren) {
                imageTemp = OwningControl.ItemExpandableImage;
              } else {
                imageTemp = OwningControl.ItemLeafImage;
              }
            }
            break;
          case ExpandCollapseButtonStyleEnum.Show: {
              imageTemp = OwningControl.ItemExpandableImage;
            }
            break;
        }
      }

      if (imageTemp == null) {
        return null;
      }

      return new ImagePartClass(imageTemp);
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal GenericPartClass IconPart {
      get {
        if (m_IconPart != null) {
          return m_IconPart;
        }

        return GetDefaultIconPart();
      }
    }
    /// <summary>
    /// When no image is set explicitly, this calls GetDefaultIconPart, so the result depends on the
    /// control's images.
    /// </summary>
    private bool ShouldSerializeIconPart() {
      return IconPart != null;
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal PartsCollectionClass IconParts {
      // Without an explicit image, a fresh collection holding a fresh default part is built on
      // each read. The shared counter keeps the Add from triggering PartChanged; because it is
      // static, it does so for every item during that moment.
      get {
        if (m_IconParts != null) {
          return m_IconParts;
        }

        GenericPartClass gp = GetDefaultIconPart();
        if (gp == null) {
          return null;
        }

        PartsCollectionClass pc = new PartsCollectionClass(this);
        // Set PartChanged to not happen while adding the internal default part
        m_fTemporaryPartChanged++;
        pc.Add(gp);
        m_fTemporaryPartChanged--;

        return pc;
      }
    }

    /// <summary>
    /// The minimum height of this item.
    /// </summary>
    [DefaultValue(0)]
    [Description("The minimum height of this item.")]
    [Category("Layout")]
    public int MinHeight {
      get {
        return m_MinHeight;
      }
      set {
        // Negative heights throw. A new value invalidates with resize, because rows below may
        // move.
        if (value < 0) {
          throw new ArgumentOutOfRangeException();
        }
        if (m_MinHeight == value) {
          return;
        }

        m_MinHeight = value;
        MarkInvalidInsideOut(true);
      }
    }

    /// <summary>
    /// The maximum height of this item.
    /// </summary>
    [DefaultValue(0)]
    [Description("The maximum height of this item.")]
    [Category("Layout")]
    public int MaxHeight {
      get {
        return m_MaxHeight;
      }
      set {
        if (value < 0) {
          throw new ArgumentOutOfRangeException();
        }
        if (m_MaxHeight == value) {
          return;
        }

        m_MaxHeight = value;
        MarkInvalidInsideOut(true);
      }
    }

    /// <summary>
    /// The background color of the item's cells.
    /// </summary>
    [Description("The background color of the item's cells.")]
    [Category("Appearance")]
    [DefaultValue(typeof(Color), "")]
    public Color BackColor {
      get {
        return m_BackColor;
      }
      set {
        // Only an actual change repaints, and without resize, because colors do not affect height.
        if (m_BackColor == value) {
          return;
        }

        m_BackColor = value;
        MarkInvalidInsideOut(false);
      }
    }
    private bool ShouldSerializeBackColor() {
      return BackColor != Color.Empty;
    }

    /// <summary>
    /// The foreground color of the item's cells.
    /// </summary>
    [Description("The foreground color of the item's cells.")]
    [Category("Appearance")]
    [DefaultValue(typeof(Color), "")]
    public Color ForeColor {
      get {
        return m_ForeColor;
      }
      set {
        if (m_ForeColor == value) {
          return;
        }

        m_ForeColor = value;
        MarkInvalidInsideOut(false);
      }
    }
    private bool ShouldSerializeForeColor() {
      return ForeColor != Color.Empty;
    }

    /// <summary>
    /// The background color of the item's cells, if the item is selected.
    /// </summary>
    [Description("The background color of the item's cells, if the item is selected.")]
    [Category("Appearance")]
    [DefaultValue(typeof(Color), "")]
    public Color BackColorSelected {
      get {
        return m_BackColorSelected;
      }
      set {
        if (m_BackColorSelected == value) {
          return;
        }

        m_BackColorSelected = value;
        MarkInvalidInsideOut(false);
      }
    }
    private bool ShouldSerializeBackColorSelected() {
      return BackColorSelected != Color.Empty;
    }

    /// <summary>
    /// The foreground color of the item's cells, if the item is selected.
    /// </summary>
    [Description("The foreground color of the item's cells, if the item is selected.")]
    [DefaultValue(typeof(Color), "")]
    [Category("Appearance")]
    public Color ForeColorSelected {
      get {
        return m_ForeColorSelected;
      }
      set {
        if (m_ForeColorSelected == value) {
          return;
        }

        m_ForeColorSelected = value;
        MarkInvalidInsideOut(false);
      }
    }
    private bool ShouldSerializeForeColorSelected() {
      return ForeColorSelected != Color.Empty;
    }

    /// <summary>
    /// Indicates whether this item is selected.
    /// </summary>
    [Usage(UsageLocationEnum.items)]
    [Description("Indicates whether this item is selected.")]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool Selected {
      // The branch depends on the owning item's location. For the body, it updates the control's
      // selection list, moves focus under single item selection, sets the flag and raises
      // SelectionChanged. For headers and footers, it clears every selection in that section
      // first, so at most one item there stays selected, even when the value is false.
      get {
        return m_fSelected;
      }
      set {
        if (m_fSelected == value) {
          return;
        }

        if (OwningItem.UsageLocation == UsageLocationEnum.items) {
          if (value) {
            OwningControl.AddItemSelection(this);
          } else {
            OwningControl.RemoveItemSelection(this);
          }

          if (value && OwningControl.IsItemSelection && OwningControl.IsSingleSelection) {
            OwningControl.FocusObject = this;
          }

          _SetSelection(value);

          OwningControl.CallSelectionChanged(new System.EventArgs());
        } else if (OwningItem.UsageLocation == UsageLocationEnum.header) {
          OwningControl.Headers.ClearSelections();
          m_fSelected = value;
          MarkInvalidInsideOut(false);
        } else if (OwningItem.UsageLocation == UsageLocationEnum.footer) {
          OwningControl.Footers.ClearSelections();
          m_fSelected = value;
          MarkInvalidInsideOut(false);
        }
      }
    }

    /// <summary>
    /// Sets the flag and repaints without touching the control's selection list or raising
    /// SelectionChanged.
    /// </summary>
    internal void _SetSelection(bool fOn) {
      m_fSelected = fOn;
      MarkInvalidInsideOut(false);
    }

    /// <summary>
    /// Vertically scrolls the item into view so it is displayed in the tree control's client area.
    /// </summary>
    [Description("Vertically scrolls the item into view so it is displayed in the tree control's client area.")]
    public void ScrollIntoView() {
      // Header and footer items are ignored. Setting Visible first expands every collapsed
      // ancestor. An empty view or an item at or above the current top makes the item the top
      // item. An item further down is passed to SetBottomItem.
      if (UsageLocation != UsageLocationEnum.items) {
        return;
      }

      Visible = true;
      ItemClass topItem = OwningControl.TopItem;

      if (topItem == null) {
        OwningControl.TopItem = this;
        return;
      }
      if (UsageLocation != UsageLocationEnum.items) {
        throw new ControlException("Can't use this method with header or footer items.");
      }
      int topVisibleIndex  = topItem.VisibleIndex;
      int thisVisibleIndex = VisibleIndex;

      if (thisVisibleIndex < topVisibleIndex) {
        OwningControl.TopItem = this;
      } else if (thisVisibleIndex == topVisibleIndex) {
        OwningControl.TopItem = this;
      } else {
        // Find itemBottom such that this Item is the last in that window
        // & if it does not fit, use itemTop
        OwningControl.SetBottomItem(this, true);
      }
    }

    /// <summary>
    /// The item's row header.
    /// </summary>
    [Description("The item's row header.")]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public RowHeaderClass RowHeader {
      // Created on first read. Copy reads it too, so copying an item always creates the source's
      // row header.
      get {
        if (m_RowHeader == null) {
          m_RowHeader = new RowHeaderClass(OwningControl, this);
        }
        return m_RowHeader;
      }
    }

    /// <summary>
    /// The first cell in the item's cell collection.
    /// </summary>
    [Browsable(false)]
    [Description("The first cell in the item's cell collection.")]
    public CellClass FirstCell {
      get {
        // Reading Cells creates the collection if needed, so this check is on the column count
        // taken at that time.
        if (Cells.Count <= 0) {
          return null;
        }
        return Cells[0];
      }
    }

    /// <summary>
    /// The last cell in the item's cell collection.
    /// </summary>
    [Browsable(false)]
    [Description("The last cell in the item's cell collection.")]
    public CellClass LastCell {
      get {
        if (Cells.Count <= 0) {
          return null;
        }

        return Cells[Cells.Count - 1];
      }
    }

    /// <summary>
    /// The first displayed cell in the item's cell collection.
    /// </summary>
    [Browsable(false)]
    [Description("The first displayed cell in the item's cell collection.")]
    public CellClass FirstDisplayedCell {
      get {
        if (Cells.Count <= 0) {
          return null;
        }

        // Uses the column collection's index of the first displayed and visible column to pick the
        // cell.
        return Cells[OwningControl.Columns.FirstDisplayedAndVisibleIndex];
      }
    }

    /// <summary>
    /// The last displayed cell in the item's cell collection.
    /// </summary>
    [Description("The last displayed cell in the item's cell collection.")]
    [Browsable(false)]
    public CellClass LastDisplayedCell {
      get {
        if (Cells.Count <= 0) {
          return null;
        }

        return Cells[OwningControl.Columns.LastDisplayedAndVisibleIndex];
      }
    }

    [Browsable(false)]
    public UsageLocationEnum UsageLocation {
      get {
        return m_UsageLocation;
      }
    }

    /// <summary>
    /// wRight comes back null when the control shows no right pane, which MarkInvalidInsideOut
    /// checks.
    /// </summary>
    internal void GetContainingWindows(out ItemsControlClass wLeft, out ItemsControlClass wRight) {
      SftTree.GetContainingWindows(OwningControl, UsageLocation, out wLeft, out wRight);
    }

    /// <summary>
    /// Both lookups depend on UsageLocation, so header and footer items resolve to their own
    /// section's top and root items.
    /// </summary>
    internal ItemClass TopItem {
      get {
        return SftTree.GetTopItem(OwningControl, UsageLocation);
      }
    }
    internal ItemClass RootItem {
      get {
        return SftTree.GetRootItem(OwningControl, UsageLocation);
      }
    }

    /// <summary>
    /// Adds a new dependent to the current item. The new item is added as the last dependent. 
    /// </summary>
    [Description("Adds a new dependent to the current item. The new item is added as the last dependent. ")]
    public ItemClass Add() {
      // Makes sure the child collection exists, then appends a new last child.
      _CreateChildren = true;

      return Children.Add();
    }
    internal void Add(ItemClass item) {
      _CreateChildren = true;

      Children.Add(item);
    }

    /// <summary>
    /// Adds a new dependent to the current item. The new item is added as the last dependent. 
    /// </summary>
    [Description("Adds a new dependent to the current item. The new item is added as the last dependent. ")]
    public ItemClass Add(string[] CellTexts) {
      _CreateChildren = true;

      return Children.Add(CellTexts);
    }
    /// <summary>
    /// Adds a new dependent to the current item. The new item is added as the last dependent. 
    /// </summary>
    [Description("Adds a new dependent to the current item. The new item is added as the last dependent. ")]
    public ItemClass Add(string CellText) {
      _CreateChildren = true;

      return Children.Add(CellText);
    }

    /// <summary>
    /// Inserts a new item as the first sibling of this item.
    /// </summary>
    [Description("Inserts a new item as the first sibling of this item.")]
    public ItemClass InsertFirst() {
      // The sibling list is the parent's, or the root's for a top-level item. Setting
      // _CreateChildren here also gives this item its own child collection.
      ItemClass ItemParent = (Parent == null) ? RootItem : Parent;
      _CreateChildren = true;
      return ItemParent.Children.InsertFirst(this);
    }
    internal ItemClass InsertFirst(ItemClass item) {
      ItemClass ItemParent = (Parent == null) ? RootItem : Parent;
      _CreateChildren = true;
      return ItemParent.Children.InsertFirst(item);
    }

    /// <summary>
    /// Inserts a new item as the last sibling of this item.
    /// </summary>
    [Description("Inserts a new item as the last sibling of this item.")]
    public ItemClass InsertLast() {
      ItemClass ItemParent = (Parent == null) ? RootItem : Parent;
      _CreateChildren = true;
      return ItemParent.Children.InsertLast(this);
    }
    internal ItemClass InsertLast(ItemClass item) {
      ItemClass ItemParent = (Parent == null) ? RootItem : Parent;
      _CreateChildren = true;
      return ItemParent.Children.InsertLast(item);
    }

    /// <summary>
    /// Inserts a new item as the next sibling of this item.
    /// </summary>
    [Description("Inserts a new item as the next sibling of this item.")]
    public ItemClass InsertAfter() {
      ItemClass ItemParent = (Parent == null) ? RootItem : Parent;
      _CreateChildren = true;
      return ItemParent.Children.InsertAfter(this);
    }
    internal void InsertAfter(ItemClass item) {
      ItemClass ItemParent = (Parent == null) ? RootItem : Parent;
      _CreateChildren = true;
      ItemParent.Children.InsertAfter(this, item);
    }

    /// <summary>
    /// Inserts a new item as the previous sibling of this item.
    /// </summary>
    [Description("Inserts a new item as the previous sibling of this item.")]
    public ItemClass InsertBefore() {
      ItemClass ItemParent = (Parent == null) ? RootItem : Parent;
      _CreateChildren = true;
      return ItemParent.Children.InsertBefore(this);
    }
    internal void InsertBefore(ItemClass item) {
      ItemClass ItemParent = (Parent == null) ? RootItem : Parent;
      _CreateChildren = true;
      ItemParent.Children.InsertBefore(this, item);
    }

    /// <summary>
    /// Moves an item to a new position in the tree control.
    /// </summary>
    [Description("Moves an item to a new position in the tree control.")]
    public ItemClass Move(ItemClass ItemTarget, MoveStyleEnum Style) {
      // Initializing is held during the move and reset on both the success path and the exception
      // path, before the exception is rethrown.
      ItemClass ItemNew = null;
      if (UsageLocation != UsageLocationEnum.items) {
        throw new ControlException("Can't use this method with header or footer items.");
      }

      OwningControl.Initializing = true;

      ItemClass ItemParent = (Parent == null) ? RootItem : Parent;
      _CreateChildren = true;

      try {
        ItemNew = ItemParent.Children.Move(this, ItemTarget, Style);

        OwningControl.Initializing = false;
      } catch(Exception) {
        OwningControl.Initializing = false;
        throw;
      }

      return ItemNew;
    }
    /// <summary>
    /// Moves the item into the given collection with the same Initializing handling as the other
    /// Move.
    /// </summary>
    public ItemClass Move(ItemCollectionClass ItemCollection) {
      ItemClass ItemNew = null;
      if (UsageLocation != UsageLocationEnum.items) {
        throw new ControlException("Can't use this method with header or footer items.");
      }

      OwningControl.Initializing = true;

      try {
        ItemNew = ItemCollection.Move(this);

        OwningControl.Initializing = false;
      } catch(Exception) {
        OwningControl.Initializing = false;
        throw;
      }

      return ItemNew;
    }

    /// <summary>
    /// Copies an item to a new position in the tree control.
    /// </summary>
    [Description("Copies an item to a new position in the tree control.")]
    public ItemClass Copy(ItemClass ItemTarget, CopyStyleEnum Style, bool fDeep) {
      // Builds the copy in the target item's control, then places it relative to ItemTarget
      // through this item's parent collection. Initializing is reset on failure before the
      // exception is rethrown.
      if (UsageLocation != UsageLocationEnum.items) {
        throw new ControlException("Can't use this method with header or footer items.");
      }

      OwningControl.Initializing = true;

      ItemClass ItemNew =null;
      ItemClass ItemParent = (Parent == null) ? RootItem : Parent;
      try {
        ItemNew = Copy(ItemTarget.OwningControl, fDeep);

        ItemParent.Children.Copy(ItemNew, ItemTarget, Style);

        OwningControl.Initializing = false;
      } catch(Exception) {
        OwningControl.Initializing = false;
        throw;
      }

      return ItemNew;
    }
    /// <summary>
    /// Builds a detached body item in the target control and copies colors, flags, height limits,
    /// image, button style, row header, cells and tags. Selection and cached layout are not copied,
    /// so the copy starts unselected with an unknown height. The TagObjects array is cloned, but
    /// its elements are shared, since Array.Clone is shallow. A deep copy recursively appends
    /// copies of the children in order.
    /// </summary>
    internal ItemClass Copy(SftTree toOwningControl, bool fDeep) {
      ItemClass Item = new ItemClass(toOwningControl, UsageLocationEnum.items);

      Item.m_BackColor                      =       m_BackColor;
      Item.m_ForeColor                      =       m_ForeColor;
      Item.m_BackColorSelected              =       m_BackColorSelected;
      Item.m_ForeColorSelected              =       m_ForeColorSelected;
      Item.m_fExpanded                      =       m_fExpanded;
      Item.m_fEnabled                       =       m_fEnabled;
      Item.m_EditIgnore                     =       m_EditIgnore;
      Item.m_WidthIgnore                    =       m_WidthIgnore;
      Item.m_MinHeight                      =       m_MinHeight;
      Item.m_MaxHeight                      =       m_MaxHeight;
      Item.Image                            =       Image;
      Item.m_ExpandCollapseButton           =       m_ExpandCollapseButton;
      Item.m_RowHeader                      =       RowHeader.Copy(Item);
      // m_Cells may not have been created yet; the copy then creates its own cells on demand.
      Item.m_Cells                          =       (m_Cells != null) ? m_Cells.Copy(Item) : null;
      if (TagObjects != null) {
        Item.m_TagObjects                   =       (object[])TagObjects.Clone();
      }
      Item.m_TagString                      =       TagString;

      if (fDeep && HasChildren) {
        foreach(ItemClass ItemOld in Children) {
          ItemClass ItemNew = ItemOld.Copy(toOwningControl, true);

          Item.Add(ItemNew);
        }
      }

      return Item;
    }
    /// <summary>
    /// Copies the item into the given collection's control and appends it there, with the same
    /// Initializing handling.
    /// </summary>
    public ItemClass Copy(ItemCollectionClass ItemCollection, bool fDeep) {
      if (UsageLocation != UsageLocationEnum.items) {
        throw new ControlException("Can't use this method with header or footer items.");
      }

      OwningControl.Initializing = true;

      ItemClass ItemNew = null;
      try {
        ItemNew = Copy(ItemCollection.OwningControl, fDeep);

        ItemCollection.Add(ItemNew);

        OwningControl.Initializing = false;
      } catch(Exception) {
        OwningControl.Initializing = false;
        throw;
      }

      return ItemNew;
    }

    /// <summary>
    /// False when there is no owning control; otherwise true only for the root item of this item's
    /// section.
    /// </summary>
    internal bool IsRoot {
      get {
        if (OwningControl == null) {
          return false;
        }

        if (this == SftTree.GetRootItem(OwningControl, UsageLocation)) {
          return true;
        }

        return false;
      }
    }
  }
}
