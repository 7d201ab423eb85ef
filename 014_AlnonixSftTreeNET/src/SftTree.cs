namespace Alnonix.SftTreeNET
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Reflection;
  using System.Windows.Forms;
  using System.Windows.Forms.VisualStyles;

  using Alnonix.Controls;

  public partial class SftTree : AlnonixUserControl, ISupportInitialize, IOwnerControl, IOwningControl
  {
    #region Internal instance methods

    // Reposition TreeControl's child windows
    internal void RepositionChildWindows()
    {
      // No need to reposition at at design time
      if (Initializing)
      {
        return;
      }

      // Prohibit repositioning if requested
      if (m_fSuppressReposition > 0 || ResizingInEffect)
      {
        return;
      }

      // Kill a tootip display that is in effect
      HideToolTip(true);

      // Kill a scrolltip that is in effect
      HideScrollTip();

      // Put resume layout logic around the bulk of the repositioning
      SuspendLayout();

      // Obtain the updated left and right visible areas
      Rectangle r1 = Splitter.Left.ItemsArea;
      Rectangle r2 = Splitter.Right.ItemsArea;
      Rectangle rSplitter = Splitter.Area;

      // Resize the left header control to the new left area
      m_HeaderLeft.Width = r1.Width;
      m_HeaderLeft.Location = new Point(r1.X, ClientRectangle.Location.Y);

      // Resize the right header control to the new right area
      m_HeaderRight.Width = r2.Width;
      m_HeaderRight.Location = new Point(r2.X, ClientRectangle.Location.Y);

      // Resize the left core control to the new left area
      m_CoreLeft.Size = r1.Size;
      m_CoreLeft.Location = r1.Location;

      // Resize the right core control to the new right area
      m_CoreRight.Size = r2.Size;
      m_CoreRight.Location = r2.Location;
      m_CoreRight.Enabled = m_CoreRight.Visible = Splitter.Visible;

      // The vertical scrollbar stops above the horizontal bar's strip so the two never overlap;
      // the bottom-right corner left free is where the sizing grip area is painted.
      int cHeight = ClientRectangle.Height;
      if (m_sbHorzL.Visible)
      {
        cHeight -= m_sbHorzL.Height;
      }

      m_sbVert.Height = cHeight;
      m_sbVert.Location = new Point(ClientRectangle.Right - m_sbVert.Width, 0);

      // Resize the horizontal scrollbars
      m_sbHorzL.Width = r1.Width;
      m_sbHorzL.Location = new Point(r1.Left, ClientRectangle.Height - m_sbHorzL.Height);
      m_sbHorzR.Width = r2.Width;
      // The right bar's Y uses the left bar's height, so both horizontal bars sit on the same
      // baseline; this relies on the two bars having the same height.
      m_sbHorzR.Location = new Point(r2.Left, ClientRectangle.Height - m_sbHorzL.Height);

      // Resize the footer controls
      m_FooterLeft.Width = r1.Width;
      m_FooterLeft.Location = new Point(r1.X, r1.Bottom);
      m_FooterRight.Width = r2.Width;
      m_FooterRight.Location = new Point(r2.X, r2.Bottom);

      // Resize the splitter
      if (!Splitter.Visible)
      {
        // Hide before resizing and show only after moving, so the splitter never appears briefly
        // at its old size or position.
        SplitterControl.Enabled = SplitterControl.Visible = false;
      }

      SplitterControl.Size = rSplitter.Size;
      SplitterControl.Location = rSplitter.Location;
      if (Splitter.Visible)
      {
        SplitterControl.Enabled = SplitterControl.Visible = true;
      }

      // End of put resume layout logic around the bulk of the repositioning
      ResumeLayout(false);

      // Update the horizontal offset in case the client area has been widened
      UpdateHorizontalOffset(false);

      // Update the scrollbars
      UpdateVerticalScrollbar();
      // The scrollbars are updated last because their ranges depend on the sizes and offsets set
      // above.
      UpdateHorizontalScrollbars();
    }

    // Mouse interception routine
    internal bool StrategyRoutine(StrategyClass strat)
    {
      // Obtain the point occupied and save it aside
      Point pt = strat.pt;

      // Let the Splitter control (or its child controls) handle the interception
      if (SplitterControl.Enabled)
      {
        // Each child gets the same screen point converted into its own client coordinates; the
        // original point is kept in pt because strat.pt is overwritten on each attempt.
        strat.pt = SplitterControl.PointToClient(PointToScreen(pt));
        strat.ContainingControl = SplitterControl;
        if (SplitterControl.StrategyRoutine(strat))
        {
          return true;
        }
      }

      // Let the left header control (or its child controls) handle the interception
      if (m_HeaderLeft.Enabled)
      {
        // The order of these checks is the hit priority: splitter first, then the left header,
        // core and footer, then the right side. The first child that returns true wins.
        strat.pt = m_HeaderLeft.PointToClient(PointToScreen(pt));
        strat.ContainingControl = m_HeaderLeft;
        if (m_HeaderLeft.StrategyRoutine(strat))
        {
          return true;
        }
      }

      // Let the left core control (or its child controls) handle the interception
      if (m_CoreLeft.Enabled)
      {
        strat.pt = m_CoreLeft.PointToClient(PointToScreen(pt));
        strat.ContainingControl = m_CoreLeft;
        if (m_CoreLeft.StrategyRoutine(strat))
        {
          return true;
        }
      }

      // Let the left footer control (or its child controls) handle the interception
      if (m_FooterLeft.Enabled)
      {
        strat.pt = m_FooterLeft.PointToClient(PointToScreen(pt));
        strat.ContainingControl = m_FooterLeft;
        if (m_FooterLeft.StrategyRoutine(strat))
        {
          return true;
        }
      }

      // If the splitter is visible...
      if (Splitter.Visible)
      {
        // Let the right core control (or its child controls) handle the interception
        if (m_CoreRight.Enabled)
        {
          // The right-side parts are tried only while the splitter is visible, because hidden
          // right panes may still hold stale bounds that overlap the left area.
          strat.pt = m_CoreRight.PointToClient(PointToScreen(pt));
          strat.ContainingControl = m_CoreRight;
          if (m_CoreRight.StrategyRoutine(strat))
          {
            return true;
          }
        }

        // Let the right header control (or its child controls) handle the interception
        if (m_HeaderRight.Enabled)
        {
          strat.pt = m_HeaderRight.PointToClient(PointToScreen(pt));
          strat.ContainingControl = m_HeaderRight;
          if (m_HeaderRight.StrategyRoutine(strat))
          {
            return true;
          }
        }

        // Let the right footer control (or its child controls) handle the interception
        if (m_FooterRight.Enabled)
        {
          strat.pt = m_FooterRight.PointToClient(PointToScreen(pt));
          strat.ContainingControl = m_FooterRight;
          if (m_FooterRight.StrategyRoutine(strat))
          {
            return true;
          }
        }
      }

      // Return false to indicate that no child control handled the interception
      return false;
    }

    #endregion

    #region Internal instance method overrides

    // Called after the end of the outermost BeginInit-EndInit pair axecuted at initialization time
    internal override void InitializationComplete()
    {
      // Called once at the end of initialization, because layout and painting were held back while
      // Initializing was set.
      MarkInvalidOutsideIn(true);
    }

    #endregion

    #region Public instance method overrides

    // Lifecycle stage 2: Set up all child controls (this method is called after all properties have been set from the design environment)
    [Description("Called after the control has been added to another container.")]
    protected override void InitLayout()
    {
      // This piece of code enables debugging of code for hosted component instances such as
      // an SftListsNET instance embedded in an SftTreeNET embedded in an SftPagesNET container.
      // In this scenario, as it stands, when the host component is instantiated
      // at design time, the child component is located by the designer, but the
      // designer does not know where to look for the referenced assemblies. Calling
      // this method add (or updates, if already added by a previous instance) a key-
      // value pair to the AppDomain that the designer looks at for this purpose.
      if (DesignMode)
      {
        // Use reflection to obtain access to the DesignHelper assembly
        // (Can't add a reference since this would create a deployment dependency which we don't want)
        Assembly DesignHelperAssembly = null;
        // Any failure to locate or load the helper assembly is ignored, so design-time use still
        // works when the helper is not installed.
        try
        {
          string Folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
          string FolderName = "Alnonix\\Alnonix.Controls\\Alnonix.DesignHelper.dll";
          string dll = Folder + "\\" + FolderName;
          DesignHelperAssembly = Assembly.LoadFrom(dll);
        }
        catch (Exception)
        {
          DesignHelperAssembly = null;
        }

        // When the Alnonix.DesignHelper assembly is available...
        if (DesignHelperAssembly != null)
        {
          Type t = DesignHelperAssembly.GetType("Alnonix.DesignHelper.ReferenceManager");

          // Was Alnonix.DesignHelper.ReferenceManager found?
          if (t != null)
          {
            // Call first member function "Check(string[] r1, string[] r2)"
            // with a first parameter being an array with the single string "Alnonix.SftTreeNET"
            // and a second parameter being an array with the single string "Alnonix.Controls"
            MethodInfo CheckMethod = t.GetMethod("Check", new Type[] { typeof(string[]), typeof(string[]) });
            if (CheckMethod != null)
            {
              // Static methods are invoked with a null target; a missing method or a signature
              // mismatch is skipped rather than raising an error.
              CheckMethod.Invoke(null, new object[] { new string[] { "Alnonix.SftTreeNET" }, new string[] { "Alnonix.Controls" } });
            }

            // Call second member function "SetSpecificVersion(string[] r, bool version)"
            // with a string array with the two entries "Alnonix.SftTreeNET" and "Alnonix.Controls"
            MethodInfo SetSpecificVersionMethod = t.GetMethod("SetSpecificVersion", new Type[] { typeof(string[]), typeof(bool) });
            if (SetSpecificVersionMethod != null)
            {
              SetSpecificVersionMethod.Invoke(null, new object[] { new string[] { "Alnonix.SftTreeNET", "Alnonix.Controls" }, false });
            }
          }
        }
      }

      // Call the base class method
      base.InitLayout();

      // Mark the control (all child controls) for updating
      MarkInvalidOutsideIn(true);
    }

    // Perform the layout (take into account that control containing this control might have been resized)
    [Description("Raises the Layout event.")]
    protected override void OnLayout(LayoutEventArgs e)
    {
      // Child windows are repositioned on every layout pass, so a resize of the container reflows
      // the headers, cores, footers and scrollbars.
      base.OnLayout(e);
      RepositionChildWindows();
    }

    // Change the current font to reflect the user's choice
    [Description("Raises the FontChanged event.")]
    protected override void OnFontChanged(EventArgs e)
    {
      // Parts that share the data area's font follow the main font;
      // synchronize the header font
      if (m_HeaderRendering.DefaultFont == m_CellRendering.DefaultFont)
      {
        // A part follows the new font only while it still shares the cell font. A part given its
        // own font keeps it, so these checks must run before the cell font is replaced below.
        m_HeaderRendering.DefaultFont = Font;
      }

      // Synchronize the footer font
      if (m_FooterRendering.DefaultFont == m_CellRendering.DefaultFont)
      {
        m_FooterRendering.DefaultFont = Font;
      }

      // Synchronize the icon part font
      if (m_IconPartRendering.DefaultFont == m_CellRendering.DefaultFont)
      {
        m_IconPartRendering.DefaultFont = Font;
      }

      // Synchronize the row header font
      if (m_RowHeaderRendering.DefaultFont == m_CellRendering.DefaultFont)
      {
        m_RowHeaderRendering.DefaultFont = Font;
      }

      // Forcefully set the data area's cell text font - always
      m_CellRendering.DefaultFont = Font;

      // Repaint the full control
      m_PaintingCounter++;
      // The painting counter is bumped before the repaint, presumably so cached paint data is
      // treated as out of date.
      MarkInvalidOutsideIn();

      // Call the base's implementation
      base.OnFontChanged(e);
    }

    // Gets called after the client area has been invalidated
    [Description("Raises the Invalidated event.")]
    protected override void OnInvalidated(InvalidateEventArgs e)
    {
      // A child is invalidated only when the invalid rectangle covers it completely; a partial
      // overlap relies on the child's own invalidation.
      Rectangle rectInvalidated = e.InvalidRect;

      // If the invalidation rectangle includes the totally left header control, generate invalidation
      if (rectInvalidated.Contains(new Rectangle(m_HeaderLeft.Location, m_HeaderLeft.Size)))
      {
        m_HeaderLeft.Invalidate();
      }

      // If the invalidation rectangle includes the totally right header control, generate invalidation
      if (m_HeaderRight.Visible)
      {
        // The right-side parts are skipped while hidden, so invisible panes are not invalidated.
        if (e.InvalidRect.Contains(new Rectangle(m_HeaderRight.Location, m_HeaderRight.Size)))
        {
          m_HeaderRight.Invalidate();
        }
      }

      // If the invalidation rectangle includes the totally left footer control, generate invalidation
      if (rectInvalidated.Contains(new Rectangle(m_FooterLeft.Location, m_FooterLeft.Size)))
      {
        m_FooterLeft.Invalidate();
      }

      // If the invalidation rectangle includes the totally right footer control, generate invalidation
      if (m_FooterRight.Visible)
      {
        if (e.InvalidRect.Contains(new Rectangle(m_FooterRight.Location, m_FooterRight.Size)))
        {
          m_FooterRight.Invalidate();
        }
      }

      // If the invalidation rectangle includes the totally left core control, generate invalidation
      if (rectInvalidated.Contains(new Rectangle(m_CoreLeft.Location, m_CoreLeft.Size)))
      {
        m_CoreLeft.Invalidate();
      }

      // If the invalidation rectangle includes the totally right core control, generate invalidation
      if (m_CoreRight.Visible)
      {
        if (e.InvalidRect.Contains(new Rectangle(m_CoreRight.Location, m_CoreRight.Size)))
        {
          m_CoreRight.Invalidate();
        }
      }

      // Call the base class implementation
      base.OnInvalidated(e);
    }

    // Paints the background of the control
    [Description("Raises the PaintBackground event.")]
    protected override void OnPaintBackground(PaintEventArgs e)
    {
      // Draw the background as instructed by the base implementation
      base.OnPaintBackground(e);

      // Paint the sizing grip area
      Rectangle rectSizingGripArea = SizingGripArea;
      // An empty grip area means there is nothing to draw, and the whole background is left to the
      // base paint.
      if (!rectSizingGripArea.IsEmpty)
      {
        // Fill the rectangle with button face color
        SolidBrush buttonFaceBrush = new SolidBrush(SystemColors.Control);
        e.Graphics.FillRectangle(buttonFaceBrush, rectSizingGripArea);
        buttonFaceBrush.Dispose();

        // Display a sizing grip if a parent control has one
        if (ParentHasSizingGrip)
        {
          // The themed size box is drawn only when the owner asks for themes and visual styles are
          // available; otherwise the classic grip is drawn.
          if (OwningControl.UseThemes && VisualStyleRenderer.IsSupported)
          {
            VisualStyleElement VSE = VisualStyleElement.ScrollBar.SizeBox.RightAlign;
            VisualStyleRenderer VSR = new VisualStyleRenderer(VSE);
            VSR.DrawBackground(e.Graphics, rectSizingGripArea);
          }
          else
          {
            ControlPaint.DrawSizeGrip(e.Graphics, SystemColors.Control, rectSizingGripArea);
          }
        }

        // Exclude the painted rectangle from the regular background paint
        e.Graphics.ExcludeClip(rectSizingGripArea);
      }
    }

    // Gets called when the Enabled property value has changed
    [Description("Raises the EnabledChanged event.")]
    protected override void OnEnabledChanged(EventArgs e)
    {
      // Reset the state machines
      HoverState.ClearHoverObject();

      // Repaint the full control
      MarkInvalidOutsideIn();
      // Layout is redone because the enabled state can change which child parts are enabled.
      RepositionChildWindows();
      base.OnEnabledChanged(e);
    }

    // Gets called when the capture is lost
    [Description("Raises the MouseCaptureChanged event.")]
    protected override void OnMouseCaptureChanged(EventArgs e)
    {
      CaptureState.ClearCaptureObject();
      base.OnMouseCaptureChanged(e);
    }

    // Gets called when this control lost focus
    [Description("Raises the LostFocus event.")]
    protected override void OnLostFocus(EventArgs e)
    {
      // Turn off character input
      CancelMode();

      // Kill the edit box if there
      if (m_fDontKillEditControl <= 0)
      {
        // The edit box survives losing focus while m_fDontKillEditControl is positive, for example
        // when focus moves into the edit control itself.
        EndEdit(false, false);
      }

      // Hide the control's tooltip
      HideToolTip(true);

      // Turn off and eventually end auto scrolling
      AutoScrollOff();

      // Turn off autoscroll-off timer
      AutoScrollOnceOff();

      // Remove capture status from the state machines
      CaptureState.ClearCaptureObject();
      HoverState.ClearHoverObject();
      FlybyObject = null;

      // With more than 10 selected objects, one full repaint replaces invalidating each selection
      // separately; the same threshold applies when focus is gained.
      if (SelectedObjects.Count > 10)
      {
        MarkInvalidOutsideIn();
      }
      else
      {
        InvalidateSelections();
      }

      base.OnLostFocus(e);
    }

    // Gets called when this control received focus
    [Description("Raises the GotFocus event.")]
    protected override void OnGotFocus(EventArgs e)
    {
      if (SelectedObjects.Count > 10)
      {
        MarkInvalidOutsideIn();
      }
      else
      {
        InvalidateSelections();
      }

      base.OnGotFocus(e);
    }

    // Determines whether a character is an input character the control recognizes
    [Description("Raises the GotFocus event.")]
    protected override bool IsInputChar(char charCode)
    {
      // If the current CharSearchMode is one of the two that implicitly assign input state...
      switch (CharSearchMode)
      {
      // In Char1 and AllChars search modes every character is treated as input so type-ahead
      // search receives it, whatever the base class would decide.
      case CharSearchModeEnum.Char1:
      case CharSearchModeEnum.AllChars:
        // ... return true to assign input state to the pressed char
        return true;
      default:
        // In all other cases, call the base implementation and let the base class decide
        return base.IsInputChar(charCode);
      }
    }

    // Gets called before keydown is called for any key except alt or f10
    [Description("Raises the PreviewKeyDown event.")]
    protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
    {
      // Find out what key we detected
      Keys keys = e.KeyData;
      // KeyData includes modifiers, so Shift+Down and similar combinations do not match here and
      // fall through to the default handling.
      switch (keys)
      {
      case Keys.Space:
      case Keys.PageUp:
      case Keys.PageDown:
      case Keys.End:
      case Keys.Home:
      case Keys.Left:
      case Keys.Up:
      case Keys.Right:
      case Keys.Down:
        // Navigation keys are handled by the control itself
        e.IsInputKey = true;
        break;
      case Keys.Tab:
        // The tab key is handled by the control itself only if it is not a tab stop
        e.IsInputKey = !TabStop;
        break;
      case Keys.Enter:
        // Forward ane return key only if the HandleReturn property is set to true
        e.IsInputKey = HandleReturn;
        break;
      default:
        switch (CharSearchMode)
        {
        case CharSearchModeEnum.Char1:
        case CharSearchModeEnum.AllChars:
          // If the pressed char is a digit or a (upper or lower case) letter or a numpad digit or operator or a sign char,
          // set the IsInputKey member to true to override the return value to true regardless of what the base returns
          // (normally, PreviewKeyDown events are only raised for a pre-determined sub-set of the keyboard and numpad character input)
          if (!e.Alt && !e.Control)
          {
            // KeyCode has the modifiers stripped, so Shift+letter still counts as search input
            // here.
            switch (e.KeyCode)
            {
            case Keys.Space:
            case Keys.D0:
            case Keys.D1:
            case Keys.D2:
            case Keys.D3:
            case Keys.D4:
            case Keys.D5:
            case Keys.D6:
            case Keys.D7:
            case Keys.D8:
            case Keys.D9:
            case Keys.A:
            case Keys.B:
            case Keys.C:
            case Keys.D:
            case Keys.E:
            case Keys.F:
            case Keys.G:
            case Keys.H:
            case Keys.I:
            case Keys.J:
            case Keys.K:
            case Keys.L:
            case Keys.M:
            case Keys.N:
            case Keys.O:
            case Keys.P:
            case Keys.Q:
            case Keys.R:
            case Keys.S:
            case Keys.T:
            case Keys.U:
            case Keys.V:
            case Keys.W:
            case Keys.X:
            case Keys.Y:
            case Keys.Z:
            case Keys.NumPad0:
            case Keys.NumPad1:
            case Keys.NumPad2:
            case Keys.NumPad3:
            case Keys.NumPad4:
            case Keys.NumPad5:
            case Keys.NumPad6:
            case Keys.NumPad7:
            case Keys.NumPad8:
            case Keys.NumPad9:
            case Keys.Multiply:
            case Keys.Add:
            case Keys.Separator:
            case Keys.Subtract:
            case Keys.Divide:
            case Keys.OemSemicolon:
            case Keys.Oemplus:
            case Keys.Oemcomma:
            case Keys.OemMinus:
            case Keys.OemPeriod:
            case Keys.OemQuestion:
            case Keys.Oemtilde:
            case Keys.OemOpenBrackets:
            case Keys.OemPipe:
            case Keys.OemCloseBrackets:
            case Keys.OemQuotes:
            case Keys.Oem8:
            case Keys.OemBackslash:
              e.IsInputKey = true;
              break;
            default:
              base.OnPreviewKeyDown(e);
              break;
            }
          }
          else
          {
            base.OnPreviewKeyDown(e);
          }

          break;
        default:
          base.OnPreviewKeyDown(e);
          break;
        }
        break;
      }
    }

    // Gets called when the BackgroundImage property value has changed
    [Description("Raises the BackgroundImageChanged event.")]
    protected override void OnBackgroundImageChanged(EventArgs e)
    {
      // Repaint the full control
      MarkInvalidOutsideIn();
    }

    // Gets called when the BackgroundImageLayout property value has changed
    [Description("Raises the BackgroundImageLayoutChanged event.")]
    protected override void OnBackgroundImageLayoutChanged(EventArgs e)
    {
      // Repaint the full control
      MarkInvalidOutsideIn();
    }

    #endregion

    #region IOwnerControl implementation

    // Indicate that the mouse is leaving the control (from interface)
    void IOwnerControl.LeavingControl()
    {
      FlybyObject = null;
      HideToolTip(true);
    }

    // Indicate that the mouse has been moved during the mouse move timer's lifecycle (from interface)
    void IOwnerControl.MouseMoveTimerPop(EventArgs e)
    {
      // Any exception from the timer handler is swallowed, so a timer tick can never raise out of
      // the owner's timer callback.
      try
      {
        HandleMouseMoveTimerEvent(this, e);
      }
      catch (Exception)
      {
      }
    }

    // Indicate that the mouse has been left in place (steady) during the mouse move timer's lifecycle (from interface)
    void IOwnerControl.MouseMoveHoverTimerPop(EventArgs e)
    {
      HandleMouseMoveHoverTimerEvent(this, e);
    }

    #endregion

    #region Vertical scrollbar event handlers

    private void sbVert_Scroll(object sender, ScrollEventArgs se)
    {
      // Hide the control's tooltip
      HideToolTip(true);

      // Discriminate between the different scroll events
      switch (se.Type)
      {
      case ScrollEventType.LargeIncrement: // Page down
        HideScrollTip();
        ScrollNextPage();
        break;
      case ScrollEventType.LargeDecrement: // Page up
        HideScrollTip();
        ScrollPreviousPage();
        break;
      case ScrollEventType.First: // Home
        HideScrollTip();
        ScrollHome();
        break;
      case ScrollEventType.Last: // End
        HideScrollTip();
        ScrollEnd();
        break;
      case ScrollEventType.EndScroll:
        HideScrollTip();
        break;
      case ScrollEventType.SmallIncrement: // Single line down
        HideScrollTip();
        ScrollDown();
        break;
      case ScrollEventType.SmallDecrement: // Single line up
        HideScrollTip();
        ScrollUp();
        break;
      case ScrollEventType.ThumbPosition:
        HideScrollTip();
        break;
      case ScrollEventType.ThumbTrack:
        int n = se.NewValue;
        // Dragging the thumb to or past the last index scrolls to the end instead of looking up an
        // item that does not exist.
        if (n >= ItemCollection.TotalItems)
        {
          ScrollEnd();
        }
        else
        {
          ItemClass item = FromVisibleIndex(n);
          // The lookup can return null, and TopItem is then left unchanged.
          if (item != null)
          {
            TopItem = item;
          }
        }

        // The scroll tip is shown only while the thumb is being dragged; every other scroll type
        // hides it.
        if (m_sbVert.Enabled && m_sbVert.Visible)
        {
          ShowScrolltip();
        }

        break;
      }
    }

    private void sbVert_MouseMove(object sender, MouseEventArgs e)
    {
      // Hovering over a scrollbar clears the flyby object, so no item stays highlighted under a
      // scrollbar.
      FlybyObject = null;
      ISubControlImplementationClass.OnMouseMove(m_sbVert, this, e);
      base.OnMouseMove(e);
    }

    private void sbVert_MouseWheel(object sender, MouseEventArgs e)
    {
      ISubControlImplementationClass.OnMouseWheel(m_sbVert, this, e);
      base.OnMouseWheel(e);
    }

    private void sbVert_MouseEnter(object sender, EventArgs e)
    {
      ISubControlImplementationClass.OnMouseEnter(m_sbVert, this, e);
      base.OnMouseEnter(e);
    }

    private void sbVert_MouseLeave(object sender, EventArgs e)
    {
      ISubControlImplementationClass.OnMouseLeave(m_sbVert, this, e);
      base.OnMouseLeave(e);
    }

    private void sbVert_MouseHover(object sender, EventArgs e)
    {
      ISubControlImplementationClass.OnMouseHover(m_sbVert, this, e);
      base.OnMouseHover(e);
    }

    private void sbVert_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
      // Keys pressed while a scrollbar has focus are never taken as input keys, so the scrollbar
      // does not act on navigation keys meant for the tree.
      e.IsInputKey = false;
    }

    #endregion

    #region Horizontal (left side) scrollbar event handlers

    private void sbHorzL_Scroll(object sender, ScrollEventArgs se)
    {
      // Hide the control's tooltip
      HideToolTip(true);

      // Nothing to do if the position did not change
      if (se.OldValue == se.NewValue)
      {
        return;
      }

      // Get to the current scroll position
      int left = se.NewValue;
      this.HorizontalOffset = left;
    }

    private void sbHorzL_MouseMove(object sender, MouseEventArgs e)
    {
      FlybyObject = null;
      ISubControlImplementationClass.OnMouseMove(m_sbHorzL, this, e);
      base.OnMouseMove(e);
    }

    private void sbHorzL_MouseWheel(object sender, MouseEventArgs e)
    {
      ISubControlImplementationClass.OnMouseWheel(m_sbHorzL, this, e);
      base.OnMouseWheel(e);
    }

    private void sbHorzL_MouseEnter(object sender, EventArgs e)
    {
      ISubControlImplementationClass.OnMouseEnter(m_sbHorzL, this, e);
      base.OnMouseEnter(e);
    }

    private void sbHorzL_MouseLeave(object sender, EventArgs e)
    {
      ISubControlImplementationClass.OnMouseLeave(m_sbHorzL, this, e);
      base.OnMouseLeave(e);
    }

    private void sbHorzL_MouseHover(object sender, EventArgs e)
    {
      ISubControlImplementationClass.OnMouseHover(m_sbHorzL, this, e);
      base.OnMouseHover(e);
    }

    private void sbHorzL_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
      e.IsInputKey = false;
    }

    #endregion

    #region Horizontal (right side) scrollbar event handlers

    private void sbHorzR_Scroll(object sender, ScrollEventArgs se)
    {
      // Hide the control's tooltip
      HideToolTip(true);

      // Get to the current scroll position
      int left = se.NewValue;
      // The right bar has no equality check and always reassigns the offset, even when the value
      // did not change.
      this.HorizontalOffsetRight = left;
    }

    private void sbHorzR_MouseMove(object sender, MouseEventArgs e)
    {
      FlybyObject = null;
      ISubControlImplementationClass.OnMouseMove(m_sbHorzR, this, e);
      base.OnMouseMove(e);
    }

    private void sbHorzR_MouseWheel(object sender, MouseEventArgs e)
    {
      ISubControlImplementationClass.OnMouseWheel(m_sbHorzR, this, e);
      base.OnMouseWheel(e);
    }

    private void sbHorzR_MouseEnter(object sender, EventArgs e)
    {
      ISubControlImplementationClass.OnMouseEnter(m_sbHorzR, this, e);
      base.OnMouseEnter(e);
    }

    private void sbHorzR_MouseLeave(object sender, EventArgs e)
    {
      ISubControlImplementationClass.OnMouseLeave(m_sbHorzR, this, e);
      base.OnMouseLeave(e);
    }

    private void sbHorzR_MouseHover(object sender, EventArgs e)
    {
      ISubControlImplementationClass.OnMouseHover(m_sbHorzR, this, e);
      base.OnMouseHover(e);
    }

    private void sbHorzR_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
      e.IsInputKey = false;
    }

    #endregion
  }
}
