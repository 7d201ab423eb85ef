using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
	public partial class SftTree : Alnonix.Controls.AlnonixUserControl, Alnonix.Controls.IOwnerControl, ISupportInitialize, IOwningControl
	{

    /** INPUT PROPERTIES **/

  #region Input Properties

    /// <summary>
    /// Contains the object that has focus in the control.
    /// </summary>
    /// <returns>
    /// A <see cref="System.Object"/> that contains an <see cref="ItemClass"/> object or a <see cref="CellClass"/> object;
    /// <see langword="null"/> (<see langword="Nothing"/> in VB.NET) if the focus object does not have a value.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This object is stored either in the <see cref="ItemClass.Selected"/> or the <see cref="CellClass.Selected"/>
    /// propertiess, according to the value set in the <see cref="SelectionStyle"/> property.
    /// </para>
    /// <para>
    /// The item (or cell) that has focus will also have either <see cref="ItemClass.Selected"/> or
    /// <see cref="CellClass.Selected"/> set to <see langword="true"/>, depending on the value specified in
    /// the <see cref="SelectionStyle"/> property.
    /// </para>
    /// </remarks>
    /// <value>
    /// When the control is set to select one item at a time or set to select multiple items, set this
    /// property to an object that contains a <see cref="ItemClass"/> object.  Set this property
    /// to set an item as having focus. Setting path children will cause them to become the focus object.
    /// When the control is set to select cell at a time or set to select multiple cells, set this
    /// property to an object that contains a <see cref="CellClass"/> object.
    /// </value>
    /// <example>
    /// This example uses the following control configuration (from the designer):
    /// <list type="">
    /// <item>
    /// The <see cref="SelectionStyle"/> property is set to <b>SingleItem</b>
    /// </item>
    /// <item>
    /// The <see cref="DimensionsClass.ViewMode"/> property is set to <b>Normal</b>
    /// </item>
    /// </list>
    /// The following code sets path a specific item in the tree to be the focus object.  The user
    /// can then press the cursor keys to navigate path other items.
    /// <code>
    /// sfttree.FocusObject = sfttree.ItemCollection[1];
    /// </code>
    /// </example>
    [Description("The object (item or cell) that is the focus object.")]
    [DefaultValue((string)null)]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public object FocusObject {
      get {return m_FocusObject;}
      set {
        // Assigning the same object again returns early, so no repaint, scroll, PropertyChanged or
        // FocusObjectChanged is raised.
        if (m_FocusObject == value)
          return;

        ItemClass a_item = (value as ItemClass);
        CellClass a_cell = (value as CellClass);
        // A null value is always accepted and clears the focus; a non-null value must match the
        // selection mode (an item for item selection, a cell otherwise) and must belong to a
        // control, or a ControlException is thrown before any state changes.
        if (value != null) {
          if (IsItemSelection) {
            if (a_item == null)
              throw new ControlException("FocusObject must define an item when item " +
                "selection is active.");
            if (a_item.OwningControl == null)
              throw new ControlException("This item is not part of an item collection " +
                "that is in use in the control.");
          } else {
            if (a_cell == null)
              throw new ControlException("FocusObject must define a cell when item " +
                "selection is active.");
            if (a_cell.OwningControl == null)
              throw new ControlException("This cell is not part of an item that is in " +
                "use in the control.");
          }
        }
        // The old focus object is captured before the field changes so both the previous and the
        // new object get repainted; invalidating only the new one would leave a stale focus
        // rectangle on the old one.
        object ooldfo = m_FocusObject;
        m_FocusObject = value;
        if (ooldfo != null)
          InvalidateFocusObject(ooldfo);
        bool lbFW = false;
        if (m_FocusObject != null) {
          InvalidateFocusObject(m_FocusObject);
          // When the new focus lands on the partially visible bottom item (or a cell of it), a
          // one-shot auto scroll is started instead of an immediate ScrollIntoView; this is
          // skipped while that timer is already running so repeated focus changes do not restart
          // it.
          if (! m_AutoScrollOnceTimer.Enabled) {
            ItemClass aItem = BottomItemPartial;
            if (m_FocusObject == aItem) {
              AutoScrollOnceStart(false);
              lbFW = true;
            } else {
              // a_cell is reassigned here from the stored focus object; it is also read below to
              // decide which object to scroll into view.
              a_cell = (m_FocusObject as CellClass);
              if ((a_cell != null)  &&  (a_cell.OwningItem == aItem)) {
                AutoScrollOnceStart(false);
                lbFW = true;
              }
            } // if aItem == m_FocusObject
          } // if ! AutoScrolling
        } // if value != null
        // Only when no auto scroll was started is the new focus object made visible and scrolled
        // to; its owning item is made Visible first so that ScrollIntoView has a displayed row to
        // reach.
        if (! lbFW) {
          if (a_cell != null) {
            a_cell.OwningItem.Visible = true;
            a_cell.ScrollIntoView();
          } else if (a_item != null) {
            a_item.Visible = true;
            a_item.ScrollIntoView();
          }
        }
        // Both change notifications are raised last, after the field is updated and the view is
        // repainted, so handlers read the new focus object.
        NotifyPropertyChanged("FocusObject");
        EventArgs ea = new EventArgs();
        CallFocusObjectChanged(ea);
      }
    } // FocusObject



    /// <summary>
    /// Contains the focus item.
    /// </summary>
    /// <returns>
    /// An <see cref="ItemClass"/> object if the item has focus or if the control is
    /// using item selection; <see langword="null"/> (<see langword="Nothing"/> in VB.NET) if
    /// the control is using cell selection and it doesn't have focus.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This object is stored in the <see cref="ItemClass.Selected"/> property and is stored in the
    /// <see cref="CellClass.OwningItem"/> property only when the item is using cell selection.
    /// </para>
    /// <para>
    /// The item that has focus will have <see cref="ItemClass.Selected"/> and/or
    /// <see cref="CellClass.Selected"/> set to <see langword="true"/>.
    /// </para>
    /// </remarks>
    /// <value>
    /// An <see cref="ItemClass"/> object.
    /// </value>
    /// <example>
    /// This example uses the following control configuration (from the designer):
    /// <list type="">
    /// <item>
    /// The <see cref="SelectionStyle"/> property is set to <b>SingleItem</b>
    /// </item>
    /// <item>
    /// The <see cref="DimensionsClass.ViewMode"/> property is set to <b>Normal</b>
    /// </item>
    /// </list>
    /// The following code sets path a specific item in the tree to be the focus item.  The user
    /// can then press the cursor keys to navigate path other items.
    /// <code>
    /// sfttree.FocusItem = sfttree.ItemCollection[1];
    /// </code>
    /// </example>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Description("The item that is the focus object.")]
    [DefaultValue((string)null)]
    [Browsable(false)]
    public ItemClass FocusItem {
      get {
        // With cell selection the focus item is the item that owns the focus cell; null only when
        // nothing has focus.
        ItemClass a_item = (FocusObject as ItemClass);
        if (a_item != null)
          return a_item;
        CellClass a_cell = (FocusObject as CellClass);
        if (a_cell != null)
          return a_cell.OwningItem;
        return null;
      }
      set {
        // Setting null is allowed in either selection mode and clears the focus; a non-null item
        // is accepted only with item selection.
        if (value != null  &&  ! IsItemSelection)
          throw new ControlException("This property is only available when " +
            "item selection is active.");
        FocusObject = value;
        NotifyPropertyChanged("FocusItem");
      }
    } // FocusItem


    /// <summary>
    /// Contains the focus cell.
    /// </summary>
    /// <returns>
    /// A <see cref="CellClass"/> object if a cell has focus and the control is using cell
    /// selection; <see langword="null"/> (<see langword="Nothing"/> in VB.NET) if the control is using
    /// item selection or if the control is using cell selection and a cell does not have
    /// focus.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This object is stored in the <see cref="CellClass.Selected"/> property only when the
    /// control is using cell selection (see the <see cref="SelectionStyle"/> property).
    /// </para>
    /// <para>
    /// The cell that has focus will also have <see cref="CellClass.Selected"/> set to
    /// <see langword="true"/>.
    /// </para>
    /// </remarks>
    /// <value>
    /// A <see cref="CellClass"/> object.
    /// </value>
    /// <example>
    /// This example uses the following control configuration (from the designer):
    /// <list type="">
    /// <item>
    /// The <see cref="SelectionStyle"/> property is set to <b>SingleCell</b>
    /// </item>
    /// <item>
    /// The <see cref="DimensionsClass.ViewMode"/> property is set to <b>Normal</b>
    /// </item>
    /// </list>
    /// The following code sets path a specific cell in the tree to be the focus cell.  The user
    /// can then press the cursor keys to navigate path other cells.
    /// <code>
    /// sfttree.FocusCell = sfttree.ItemCollection[1].Cells[2];
    /// </code>
    /// </example>
    [Description("The cell that is the focus object.")]
    [DefaultValue((string)null)]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public CellClass FocusCell {
      get {return (FocusObject as CellClass);}
      set {
        // Setting null clears the focus in either mode; a non-null cell is accepted only with cell
        // selection.
        if ((value != null)  &&  ! IsCellSelection)
          throw new ControlException("This property is only available when " +
            "cell selection is active.");
        FocusObject = value;
        NotifyPropertyChanged("FocusCell");
      }
    } // FocusCell


    /// <summary>
    /// Contains the object that is the "drop target" while dragging and dropping
    /// a selection.
    /// </summary>
    /// <returns>
    /// A <see cref="System.Object"/> that contains an <see cref="ItemClass"/> object or a <see cref="CellClass"/> object;
    /// <see langword="null"/> (<see langword="Nothing"/> in VB-dotNET) if the target does not have a value.
    /// </returns>
    /// <remarks>
    /// This property is used during drag and drop operations.  This property conatins a valid
    /// <see cref="ItemClass"/> object or <see cref="CellClass"/> object only when the control
    /// is both performing a drag and drop operation and the object is pointing at a valid
    /// item or cell.  This property is <see langword="null"/> (<see langword="Nothing"/> in VB-dotNET) when the
    /// control is not performing a drag and drop operation, or when it is performing a drag
    /// and drop operation and the object, for whatever reason, is not pointing at a valid
    /// drop item or cell.
    /// </remarks>
    [Description("The object (item or cell) that is the current drop target during a drag &amp; drop " +
      "operation.")]
    [DefaultValue((string)null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public object DropTarget {
      get {return m_DropTarget;}
      set {SetDropTarget(value, true);}
    } // DropTarget
    /// <summary>
    /// Sets the drop target, optionally without scrolling; unlike FocusObject, any item or cell is
    /// accepted regardless of the selection mode and no owning control check is made.
    /// </summary>
    internal void SetDropTarget(object dropTarget, bool ScrollIntoView)
    {
      if (m_DropTarget == dropTarget)
        return;
      ItemClass a_item = (dropTarget as ItemClass);
      CellClass a_cell = (dropTarget as CellClass);
      if (dropTarget != null  &&  a_item == null  &&  a_cell == null)
        throw new ControlException("DropTarget must define an item or cell.");
      // The previous target is repainted together with the new one so the drop highlight moves
      // instead of being duplicated.
      object ooldfo = m_DropTarget;
      m_DropTarget = dropTarget;
      if (ooldfo != null)
        InvalidateFocusObject(ooldfo);
      if (m_DropTarget != null)
        InvalidateFocusObject(m_DropTarget);
      if (ScrollIntoView) {
        if (a_cell != null) {
          a_cell.OwningItem.Visible = true;
          a_cell.ScrollIntoView();
        } else if (a_item != null) {
          a_item.Visible = true;
          a_item.ScrollIntoView();;
        }
      } // if ScrollIntoView
      NotifyPropertyChanged("DropTarget");
    } // SetDropTarget


    #endregion Input Properties


    /// <summary>
    /// Returns the single column index the selection highlight is limited to, or -1 when the
    /// highlight spans more than one column.
    /// </summary>
    internal int SelectionHighlightsThisColumnOnly
    {
      get {
        switch (SelectionHighlightStyle) {
          case SelectionHighlightStyleEnum.Complete:
          case SelectionHighlightStyleEnum.Cells:
            ColumnsClass cols = Columns;
            // For Complete and Cells the highlight is confined to one column only when exactly one
            // column is displayed and visible, i.e. the first and last displayed indexes are
            // equal.
            int liLast = cols.LastDisplayedAndVisibleIndex;
            if (liLast != cols.FirstDisplayedAndVisibleIndex)
              return -1;
            return liLast;
          case SelectionHighlightStyleEnum.FirstCell:
            return Columns.FirstDisplayedAndVisibleIndex;
          case SelectionHighlightStyleEnum.HierarchyCell:
          case SelectionHighlightStyleEnum.HierarchyPartsOnlyLoose:
          case SelectionHighlightStyleEnum.HierarchyPartsOnlyTight:
            return Columns.HierarchyColumnIndex;
        } // switch SelectionHighlightStyle
        return -1;
      } // get
    } // SelectionHighlightsThisColumnOnly


    // Resolves MimicSelectionHighlight to the selectable area matching the selection highlighting style
    private SelectableAreaEnum NormalizeCellSelectableArea
    {
      get {
        SelectableAreaEnum eSA = SelectableArea;
        if (eSA == SelectableAreaEnum.MimicSelectionHighlight) {
          switch (SelectionHighlightStyle) {
            case SelectionHighlightStyleEnum.Cells:
              eSA = SelectableAreaEnum.Cells;
              break;
            case SelectionHighlightStyleEnum.Complete:
              eSA = SelectableAreaEnum.Anywhere;
              break;
            case SelectionHighlightStyleEnum.FirstCell:
              eSA = SelectableAreaEnum.FirstCell;
              break;
            case SelectionHighlightStyleEnum.HierarchyCell:
            case SelectionHighlightStyleEnum.HierarchyPartsOnlyLoose:
            case SelectionHighlightStyleEnum.HierarchyPartsOnlyTight:
              eSA = SelectableAreaEnum.HierarchyCell;
              break;
          }
        }
        return eSA;
      } // get
    } // NormalizeCellSelectableArea

    /// <summary>
    /// Walks upward from a cell to the nearest cell above that is on a visible item, has a nonzero
    /// width and lies in the selectable area; returns null when the start cell is hidden or zero
    /// wide, or when nothing qualifies.
    /// </summary>
    private CellClass CellNavigateUp(CellClass StartingCell)
    {
      if (StartingCell == null)
        return null;
      if (! StartingCell.OwningItem.Visible)
        return null;
      Size sz = StartingCell.Dimensions;
      if (sz.Width == 0)
        return null;
      SelectableAreaEnum eSA = NormalizeCellSelectableArea;
      CellClass cell = StartingCell;
      while (true) {
        // UpperMainCell moves one row up; candidates that fail the visibility, width or area test
        // are skipped and the walk continues, ending only at a match or at null.
        cell = cell.UpperMainCell;
        if (cell == null)
          return null;
        if (cell.OwningItem.Visible) {
          sz = cell.Dimensions;
          if (sz.Width > 0) {
            int li;
            switch (eSA) {
              case SelectableAreaEnum.Anywhere:
                return cell;
              case SelectableAreaEnum.Cells:
                // For Cells, only columns positioned at or to the right of the hierarchy column
                // are selectable.
                li = Columns.HierarchyColumn;
                if (li <= cell.Position)
                  return cell;
                break;
              case SelectableAreaEnum.FirstCell:
                if (cell.IsFirstDisplayedAndVisible)
                  return cell;
                break;
              case SelectableAreaEnum.HierarchyCell:
                if (Columns.HierarchyColumnIndex == cell.ColumnIndex)
                  return cell;
                break;
              default:
                return null;
            }
          }
        }

      }
    } // CellNavigateUp

    /// <summary>
    /// Moves to the previous visible item; when the highlight covers a single column, the step
    /// follows that column's cell above so a merged cell spanning several rows is skipped as one
    /// unit.
    /// </summary>
    private ItemClass ItemNavigateUp(ItemClass StartingItem)
    {
      if (StartingItem == null)
        return null;
      ItemClass item = null;
      int li = SelectionHighlightsThisColumnOnly;
      if (li >= 0) {
        CellClass cell = StartingItem.Cells[li].UpperMainCell;
        // A null cell above leaves the result null, so navigation stops at the top rather than
        // falling back to PreviousVisible.
        if (cell != null) {
          item = cell.OwningItem;
          // If the item owning the cell above is hidden, the plain previous visible item is used
          // instead.
          if (! item.Visible)
            item = StartingItem.PreviousVisible;
        }
      } else {
        item = StartingItem.PreviousVisible;
      }
      return item;
    } // ItemNavigateUp

    /// <summary>
    /// Navigates up one item or cell from the specified item or cell.
    /// </summary>
    [Description("Navigates up one item or cell from the specified item or cell.")]
    public object NavigateUp(object StartObject, bool fSelect, bool fSelectCumulative)
    {
      // A null start object means "from the current focus object"; if nothing has focus either,
      // null is returned with no change.
      if (StartObject == null)
        StartObject = FocusObject;
      if (StartObject == null)
        return null;
      if (IsItemSelection) {
        ItemClass pItem = (StartObject as ItemClass);
        if (pItem == null)
          return null;
        ItemClass result = ItemNavigateUp(pItem);
        if (result != null) {
          if (fSelect) {
            // Single selection always clears, regardless of the cumulative flag, so at most one
            // item ends up selected.
            if (! fSelectCumulative  ||  IsSingleSelection)
              ClearSelections();
            result.Selected = true;
          }
         Update();
        }
        return result;
      } else {
        // This is a hard cast, so a non-cell start object in cell mode throws InvalidCastException
        // rather than returning null as the item branch does.
        CellClass pCell = (CellClass) StartObject;
        if (pCell == null)
          return null;
        CellClass result = CellNavigateUp(pCell);
        if (result != null) {
          if (fSelect) {
            if (! fSelectCumulative  ||  IsSingleSelection) {
              ClearSelections();
              result.Selected = true;
            } else {
              // Cumulative cell selection selects the range from the start cell to the new cell
              // instead of adding the new cell alone.
              SelectRange(pCell, result, true);
            } // if not SelectCumulative
          }  // if select
          Update();
        } // result != null
        return result;
      }
    }
    
    /// <summary>
    /// Mirror of CellNavigateUp that walks downward through LowerMainCell with the same visibility,
    /// width and selectable area rules.
    /// </summary>
    internal CellClass CellNavigateDown(CellClass StartingCell)
    {
      if (StartingCell == null)
        return null;
      if (! StartingCell.OwningItem.Visible)
        return null;
      Size sz = StartingCell.Dimensions;
      if (sz.Width == 0)
        return null;
      SelectableAreaEnum eSA = NormalizeCellSelectableArea;
      CellClass cell = StartingCell;
      while (true) {
        cell = cell.LowerMainCell;
        if (cell == null)
          return null;
        if (cell.OwningItem.Visible) {
          sz = cell.Dimensions;
          if (sz.Width > 0) {
            int li;
            switch (eSA) {
              case SelectableAreaEnum.Anywhere:
                return cell;
              case SelectableAreaEnum.Cells:
                li = Columns.HierarchyColumn;
                if (li <= cell.Position)
                  return cell;
                break;
              case SelectableAreaEnum.FirstCell:
                if (cell.IsFirstDisplayedAndVisible)
                  return cell;
                break;
              case SelectableAreaEnum.HierarchyCell:
                if (Columns.HierarchyColumnIndex == cell.ColumnIndex)
                  return cell;
                break;
              default:
                return null;
            }
          }
        }

      }
    } // CellNavigateDown

    /// <summary>
    /// Mirror of ItemNavigateUp: steps down through the highlighted column's lower cell when the
    /// highlight is a single column, otherwise to the next visible item.
    /// </summary>
    internal ItemClass ItemNavigateDown(ItemClass StartingItem)
    {
      if (StartingItem == null)
        return null;
      ItemClass item = null;
      int li = SelectionHighlightsThisColumnOnly;
      if (li >= 0) {
        CellClass cell = StartingItem.Cells[li].LowerMainCell;
        if (cell != null) {
          item = cell.OwningItem;
          if (! item.Visible)
            item = StartingItem.NextVisible;
        }
      } else {
        item = StartingItem.NextVisible;
      }
      return item;
    }

    /// <summary>
    /// Navigates down one item or cell from the specified item or cell.
    /// </summary>
    [Description("Navigates down one item or cell from the specified item or cell.")]
    public object NavigateDown(object StartObject, bool fSelect, bool fSelectCumulative)
    {
      if (StartObject == null)
        StartObject = FocusObject;
      if (StartObject == null)
        return null;
      if (IsItemSelection) {
        ItemClass pItem = (StartObject as ItemClass);
        if (pItem == null)
          return null;
        ItemClass result = ItemNavigateDown(pItem);
        if (result != null) {
          if (fSelect) {
            if (! fSelectCumulative  ||  IsSingleSelection)
              ClearSelections();
            result.Selected = true;
          }
         Update();
        }
        return result;
      } else {
        CellClass pCell = (CellClass) StartObject;
        if (pCell == null)
          return null;
        CellClass result = CellNavigateDown(pCell);
        if (result != null) {
          if (fSelect) {
            if (! fSelectCumulative  ||  IsSingleSelection) {
              ClearSelections();
              result.Selected = true;
            } else {
              SelectRange(pCell, result, true);
            } // if not SelectCumulative
          }  // if select
          Update();
        } // result != null
        return result;
      }
    }

    /// <summary>
    /// Finds the selectable cell to the left of a cell; with fWrap, reaching the leftmost
    /// selectable cell continues at the last displayed cell of the previous visible item.
    /// </summary>
    internal CellClass CellNavigateLeft(CellClass StartingCell, bool fWrap)
    {
      if (StartingCell == null)
        return null;
      if (! StartingCell.OwningItem.Visible)
        return null;
      Size sz = StartingCell.Dimensions;
      if (sz.Width == 0)
        return null;
      SelectableAreaEnum eSA = NormalizeCellSelectableArea;
      CellClass cell = StartingCell;
      while (true)
      {
        CellClass cl = null;
        switch (eSA) {
          case SelectableAreaEnum.Anywhere:
            cl = cell.PreviousMainCell;
            break;
          case SelectableAreaEnum.Cells:
            // In Cells mode the hierarchy column is the left boundary, so moving left from it
            // yields no cell in this row.
            if (cell.Position == Columns.HierarchyColumn)
              cl = null;
            else
              cl = cell.PreviousMainCell;
            break;
          case SelectableAreaEnum.FirstCell:
            if (cell.IsFirstDisplayedAndVisible)
              cl = null;
            else
              cl = cell.OwningItem.FirstDisplayedCell;
            break;
          case SelectableAreaEnum.HierarchyCell:
            if (cell.Position <= Columns.HierarchyColumn)
              cl = null;
            else
              cl = cell.OwningItem.Cells[Columns.HierarchyColumnIndex];
            break;
          default:
            return null;
        }
        // Wrapping stops at the first visible item: with no previous visible item the result is
        // null.
        if (fWrap  &&  cl == null) {
          ItemClass ac = cell.OwningItem.PreviousVisible;
          if (ac == null)
            return null;
          cl = ac.LastDisplayedCell;
          // The wrap target is replaced by its main cell so that a merged cell is entered through
          // its owning cell.
          CellClass ao = cl.MainCell;
          if (ao != null)
            cl = ao;
        }
        cell = cl;
        if (cell == null)
          return null;
        sz = cell.Dimensions;
        if (sz.Width > 0) {
          int li;
          switch (eSA) {
            case SelectableAreaEnum.Anywhere:
              return cell;
            case SelectableAreaEnum.Cells:
              li = Columns.HierarchyColumn;
              if (li <= cell.Position)
                return cell;
              break;
            case SelectableAreaEnum.FirstCell:
              if (cell.IsFirstDisplayedAndVisible)
                return cell;
              break;
            case SelectableAreaEnum.HierarchyCell:
              if (Columns.HierarchyColumnIndex == cell.ColumnIndex)
                return cell;
              break;
            default:
              return null;
          }
        }

      }
    } // CellNavigateLeft

    /// <summary>
    /// Navigates left one item or cell from the specified item or cell.
    /// </summary>
    [Description("Navigates left one item or cell from the specified item or cell.")]
    public object NavigateLeft(object StartObject, bool fCollapse, bool fSelect, bool fSelectCumulative)
    {
      if (StartObject == null)
        StartObject = FocusObject;
      if (StartObject == null)
        return null;
      if (IsItemSelection) {
        ItemClass pItem = (StartObject as ItemClass);
        if (pItem == null)
          return null;
        // With fCollapse, Left on an expanded item that has children only collapses it and keeps
        // the focus; otherwise the focus moves to the parent, and a top-level item falls back to
        // NavigateUp.
        if (fCollapse  &&  pItem.Expanded  &&  pItem.HasChildren) {
          pItem.Collapse(CollapseStyleEnum.SaveCurrent);
          pItem.ScrollIntoView();
          return pItem;
        } else {
          ItemClass aItem = pItem.Parent;
          if (aItem != null) {
            pItem = aItem;
            if (fSelect) {
              if (! fSelectCumulative  ||  IsSingleSelection)
                ClearSelections();
              pItem.Selected = true;
            }
            pItem.ScrollIntoView();
            Update();
            return pItem;
          } else {
            return NavigateUp(pItem, fSelect, fSelectCumulative);
          } // if Parent != null
        }
      } else {
        CellClass pCell = (StartObject as CellClass);
        if (pCell == null)
          return null;
        // Cell navigation always wraps to the previous row here, whatever the caller passes.
        CellClass result = CellNavigateLeft(pCell, true);
        if (result != null) {
          if (fSelect) {
            if (! fSelectCumulative  ||  IsSingleSelection) {
              ClearSelections();
              result.Selected = true;
            } else {
              SelectRange(pCell, result, true);
            } // if not SelectCumulative
          }  // if select
          Update();
        } // result != null
        return result;
      }
    }


    /// <summary>
    /// One raw step right in the given selectable area, wrapping to the next visible item when
    /// fWrap is set; candidates with zero width or outside the area are skipped until a match or
    /// null.
    /// </summary>
    internal CellClass NavigateRightSimple(CellClass StartingCell,
      SelectableAreaEnum sa, bool fWrap)
    {
      CellClass CurrentCell = StartingCell;
      while (true) {
        CellClass NextCell = null;
        switch (sa) {
          case SelectableAreaEnum.FirstCell:
            // In FirstCell mode the only cell in a row is the first displayed one, so from it a
            // step right can only wrap to the next row.
            if (CurrentCell.IsFirstDisplayedAndVisible) {
              if (fWrap) {
                ItemClass NextItem = CurrentCell.OwningItem.NextVisible;
                if (NextItem == null)
                  return null;
                NextCell = NextItem.FirstDisplayedCell;
              }
            } else {
              NextCell = CurrentCell.OwningItem.FirstDisplayedCell;
            }
            break;
          case SelectableAreaEnum.Anywhere:
            NextCell = CurrentCell.NextMainCell;
            if (NextCell == null) {
              if (fWrap) {
                ItemClass NextItem = CurrentCell.OwningItem.NextVisible;
                if (NextItem == null)
                  return null;
                NextCell = NextItem.FirstDisplayedCell;
              }
            }
            break;
          case SelectableAreaEnum.Cells:
            NextCell = CurrentCell.NextMainCell;
            if (NextCell == null) {
              if (fWrap) {
                ItemClass NextItem = CurrentCell.OwningItem.NextVisible;
                if (NextItem == null)
                  return null;
                NextCell = NextItem.Cells[Columns.HierarchyColumnIndex];
              }
            }
            break;
          case SelectableAreaEnum.HierarchyCell:
            // In HierarchyCell mode cells left of the hierarchy column jump to it; at or beyond it
            // the step can only wrap to the next row.
            if (CurrentCell.Position >= Columns.HierarchyColumn) {
              if (fWrap) {
                ItemClass NextItem = CurrentCell.OwningItem.NextVisible;
                if (NextItem == null)
                  return null;
                NextCell = NextItem.Cells[Columns.HierarchyColumnIndex];
              }
            } else {
              NextCell = CurrentCell.OwningItem.Cells[Columns.HierarchyColumnIndex];
            }
            break;
          default:
            return null;
        }
        // Merged cells are always resolved to their main cell before testing, so a step never
        // stops inside a merged span.
        if (NextCell != null) {
          CellClass NextMainCell = NextCell.MainCell;
          if (NextMainCell != null)
            NextCell = NextMainCell;
        }
        CurrentCell = NextCell;
        if (CurrentCell == null)
          return null;
        Size csz = CurrentCell.Dimensions;
        if (csz.Width > 0) {
          int li;
          switch (sa) {
            case SelectableAreaEnum.Anywhere:
              return CurrentCell;
            case SelectableAreaEnum.Cells:
              li = Columns.HierarchyColumn;
              if (li <= CurrentCell.Position)
                return CurrentCell;
              break;
            case SelectableAreaEnum.FirstCell:
              if (CurrentCell.IsFirstDisplayedAndVisible)
                return CurrentCell;
              break;
            case SelectableAreaEnum.HierarchyCell:
              if (Columns.HierarchyColumnIndex == CurrentCell.ColumnIndex)
                return CurrentCell;
              break;
            default:
              return null;
          }
        }
      }
    }

    /// <summary>
    /// Moves right, then follows the target down while moving left from the cell below leads back
    /// to the start cell, so the step lands on the lowest row whose left neighbour is the start
    /// cell.
    /// </summary>
    internal CellClass CellNavigateRight(CellClass StartingCell, bool fWrap)
    {
      if (StartingCell == null)
        return null;
      if (! StartingCell.OwningItem.Visible)
        return null;
      Size sz = StartingCell.Dimensions;
      if (sz.Width == 0)
        return null;
      SelectableAreaEnum eSA = NormalizeCellSelectableArea;
      CellClass cellPrev = StartingCell;
      CellClass cell = null;
      CellClass NextCell = NavigateRightSimple(cellPrev, eSA, fWrap);
      if (NextCell == null)
        return null;
      cell = NextCell;
      while (true) {
        NextCell = CellNavigateDown(cell);
        if (NextCell == null)
          break;
        CellClass tcell = CellNavigateLeft(NextCell, true);
        // The loop ends as soon as the cell below no longer maps back to the start cell with a
        // left step, keeping the last cell that did.
        if (tcell != StartingCell)
          break;
        cell = NextCell;
      } // while
      return cell;
    } // CellNavigateRight

    /// <summary>
    /// Navigates right one item or cell from the specified item or cell.
    /// </summary>
    [Description("Navigates left one item or cell from the specified item or cell.")]
    public object NavigateRight(object StartObject, bool fExpand, bool fSelect, bool fSelectCumulative)
    {
      if (StartObject == null)
        StartObject = FocusObject;
      if (StartObject == null)
        return null;
      if (IsItemSelection) {
        ItemClass pItem = (StartObject as ItemClass);
        if (pItem == null)
          return null;
        // With fExpand, Right on a collapsed item that has children expands only its direct
        // children and keeps the focus; otherwise the focus moves down one item.
        if (fExpand  &&  (! pItem.Expanded)  &&  pItem.HasChildren) {
          pItem.Expand(ExpandStyleEnum.DirectOnly);
          pItem.ScrollIntoView();
          Update();
          return pItem;
        } else {
          return NavigateDown(pItem, fSelect, fSelectCumulative);
        }
      } else {
        CellClass pCell = (StartObject as CellClass);
        if (pCell == null)
          return null;
        CellClass result = CellNavigateRight(pCell, true);
        if (result != null) {
          if (fSelect) {
            if (! fSelectCumulative  ||  IsSingleSelection) {
              ClearSelections();
              result.Selected = true;
            } else {
              SelectRange(pCell, result, true);
            } // if not SelectCumulative
          }  // if select
          Update();
        } // result != null
        return result;
      }
    } // NavigateRight


    /// <summary>
    /// Picks the first selectable cell of FirstItem for the current selectable area; returns null
    /// when there are no items.
    /// </summary>
    internal CellClass CellNavigateHome()
    {
      ItemClass item = FirstItem;
      if (item == null)
        return null;
      SelectableAreaEnum eSA = NormalizeCellSelectableArea;
      CellClass cell = null;
      switch (eSA) {
        case SelectableAreaEnum.Anywhere:
          cell = item.FirstDisplayedCell;
          break;
        case SelectableAreaEnum.Cells:
          // Cells and HierarchyCell both start at the hierarchy column, because cells left of it
          // are not selectable in those modes.
          cell = item.Cells[Columns.HierarchyColumnIndex];
          break;
        case SelectableAreaEnum.FirstCell:
          cell = item.FirstDisplayedCell;
          break;
        case SelectableAreaEnum.HierarchyCell:
          cell = item.Cells[Columns.HierarchyColumnIndex];
          break;
      }
      return cell;
    }
    internal ItemClass ItemNavigateHome()
    {
      return FirstItem;
    }

    /// <summary>
    /// Navigates to the very first item or cell in the control.
    /// </summary>
    [Description("Navigates to the very first item or cell in the control.")]
    public object NavigateHome(bool fSelect, bool fSelectCumulative)
    {
      if (IsItemSelection) {
        ItemClass pItem = (FocusObject as ItemClass);
        ItemClass result = FirstItem;
        if (result != null) {
          if (fSelect) {
            if (! fSelectCumulative  ||  IsSingleSelection) {
              ClearSelections();
              result.Selected = true;
            } else {
              // pItem may be null when nothing has focus; SelectRange then receives a null start.
              SelectRange(pItem, result, true);
            } // if not SelectCumulative
          }
          Update();
        }
        return result;
      } else {
        CellClass pCell = (FocusObject as CellClass);
        CellClass result = CellNavigateHome();
        if (result != null) {
          if (fSelect) {
            if (! fSelectCumulative  ||  IsSingleSelection) {
              ClearSelections();
              result.Selected = true;
            } else {
              SelectRange(pCell, result, true);
            } // if not SelectCumulative
          }  // if select
          Update();
        } // result != null
        return result;
      }
    }

    internal ItemClass ItemNavigateEnd()
    {
      return LastVisibleItem;
    }
    /// <summary>
    /// Picks the last selectable cell of the last visible item for the current area, resolved to
    /// its main cell if it is part of a merged cell.
    /// </summary>
    internal CellClass CellNavigateEnd()
    {
      ItemClass item = LastVisibleItem;
      if (item == null)
        return null;
      SelectableAreaEnum eSA = NormalizeCellSelectableArea;
      CellClass cell = null;
      switch (eSA) {
        case SelectableAreaEnum.Anywhere:
          cell = item.LastDisplayedCell;
          break;
        case SelectableAreaEnum.Cells:
          cell = item.LastDisplayedCell;
          break;
        case SelectableAreaEnum.FirstCell:
          cell = item.FirstDisplayedCell;
          break;
        case SelectableAreaEnum.HierarchyCell:
          cell = item.Cells[Columns.HierarchyColumnIndex];
          break;
      }
      if (cell != null) {
        CellClass cr = cell.MainCell;
        if (cr != null)
          cell = cr;
      }
      return cell;
    }

    /// <summary>
    /// Navigates to the very last item or cell in the control.
    /// </summary>
    [Description("Navigates to the very last item or cell in the control.")]
    public object NavigateEnd(bool fSelect, bool fSelectCumulative)
    {
      if (IsItemSelection) {
        ItemClass pItem = (FocusObject as ItemClass);
        ItemClass result = ItemNavigateEnd();
        if (result != null) {
          // When the highlight is confined to one column, the result becomes the item owning that
          // column's main cell, so a merged cell that reaches down to the last row is entered at
          // its top.
          int li = SelectionHighlightsThisColumnOnly;
          if (li >= 0) {
            CellClass cm = result.Cells[li].MainCell;
            if (cm == null)
              cm = result.Cells[li];
            result = cm.OwningItem;
          }
          if (fSelect  &&  result != null) {
            if (! fSelectCumulative  ||  IsSingleSelection) {
              ClearSelections();
              result.Selected = true;
            } else {
              SelectRange(pItem, result, true);
            } // if not SelectCumulative
          }
          Update();
        }
        return result;
      } else {
        CellClass pCell = (FocusObject as CellClass);
        CellClass result = CellNavigateEnd();
        if (result != null) {
          if (fSelect) {
            if (! fSelectCumulative  ||  IsSingleSelection) {
              ClearSelections();
              result.Selected = true;
            } else {
              SelectRange(pCell, result, true);
            } // if not SelectCumulative
          }  // if select
          Update();
        } // result != null
        return result;
      }
    }

    /// <summary>
    /// Scrolls the items in the item area up by the specified number of items.
    /// </summary>
    [Description("Scrolls the items in the item area up by the specified number of items.")]
    public void ScrollUp(int lines)
    {
      // A count of zero or less is rejected with ArgumentOutOfRangeException rather than ignored.
      if (lines <= 0)
        throw new System.ArgumentOutOfRangeException();
      // With the vertical scroll bar disabled everything fits, so nothing scrolls.
      if (! m_sbVert.Enabled)
        return;
      ItemClass TI = TopItem;
      if (TI == null)
        return;
      // Stepping stops early at the first visible item, so a large count scrolls only as far as
      // the top; for example with the top item third from the start, ScrollUp(5) moves just two
      // rows.
      while (lines-- > 0) {
        ItemClass TITem = TI.PreviousVisible;
        if (TITem == null)
          break;
        TI = TITem;
      }
      TopItem = TI;
      Update();
    }

    /// <summary>
    /// Scrolls the items in the item area up by one item.
    /// </summary>
    [Description("Scrolls the items in the item area up by the specified number of items.")]
    public void ScrollUp()
    {
      ScrollUp(1);
    }

    /// <summary>
    /// Scrolls the items in the item area down by the specified number of items.
    /// </summary>
    [Description("Scrolls the items in the item area down by the specified number of items.")]
    public void ScrollDown(int lines)
    {
      if (lines <= 0)
        throw new System.ArgumentOutOfRangeException();
      if (! m_sbVert.Enabled)
        return;
      ItemClass TI = TopItem;
      if (TI == null)
        return;
      ItemClass BI = BottomItem;
      if (BI == null)
        return;
      // No scrolling happens when the bottom item is already the last visible one, so the view
      // never scrolls past the end.
      if (BI.NextVisible == null)
        return;
      while (lines-- > 0) {
        ItemClass TITem = TI.NextVisible;
        if (TITem == null)
          break;
        TI = TITem;
      }
      TopItem = TI;
      Update();
    }

    /// <summary>
    /// Scrolls the items in the item area down by one item.
    /// </summary>
    [Description("Scrolls the items in the item area down by the specified number of items.")]
    public void ScrollDown()
    {
      ScrollDown(1);
    }

    /// <summary>
    /// Scrolls the items in the item area to the right.
    /// </summary>
    [Description("Scrolls the items in the item area to the right.")]
    public void ScrollRight(bool fLeftPane)
    {
      // The left scroll bar is used when asked for the left pane or when the splitter is hidden
      // and only one pane exists.
      if (fLeftPane  ||  ! Splitter.Visible) {
        if (m_sbHorzL.Enabled) {
          // Each step moves by a tenth of the scroll bar's client width; for example a 300 pixel
          // wide bar scrolls 30 pixels.
          HorizontalOffset += m_sbHorzL.ClientRectangle.Width / 10;
          Update();
        }
      } else {
        if (m_sbHorzR.Enabled) {
          HorizontalOffsetRight += m_sbHorzR.ClientRectangle.Width / 10;
          Update();
        }
      }
    }

    /// <summary>
    /// Scrolls the items in the item area to the left.
    /// </summary>
    [Description("Scrolls the items in the item area to the left.")]
    public void ScrollLeft(bool fLeftPane)
    {
      if (fLeftPane  ||  ! Splitter.Visible) {
        if (m_sbHorzL.Enabled) {
          HorizontalOffset -= m_sbHorzL.ClientRectangle.Width / 10;
          Update();
        }
      } else {
        if (m_sbHorzR.Enabled) {
          HorizontalOffsetRight -= m_sbHorzR.ClientRectangle.Width / 10;
          Update();
        }
      }
    }

    /// <summary>
    /// Scrolls the items in the item area so that the last item becomes the top
    /// item (<see cref="TopItem"/>), displaying the next page.
    /// </summary>
    [Description("Scrolls the items in the item area so that the last item becomes the top" +
      " item (TopItem), displaying the next page.")]
    public void ScrollNextPage()
    {
      ItemClass BI = this.BottomItem;
      if (BI != null) {
        // The current bottom item becomes the new top, so the last row of one page is repeated as
        // the first row of the next.
        SetTopItem(BI);
        Update();
      }
    }

    /// <summary>
    /// Scrolls the items in the item area so that the first item becomes the bottom
    /// item (<see cref="BottomItem"/>), displaying the previous page.
    /// </summary>
    [Description("Scrolls the items in the item area so that the first item becomes the bottom" +
      " item (BottomItem), displaying the previous page.")]
    public void ScrollPreviousPage()
    {
      ItemClass TI = TopItem;
      if (TI != null) {
        BottomItem = TI;
        Update();
      }
    }

    /// <summary>
    /// Scrolls the items in the item area so that the first item in the tree
    /// control becomes the top item, displaying the first page.
    /// </summary>
    [Description("Scrolls the items in the item area so that the first item in the tree " +
      "control becomes the top item, displaying the first page.")]
    public void ScrollHome()
    {
      ItemClass FI = FirstItem;
      if (FI != null) {
        TopItem = FI;
        Update();
      }
    }

    /// <summary>
    /// Scrolls the items in the item area so that the last item in the tree
    /// control becomes the bottom item (<see cref="BottomItem"/>), displaying
    /// the last page.
    /// </summary>
    [Description("Scrolls the items in the item area so that the last item in the tree " +
      "control becomes the bottom item (BottomItem), displaying the last page.")]
    public void ScrollEnd()
    {
      ItemClass BI = LastItem;
      if (BI != null) {
        BottomItem = BI;
        Update();
      }
    }

    /// <summary>
    /// Pages down and moves the focus to the new bottom item or, with cell selection, to the cell
    /// in the same column of that item, selecting it if asked.
    /// </summary>
    internal void NextPage(bool fSelect, bool fSelectCumulative)
    {
      // Does not scroll if there is no scroll bar
      if (! m_sbVert.Enabled)
        return;
      if (IsItemSelection) {
        ItemClass pItem = (FocusObject as ItemClass);
        // The bottom item is read again after SetTopItem because the scroll changes which item is
        // at the bottom.
        SetTopItem(BottomItem);
        ItemClass TI = BottomItem;
        FocusObject = TI;
        if (fSelect) {
          if (! fSelectCumulative  ||  IsSingleSelection) {
            ClearSelections();
            TI.Selected = true;
          } else {
            SelectRange(pItem, TI, true);
          } // if not SelectCumulative
        } // if select
      } else {
        CellClass pCell = null;

        CellClass cell = FocusObject as CellClass;
        pCell = cell;
        if (cell ==null)
          return;
        // The focus column index is saved before scrolling so the same column is used on the new
        // bottom item.
        int index = cell.ColumnIndex;

        SetTopItem(BottomItem);
        ItemClass TI = BottomItem;
        cell = TI.Cells[index];
        if (cell == null)
          return;
        // The target cell is resolved to its main cell when it is part of a merged cell.
        CellClass c = cell.MainCell;
        if (c != null)
          cell = c;
        FocusObject = cell;
        if (fSelect) {
          if (! fSelectCumulative  ||  IsSingleSelection) {
            ClearSelections();
            cell.Selected = true;
          } else {
            SelectRange(pCell, cell, true);
          } // if not SelectCumulative
        } // if select
      } // if IsItemSelection..else
      // Update runs once at the end so the view repaints after both the scroll and the selection
      // change.
      Update();
    } // NextPage
  } // class SftTree
}
