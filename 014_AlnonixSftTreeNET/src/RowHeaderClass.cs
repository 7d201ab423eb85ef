/*
 * Implements the row header cell of one item, whether that item sits in the header, footer or
 * items area, and routes painting, dimension queries, hover tests and mouse input through
 * StrategyRoutine. StrategyRoutine works out the selected and hot state, including rows merged
 * beneath. It paints the background, lets the row header parts renderer act first, and then falls
 * back to MouseEvent. A left mouse down registers a capture with the move, up and Escape callbacks
 * below, and two flags carry state across that capture. In the header and footer, the row header
 * behaves like a push button that raises clicked events on release.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET {
  /// <summary>
  /// An instance of the RowHeaderClass class describes one individual row header in
  /// a SftTree/NET control.
  /// </summary>
  ///
  [Description("An instance of the RowHeaderClass class describes one individual " +
    "row header in a SftTree/NET control.")]
  public class RowHeaderClass:CellBaseClass, IPartOwner, IOwningControl, IOwningControlBase {
    /// <summary>
    /// Backing field for WidthIgnore; Copy carries it over to the new row header.
    /// </summary>
    private bool m_WidthIgnore;
    /// <summary>
    /// Set on mouse down when the item was already selected, so that HandleSelection runs on mouse
    /// up instead; any pointer movement during the capture clears it.
    /// </summary>
    private bool m_fHandleRelease;
    /// <summary>
    /// True from capture registration until release, Escape or drag detection; while set,
    /// StrategyRoutine paints the row header as both selected and hot.
    /// </summary>
    private bool m_fCaptured;

    /// <summary>
    /// Shares the owning control and item with the base cell; Copy also creates row headers through
    /// this constructor.
    /// </summary>
    internal RowHeaderClass(SftTree OwningControl, ItemClass OwningItem)
      :base(OwningControl, OwningItem) {
    }

    [Browsable(false)]
    SftTree IOwningControl.OwningControl {
      get { return (SftTree)base.OwningControl; }
    }

    /// <summary>
    /// The base owning control is passed in as a SftTree by the constructor, which is why this cast
    /// and the interface casts above hold.
    /// </summary>
    SftTree OwningControl {
      get { return (SftTree)base.OwningControl; }
    }

    [Browsable(false)]
    AlnonixUserControl IOwningControlBase.OwningControl {
      get { return base.OwningControl; }
    }

    /// <summary>
    /// The owning item of the row header.
    /// </summary>
    [Description("The owning item of the row header.")]
    internal ItemClass OwningItem {
      get { return (ItemClass)base.OwningItem; }
    }

    /// <summary>
    /// A change in one of the parts invalidates the whole owning item, passing on whether the size
    /// may have changed.
    /// </summary>
    void IPartOwner.PartChanged(GenericPartClass gp, bool fResize) {
      OwningItem.MarkInvalidInsideOut(fResize);
    }

    /// <summary>
    /// Part actions reach the application as an item click in the RowHeader area with no column.
    /// </summary>
    void IPartOwner.PartAction(GenericPartClass gp, MouseEventArgs me,
      StrategyReasonEnum reason) {
      var ica = new ItemClickEventArgs(OwningItem.UsageLocation, ItemClickAreaEnum.RowHeader,
        OwningItem, null, gp, me);
      OwningControl.CallItemClick(reason, ica);
    }

    /// <summary>
    /// Automatic orientation is resolved by where the item lives: header and footer use their own
    /// defaults, and all other rows use the control default. An explicit setting is cast straight
    /// to OrientationEnum.
    /// </summary>
    OrientationEnum IPartOwner.GetOrientation() {
      if(Orientation == OrientationOptionalEnum.Automatic) {
        switch(OwningItem.UsageLocation) {
        case UsageLocationEnum.header:
          return OwningControl.Headers.OrientationDefault;
        case UsageLocationEnum.footer:
          return OwningControl.Footers.OrientationDefault;
        default:
          return OwningControl.OrientationDefault;
        }
      } else
        return (OrientationEnum)Orientation;
    }

    bool IPartOwner.GetEnabled() {
      return GetEnabled();
    }

    /// <summary>
    /// Enabled only when this cell, its item and the row header settings are all enabled; this
    /// decides gray text and whether a mouse down goes on to capture.
    /// </summary>
    bool GetEnabled() {
      return Enabled && OwningItem.Enabled && OwningControl.RowHeaders.Enabled;
    }

    /// <summary>
    /// Reports selection only for rows in the items area while the control selects whole items, so
    /// header and footer row headers report false here.
    /// </summary>
    bool IPartOwner.GetSelected() {
      bool fIsSelectable =
        OwningItem.UsageLocation==UsageLocationEnum.items && OwningControl.IsItemSelection;
      return fIsSelectable && OwningItem.Selected;
    }

    /// <summary>
    /// StrategyRoutine sets the flyby object to either the item or this row header, so both count
    /// as hot.
    /// </summary>
    bool IPartOwner.GetHot() {
      return OwningControl.FlybyObject==OwningItem || OwningControl.FlybyObject==this;
    }

    bool IPartOwner.GetShowUnderline() {
      return OwningControl.RowHeaders.FlybyHighlight &&
        OwningControl.RowHeaders.FlybyHighlightUnderline;
    }

    internal override OrientationEnum GetCellOrientation() {
      return ((IPartOwner)this).GetOrientation();
    }

    /// <summary>
    /// Row headers never merge horizontally; vertical merging follows the RowHeaders defaults.
    /// </summary>
    internal override bool GetMergeWithNext() {
      return false;
    }

    internal override bool GetMergeWithLower() {
      return OwningControl.RowHeaders.MergeWithLowerDefault;
    }

    internal override bool GetAllowMergeFromPrevious() {
      return false;
    }

    internal override bool GetAllowMergeFromUpper() {
      return OwningControl.RowHeaders.AllowMergeFromUpperDefault;
    }

    /// <summary>
    /// Header and footer row headers can always be selected (a selected state there acts as the
    /// pressed look), while items need item selection. With MultipleItems, a main cell pushes the
    /// same state down the LowerSubordinateCell chain until it reaches null.
    /// </summary>
    void SetSelected(bool fSelected) {
      bool fIsSelectable =
        OwningItem.UsageLocation!=UsageLocationEnum.items || OwningControl.IsItemSelection;
      if(fIsSelectable) {
        OwningItem.Selected = fSelected;
        if(OwningControl.SelectionStyle==SelectionStyleEnum.MultipleItems && !IsSubordinate) {
          for(RowHeaderClass rh=LowerSubordinateCell; rh!=null; rh=rh.LowerSubordinateCell)
            rh.OwningItem.Selected = fSelected;
        }
      }
    }

    /// <summary>
    /// The control applies its click rules for Ctrl and Shift to the owning item with no column,
    /// and the merged rows are then brought into line.
    /// </summary>
    void HandleSelection(ItemClass item, bool fCtrlKey, bool fShiftKey) {
      OwningControl.HandleSelection(OwningItem, null, fCtrlKey, fShiftKey);
      bool fIsSelectable =
        OwningItem.UsageLocation!=UsageLocationEnum.items || OwningControl.IsItemSelection;
      // With multiple item selection, the rows merged beneath take on the item's new state.
      if(
        fIsSelectable && OwningControl.SelectionStyle==SelectionStyleEnum.MultipleItems) {
        SetSelected(OwningItem.Selected);
      }
    }

    /// <summary>
    /// Hover changes only repaint this cell without a resize.
    /// </summary>
    void RowHeader_OnHoverStateChangeCallback(object HoverObject, object HoverObjectID) {
      MarkInvalidInsideOut(false);
    }

    internal void RowHeader_OnCaptureStateChangeCallback(object CaptureObject,
      object CaptureObjectID) {
      MarkInvalidInsideOut(false);
    }

    /// <summary>
    /// Runs for each mouse move while this row header or one of its parts holds the capture.
    /// </summary>
    internal void RowHeader_OnCaptureMouseMove(object CaptureObject, object CaptureObjectID,
      MouseEventArgs e) {
      // Moves inside the HasMoved threshold are ignored, so a small jitter keeps a pending
      // deferred selection.
      if(!OwningControl.CaptureState.HasMoved(e.X, e.Y))
        return;
      // Once the pointer has moved, mouse up no longer applies the deferred click selection.
      m_fHandleRelease = false;
      // When a drag begins, the pressed look and auto scrolling stop before DragDetected is
      // raised; if the handler marks it handled, the capture ends.
      if(OwningControl.CaptureState.IsDrag(e.X, e.Y)) {
        m_fCaptured = false;
        MarkInvalidInsideOut(false);
        OwningControl.AutoScrollOff();
        DragDetectedEventArgs dea = new DragDetectedEventArgs(ItemClickAreaEnum.RowHeader, OwningItem, this, null,
          CaptureObject as GenericPartClass, e);
        m_fHandleRelease = false;
        OwningControl.CallDragDetected(dea);
        if(dea.Handled)
          OwningControl.CaptureState.ClearCaptureObject();

      } else {
        // Otherwise the move drag-selects rows, but only for header or footer rows or when
        // SelectOnClick is on.
        if(OwningItem.UsageLocation!=UsageLocationEnum.items || OwningControl.RowHeaders.SelectOnClick) {
          if(OwningControl.IsItemSelection) {
            bool fIsFillState;
            ItemClass hoverItem = OwningControl.ItemFromPoint(new Point(e.X, e.Y), true, out
              fIsFillState);
            if(hoverItem != OwningItem)
              m_fHandleRelease = false;
            if(hoverItem != null) {
              bool fCtrlKey, fShiftKey;
              fCtrlKey = (AlnonixUserControl.ModifierKeys & Keys.Control) !=0;
              fShiftKey = (AlnonixUserControl.ModifierKeys & Keys.Shift) != 0;
              // Header and footer rows, or single selection, select just the row under the
              // pointer. Otherwise a range from the pressed row to the hovered row is selected,
              // and focus stays on the pressed row.
              if(OwningItem.UsageLocation != UsageLocationEnum.items || OwningControl.IsSingleSelection)
                hoverItem.RowHeader.SetSelected(true);
              else {
                OwningControl.SelectRangeIfNew(OwningItem, hoverItem, true, fCtrlKey|fShiftKey);
                OwningControl.FocusObject = OwningItem;
              }
            }
            // The mouse Y is compared against the core client rectangle, mapped with RectangleWW
            // and shrunk by AutoVScrollMargin at top and bottom. For example, r spanning Y 0 to
            // 300 with a margin of 10 becomes 10 to 290, so Y 5 scrolls up, Y 290 scrolls down and
            // Y 150 passes None.
            Rectangle r = OwningControl.m_CoreLeft.ClientRectangle;
            r = HelperFunctions.RectangleWW(OwningControl.m_CoreRight, OwningControl, r);
            r.Inflate(0, -OwningControl.Dimensions.AutoVScrollMargin);
            AutoScrollDirectionEnum eDir = AutoScrollDirectionEnum.None;
            if(e.Y < r.Y)
              eDir |= AutoScrollDirectionEnum.Up;
            else if(e.Y >= r.Bottom)
              eDir |= AutoScrollDirectionEnum.Down;
            OwningControl.AutoScrollStart(eDir, false);
          }
        }
      }
    }

    /// <summary>
    /// Only the button that started the capture ends it.
    /// </summary>
    internal void RowHeader_OnCaptureMouseUp(object CaptureObject, object CaptureObjectID,
      MouseEventArgs e) {
      if(e.Button == OwningControl.CaptureState.CaptureButton) {
        // fPointHit compares the release point against the capture rectangle saved at mouse down.
        // The double-click reason is read before ClearCaptureObject discards it.
        bool fPointHit =
          OwningControl.CaptureState.CaptureRectangle.Contains(e.X, e.Y);
        bool fDoubleClick =
          OwningControl.CaptureState.CaptureReason == StrategyReasonEnum.DoubleClick;
        OwningControl.CaptureState.ClearCaptureObject();
        OwningControl.AutoScrollOff();
        m_fCaptured = false;
        // Applies the deferred selection from pressing an already selected row without moving.
        if(m_fHandleRelease) {
          bool fCtrlKey, fShiftKey;
          fCtrlKey = (AlnonixUserControl.ModifierKeys & Keys.Control)!=0;
          fShiftKey = (AlnonixUserControl.ModifierKeys & Keys.Shift)!=0;
          HandleSelection(OwningItem, fCtrlKey, fShiftKey);
        }
        // A header row header works as a button. With BounceBack, or when released outside, it
        // repaints at once and drops its pressed (selected) state, raising clicked or
        // double-clicked only if released inside. Otherwise it stays selected.
        if(OwningItem.UsageLocation == UsageLocationEnum.header) {
          if(OwningControl.Headers.Behavior==ButtonBehaviorEnum.BounceBack ||  !fPointHit) {
            // Update paints pending invalid areas before the state changes, so the pressed look is
            // shown before the events run.
            OwningControl.Update();
            SetSelected(false);
            if(fPointHit) {
              if(fDoubleClick)
                OwningControl.CallHeaderDoubleClicked(new HeaderClickedEventArgs(this));
              else
                OwningControl.CallHeaderClicked(new HeaderClickedEventArgs(this));
            }
          }

        } else if(OwningItem.UsageLocation == UsageLocationEnum.footer) {
          // Footers follow the same button rules as headers, using the footer behavior and events.
          if(OwningControl.Footers.Behavior==ButtonBehaviorEnum.BounceBack || !fPointHit) {
            OwningControl.Update();
            SetSelected(false);
            if(fPointHit) {
              if(fDoubleClick)
                OwningControl.CallFooterDoubleClicked(new FooterClickedEventArgs(this));
              else
                OwningControl.CallFooterClicked(new FooterClickedEventArgs(this));
            }
          }
        }
      }
    }

    /// <summary>
    /// Escape cancels the capture and the pressed look; no deferred selection is applied.
    /// </summary>
    internal void RowHeader_OnKeyDown(object CaptureObject, object CaptureObjectID,
      KeyEventArgs e) {
      switch(e.KeyCode) {
      case Keys.Escape:
        m_fCaptured = false;
        OwningControl.CaptureState.ClearCaptureObject();
        break;
      }
    }

    /// <summary>
    /// The left-hand window that hosts this row header, chosen by location; it is used to map the
    /// cell area into control coordinates.
    /// </summary>
    internal ItemsControlClass ContainingWindow {
      get {
        switch(OwningItem.UsageLocation) {
        case UsageLocationEnum.footer:
          return OwningControl.m_FooterLeft;
        case UsageLocationEnum.header:
          return OwningControl.m_HeaderLeft;
        default:
          return OwningControl.m_CoreLeft;
        }
      }
    }

    /// <summary>
    /// Handles the cell-level mouse input and returns true when the event is consumed.
    /// </summary>
    bool MouseEvent(GenericPartClass gp, Rectangle rArea, StrategyClass strat) {
      if(strat.reason == StrategyReasonEnum.MouseDown ||
        strat.reason == StrategyReasonEnum.DoubleClick) {
        // MouseEventHandled makes sure ItemClick is raised once per strategy pass, even if both
        // the part path and the cell path reach here. A handled click stops all further
        // processing.
        if(!strat.MouseEventHandled) {
          strat.MouseEventHandled = true;
          var ica = new ItemClickEventArgs(OwningItem.UsageLocation, ItemClickAreaEnum.RowHeader,
            OwningItem, null, gp, strat.evArgs);
          OwningControl.CallItemClick(strat.reason, ica);
          if(ica.Handled)
            return true;
        }
        m_fHandleRelease = false;
        // The state is saved before HandleSelection can change it, so the later check still knows
        // whether the row was already selected.
        bool fWasSelected = OwningItem.Selected;
        if(strat.evArgs.Button == MouseButtons.Left) {
          if(OwningItem.UsageLocation!=UsageLocationEnum.items || OwningControl.RowHeaders.SelectOnClick) {
            if(OwningControl.IsItemSelection) {
              // Pressing an already selected row leaves the selection alone until mouse up;
              // pressing an unselected row selects it at once.
              if(OwningItem.Selected) {
                m_fHandleRelease = true;
              } else {
                HandleSelection(OwningItem, strat.ControlKey, strat.ShiftKey);
              }
            }
          }
        }
        // A disabled row header still consumes the press, but it gets no capture or pressed look.
        if(!GetEnabled())
          return true;
        // The deferral flag is worked out again from the saved state. This time header and footer
        // rows qualify even without item selection.
        if(strat.evArgs.Button == MouseButtons.Left) {
          m_fHandleRelease = false;
          if(OwningItem.UsageLocation!=UsageLocationEnum.items || OwningControl.RowHeaders.SelectOnClick) {
            if(OwningItem.UsageLocation != UsageLocationEnum.items || OwningControl.IsItemSelection) {
              if(fWasSelected) {
                m_fHandleRelease = true;
              }
            }
          }
          // The capture rectangle is moved into control coordinates and shifted by XTransform;
          // mouse up tests fPointHit against it.
          Rectangle r = HelperFunctions.RectangleWW(ContainingWindow, OwningControl, rArea);
          r.Offset(strat.XTransform, 0);
          // The capture object is the hit part if there is one, otherwise this row header; either
          // way the callbacks are the same.
          if(gp == null)
            OwningControl.CaptureState.RegisterCaptureObject(OwningControl, this, null,
              strat.reason, strat.evArgs.Button, r,
              OwningControl.PointToScreen(new Point(strat.evArgs.X, strat.evArgs.Y)),
              null, RowHeader_OnCaptureMouseMove, RowHeader_OnCaptureMouseUp, RowHeader_OnKeyDown,
                null, null, RowHeader_OnCaptureStateChangeCallback);
          else
            OwningControl.CaptureState.RegisterCaptureObject(OwningControl, gp, null,
              strat.reason, strat.evArgs.Button, r,
              OwningControl.PointToScreen(new Point(strat.evArgs.X, strat.evArgs.Y)),
              null, RowHeader_OnCaptureMouseMove, RowHeader_OnCaptureMouseUp, RowHeader_OnKeyDown,
                null, null, RowHeader_OnCaptureStateChangeCallback);
          // A drag start point is recorded only when the control detects drags itself.
          if(OwningControl.DragStyle == DragStyleEnum.Detect)
            OwningControl.CaptureState.RegisterDragPoint();
          m_fCaptured = true;
          MarkInvalidInsideOut(false);
          return true;
        }
      } else if(strat.reason == StrategyReasonEnum.MouseUp) {
        if(!strat.MouseEventHandled) {
          strat.MouseEventHandled = true;
          var ica = new ItemClickEventArgs(OwningItem.UsageLocation,
            ItemClickAreaEnum.RowHeader, OwningItem, null, gp, strat.evArgs);
          OwningControl.CallItemReleased(strat.reason, ica);
          if(ica.Handled)
            return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Parts renderer callback that sends mouse events on a part into MouseEvent with that part and
    /// its rectangle.
    /// </summary>
    void RowHeader_PartsEvent(object sender, PartsEventArgs e) {
      if(MouseEvent(e.Part, e.rPart, e.strat))
        e.Handled = true;
    }

    /// <summary>
    /// The background appearance comes from the header, footer or row header defaults, according to
    /// the item's location.
    /// </summary>
    internal override BackgroundAppearanceEnum GetCellAppearance() {
      switch(OwningItem.UsageLocation) {
      case UsageLocationEnum.header:
        return OwningControl.Headers.AppearanceDefault;
      case UsageLocationEnum.footer:
        return OwningControl.Footers.AppearanceDefault;
      default:
        return OwningControl.RowHeaders.AppearanceDefault;
      }
    }

    internal override SortIndicatorPositionEnum GetSortIndicatorPosition() {
      switch(OwningItem.UsageLocation) {
      case UsageLocationEnum.header:
        return OwningControl.Headers.SortIndicatorPositionDefault;
      case UsageLocationEnum.footer:
        return OwningControl.Footers.SortIndicatorPositionDefault;
      default:
        return OwningControl.RowHeaders.SortIndicatorPositionDefault;
      }
    }

    /// <summary>
    /// Invalidating this cell invalidates the owning item as a whole.
    /// </summary>
    internal override void InvalidateContainer(bool fResize) {
      OwningItem.MarkInvalidInsideOut(fResize);
    }

    /// <summary>
    /// The foreground color falls back from this cell's selected or normal color to the RowHeaders
    /// setting. A disabled row header always uses GrayText.
    /// </summary>
    internal Color GetPartsFgColor(bool fSelected) {
      Color clr = Color.Empty;
      if(GetEnabled()) {
        if(clr.IsEmpty) {
          clr = fSelected? ForeColorSelected: ForeColor;
        }
        if(clr.IsEmpty) {
          clr = fSelected? OwningControl.RowHeaders.ForeColorSelected:
            OwningControl.RowHeaders.ForeColor;
        }
      } else
        clr = OwningControl.RowHeaders.GrayText;
      return clr;
    }

    /// <summary>
    /// Paints the row header.
    /// </summary>
    ///
    [Description("Paints the row header.")]
    public override void Paint(Graphics g, Rectangle rCell, bool fAlwaysVisible,
      GenericPartClass HighlightPart) {
      // Painting runs the same strategy routine as mouse and hover handling, built against the
      // core left window.
      var strat = StrategyClass.StrategyPaint(g, OwningControl, OwningControl.m_CoreLeft,
        rCell);
      strat.HighlightPart = HighlightPart;
      StrategyRoutine(strat, rCell);
    }

    /// <summary>
    /// One routine serves painting, dimension queries, hover tests and mouse events; true means the
    /// request was answered or consumed here.
    /// </summary>
    internal bool StrategyRoutine(StrategyClass strat, Rectangle rCompleteArea) {
      if(strat.IsMouseEvent) {
        // Mouse events outside this cell return false so that other cells can test them.
        if(!rCompleteArea.Contains(strat.pt))
          return false;
        // The hot object is the item under item selection and this row header otherwise, matching
        // IPartOwner.GetHot.
        if(OwningControl.IsItemSelection)
          OwningControl.FlybyObject = OwningItem;
        else
          OwningControl.FlybyObject = this;
      }
      bool fFocused = OwningControl.Focused;
      bool fIsSelectable = OwningItem.UsageLocation != UsageLocationEnum.items ||
        OwningControl.IsItemSelection;
      bool fSelected = false;
      bool fHot = OwningControl.FlybyObject == OwningItem || OwningControl.FlybyObject == this;
      // A captured row header always paints as pressed and hot, whatever its real selection.
      if(m_fCaptured){
        fSelected = fHot = true;
      } else {
        if(fIsSelectable && OwningControl.RowHeaders.ShowSelection) {
          fSelected = OwningItem.Selected;
        }
      }
      // The main cell of a merged block paints selected or hot if any row merged below it is,
      // because it draws for the whole block.
      if(fIsSelectable && !IsSubordinate) {
        for(RowHeaderClass rh=LowerSubordinateCell; rh!=null; rh=rh.LowerSubordinateCell) {
          if(rh.OwningItem.Selected && OwningControl.RowHeaders.ShowSelection)
            fSelected = true;
          if(OwningControl.FlybyObject == rh.OwningItem ||
            OwningControl.FlybyObject == rh) {
            fHot = true;
          }
        }
      }
      bool fDrawHot = fHot && OwningControl.RowHeaders.FlybyHighlight;
      // A dimension query aimed at this cell returns its area in control coordinates and skips
      // painting.
      if(strat.IsDimensionCall && strat.objectDimensions == this) {
        strat.rDimensions = HelperFunctions.RectangleWW(ContainingWindow,
          OwningControl, rCompleteArea);
        return true;
      }
      if(strat.reason == StrategyReasonEnum.Paint) {
        Color clrBack;
        Color clrBackEnd;
        // The back color falls back from the cell, to the item, to the RowHeaders setting. The end
        // color comes only from the cell and only when the cell supplies the start color;
        // otherwise it stays Empty.
        clrBack = fSelected? BackColorSelected: BackColor;
        clrBackEnd = Color.Empty;
        if(!clrBack.IsEmpty)
          clrBackEnd = fSelected? BackColorSelectedEnd: BackColorEnd;
        if(clrBack.IsEmpty)
          clrBack = fSelected? OwningItem.BackColorSelected: OwningItem.BackColor;
        if(clrBack.IsEmpty)
          clrBack = fSelected? OwningControl.RowHeaders.BackColorSelected: OwningControl.
            RowHeaders.BackColor;
        OwningControl.Gadgets.DrawBackground(EvaluatedAppearance,
          SortIndicatorPosition,
          strat.g, rCompleteArea, GadgetUsageEnum.RowHeader,
          true, false, clrBack, clrBackEnd, GetEnabled(), fSelected, fDrawHot,
          SortStatus
        );
      }
      // The content area inside the drawn background, in which the parts are laid out.
      Rectangle rBGPart = OwningControl.Gadgets.GetBackgroundContent(EvaluatedAppearance,
        SortIndicatorPosition, strat.g, rCompleteArea, true, false, fSelected, fDrawHot);

      Color clrTextFg = GetPartsFgColor(fSelected);
      StrategyEvents events = new StrategyEvents(
        OwningControl.m_RowHeaderRendering, new PartsEventCallback(RowHeader_PartsEvent),
        RowHeader_OnHoverStateChangeCallback, null, RowHeader_OnCaptureMouseMove,
        RowHeader_OnCaptureMouseUp, RowHeader_OnKeyDown, null, null,
        RowHeader_OnCaptureStateChangeCallback
      );
      // The parts renderer gets the event first; it returns true when a part consumed it.
      if(OwningControl.m_RowHeaderRendering.StrategyRoutine(strat, rCompleteArea, rBGPart, Parts,
        EvaluatedOrientation, clrTextFg, fSelected)) {
        return true;
      }
      // Mouse events that no part took are handled at the cell level with no part.
      if(strat.reason == StrategyReasonEnum.MouseDown ||
        strat.reason == StrategyReasonEnum.DoubleClick ||
        strat.reason == StrategyReasonEnum.MouseUp) {
        if(MouseEvent(null, rCompleteArea, strat))
          return true;
      } else if(strat.reason == StrategyReasonEnum.HoverTest) {
        // A hover test registers this row header, so leaving it triggers a repaint.
        OwningControl.HoverState.RegisterHoverObject(this, null,
          RowHeader_OnHoverStateChangeCallback);
        return true;
      }
      return false;
    }

    /// <summary>
    /// Indicates whether this row header is ignored for optimal row header
    /// width calculation.
    /// </summary>
    ///
    [DefaultValue(false)]
    [Category("Behavior")]
    [Description("Indicates whether this row header is ignored for optimal row header width " +
      "calculation.")]
    public bool WidthIgnore {
      get {
        return m_WidthIgnore;
      }
      set {
        if(m_WidthIgnore == value)
          return;
        m_WidthIgnore = value;
      }
    }

    /// <summary>
    /// The physical width of the row header.
    /// </summary>
    ///
    [Description("The physical width of the row header.")]
    [Browsable(false)]
    public override int RealWidth {
      // Every row header shares the single width kept in the RowHeaders settings.
      get {
        return OwningControl.RowHeaders.Width;
      }
    }

    /// <summary>
    /// Measures the parts within the proposed width and a 64000 high area. Because szCalc starts at
    /// zero, the result equals the parts size: a proposed width of 80 with parts needing 60 by 18
    /// returns 60 by 18.
    /// </summary>
    internal override Size CalcBestDimensions(Graphics g, int proposedWidth) {
      Size szCalc = new Size(0, 0);
      Rectangle rProposedArea = new Rectangle(0, 0, proposedWidth, 64000);
      Size szPart=OwningControl.m_RowHeaderRendering.CalcSize(g, rProposedArea,
        Parts, EvaluatedOrientation, CalcSizeEnum.BestDimensions);
      szCalc.Width += szPart.Width;
      szCalc.Height = Math.Max(szCalc.Height, szPart.Height);
      return szCalc;
    }

    /// <summary>
    /// The physical height of the row header (not considering
    /// vertical cell merging).
    /// </summary>
    ///
    [Description("The physical height of the row header (not considering "+
      "vertical cell merging).")]
    [Browsable(false)]
    public override int RealHeight {
      // Height follows the owning item's real height.
      get {
        return OwningItem.RealHeight;
      }
    }

    internal override int GetPaintingCounter() {
      return OwningControl.PaintingCounter;
    }

    /// <summary>
    /// The cell above the current cell, regardless of whether or not
    /// the current cell merges into that cell.
    /// </summary>
    ///
    internal override CellBaseClass TransitionToUpperCell {
      // The previous item's row header, or null at the first item.
      get {
        ItemClass ic = OwningItem.Previous;
        if(ic == null)
          return null;
        return ic.RowHeader;
      }
    }

    /// <summary>
    /// Like TransitionToUpperCell, but null when the previous item is at another level, for example
    /// a level 1 item above this level 2 item.
    /// </summary>
    internal override CellBaseClass TransitionToUpperCellSameLevel {
      get {
        ItemClass ic = OwningItem.Previous;
        if(ic == null)
          return null;
        if(ic.Level != OwningItem.Level)
          return null;
        return ic.RowHeader;
      }
    }

    /// <summary>
    /// The cell below the current cell, regardless of whether or not
    /// the current cell merges into that cell.
    /// </summary>
    ///
    internal override CellBaseClass TransitionToLowerCell {
      get {
        ItemClass ic = OwningItem.Next;
        if(ic == null)
          return null;
        return ic.RowHeader;
      }
    }

    /// <summary>
    /// Like TransitionToLowerCell, but null when the next item's level differs.
    /// </summary>
    internal override CellBaseClass TransitionToLowerCellSameLevel {
      get {
        ItemClass ic = OwningItem.Next;
        if(ic == null)
          return null;
        if(ic.Level != OwningItem.Level)
          return null;
        return ic.RowHeader;
      }
    }

    /// <summary>
    /// The cell below if the current cell merges into that cell.
    /// </summary>
    ///
    [Browsable(false)]
    [Description("The cell below if the current cell merges into that cell.")]
    new public RowHeaderClass LowerSubordinateCell {
      get {
        return (RowHeaderClass)base.LowerSubordinateCell;
      }
    }

    /// <summary>
    /// The main cell, if the current cell is part of the main cell due
    /// to cell merging.
    /// </summary>
    ///
    [Browsable(false)]
    [Description("The main cell, if the current cell is part of the main cell due to cell merging.")]
    new public RowHeaderClass MainCell {
      get {
        return (RowHeaderClass)base.MainCell;
      }
    }

    /// <summary>
    /// Builds a row header for another item, which may belong to another control. CopyCell copies
    /// the base cell settings, and WidthIgnore is copied separately.
    /// </summary>
    internal RowHeaderClass Copy(ItemClass newOwningItem) {
      RowHeaderClass newRowHeader=new RowHeaderClass(newOwningItem.OwningControl,
        newOwningItem);
      CopyCell(this, newRowHeader);
      newRowHeader.m_WidthIgnore = m_WidthIgnore;
      return newRowHeader;
    }

  }

}
