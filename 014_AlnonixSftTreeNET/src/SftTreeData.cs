/*
 * Implements the selection model and the appearance, scroll and behaviour properties of the tree
 * control as part of the partial SftTree class. Most property setters return early when the value
 * is unchanged, store it, trigger a repaint or relayout where layout depends on it, and then raise
 * NotifyPropertyChanged. Selected items or cells are kept in the shared m_SelectedObjects list,
 * together with an anchor item or cell and the endpoints of the last range. HandleSelection turns
 * clicks and Ctrl/Shift states into calls to ClearSelections, SelectRange and the Selected setters
 * of items and cells, and those setters feed back into AddItemSelection or AddCellSelection.
 * SelectRange raises m_fSuppressSelectionChangeEvent while it works so that the whole range
 * produces one SelectionChanged call at the end.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using Alnonix.Controls;
namespace Alnonix.SftTreeNET
{
	public partial class SftTree: ISupportInitialize
	{	
        /*****************************************************************/
        // methods
        /*****************************************************************/
		#region Methods - Images
		#region Methods - Images - ItemExpandableImage
		[DefaultValue((string)null)]
		[Category("Appearance")]
		[Description("The default image used to display an expandable item's item image. ")]
		[Editor(typeof(System.Drawing.Design.ImageEditor),
			 typeof(System.Drawing.Design.UITypeEditor))]
		[SavePropsAttribute()]
		public Image ItemExpandableImage
		{
			get
			{
				return m_ItemExpandableImage;
			}
			set
			{
				// Image has no == overload, so this is a reference comparison; assigning the same
				// Image object again skips the relayout, repaint and notification.
				if(m_ItemExpandableImage == value)
				{
					return;
				}
				m_ItemExpandableImage = value;
				// A null image clears the default but leaves the item image area as it is; only a
				// real image can update the area from its Size.
				if(m_ItemExpandableImage != null)
				{
					UpdateItemImageArea(m_ItemExpandableImage.Size);
				}
				// Runs after the image area update so that the repaint uses the new area.
				MarkInvalidOutsideIn();
				NotifyPropertyChanged("ItemExpandableImage");
			}
		}
		#endregion
		#region Methods - Images - ItemExpandedImage
		[DefaultValue((string)null)]
		[Category("Appearance")]
		[Description("The default image used to display an expanded item's item image. ")]
		[Editor(typeof(System.Drawing.Design.ImageEditor),
			 typeof(System.Drawing.Design.UITypeEditor))]
		[SavePropsAttribute()]
		public Image ItemExpandedImage
		{
			get
			{
				return m_ItemExpandedImage;
			}
			set
			{
				if(m_ItemExpandedImage == value)
				{
					return;
				}
				m_ItemExpandedImage = value;
				// Same pattern as ItemExpandableImage: only a non-null image feeds its Size to
				// UpdateItemImageArea before the repaint.
				if(m_ItemExpandedImage != null)
				{
					UpdateItemImageArea(m_ItemExpandedImage.Size);
				}
				MarkInvalidOutsideIn();
				this.NotifyPropertyChanged("ItemExpandedImage");
			}
		}
		#endregion
		#region Methods - Images - ItemLeafImage
		[DefaultValue((string)null)]
		[Category("Appearance")]
		[Description("The default image used to display a leaf item's item image. ")]
		[Editor(typeof(System.Drawing.Design.ImageEditor),
			 typeof(System.Drawing.Design.UITypeEditor))]
		[SavePropsAttribute()]
		public Image ItemLeafImage
		{
			get
			{
				return m_ItemLeafImage;
			}
			set
			{
				if(m_ItemLeafImage == value)
				{
					return;
				}
				m_ItemLeafImage = value;
				// Only a non-null leaf image affects the item image area; clearing it only
				// repaints and notifies.
				if(m_ItemLeafImage != null)
				{
					UpdateItemImageArea(m_ItemLeafImage.Size);
				}
				MarkInvalidOutsideIn();
				this.NotifyPropertyChanged("ItemLeafImage");
			}
		}
		#endregion
		#endregion
		#region Methods - Object attributes
		#region Methods - Object attributes - Dimensions
		/// <summary>
		/// Read-only: the control owns a single DimensionsClass instance, and Content serialization
		/// makes the designer write that object's properties instead of replacing the object.
		/// </summary>
		[Category("Layout")]
		[Description("The instance of the DimensionsClass class that is used to describe various dimensions, object sizes, distances in a SftTree/NET control.")]
		[SavePropsAttribute()]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DimensionsClass Dimensions
		{
			get
			{
				return m_Dimensions;
			}
		}
		#endregion
		#region Methods - Object attributes - Buttons
		/// <summary>
		/// Read-only, like Dimensions: settings are changed on the owned ButtonsClass instance, not
		/// by assigning a new one.
		/// </summary>
		[Category("Appearance")]
		[Description("The instance of the ButtonsClass class that is used to describe attributes that apply to all expand/collapse buttons in a SftTree/NET control.")]
		[SavePropsAttribute()]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonsClass Buttons
		{
			get
			{
				return m_Buttons;
			}
		}
		#endregion
		#region Methods - Object attributes - ButtonLook
		[DefaultValue(ButtonLookEnum.ThemedSystem)]
		[Category("Appearance")]
		[Description("The appearance of expand/collapse buttons.")]
		[SavePropsAttribute()]
		public ButtonLookEnum ButtonLook
		{
			get
			{
				return m_ButtonLook;
			}
			set
			{
				if(m_ButtonLook == value)
				{
					return;
				}
				m_ButtonLook = value;
				// A different button look changes only how the control is painted, so a repaint is
				// enough here, with no relayout.
				MarkInvalidOutsideIn();
				this.NotifyPropertyChanged("ButtonLook");
			}
		}
		#endregion
		#region Methods - Object attributes - ShowExpandCollapseButtons
		[DefaultValue(ShowExpandCollapseButtonsEnum.AllLevels)]
		[Category("Appearance")]
		[Description("Indicates whether expand/collapse buttons are shown.")]
		[SavePropsAttribute()]
		public ShowExpandCollapseButtonsEnum ShowExpandCollapseButtons
		{
			get
			{
				return m_ShowExpandCollapseButtons;
			}
			set
			{
				if(m_ShowExpandCollapseButtons == value)
				{
					return;
				}
				m_ShowExpandCollapseButtons = value;
				// Showing or hiding buttons is handled by repainting the whole control through
				// MarkInvalidOutsideIn.
				MarkInvalidOutsideIn();
				this.NotifyPropertyChanged("ShowExpandCollapseButtons");
			}
		}
		#endregion
		#region Methods - Object attributes - Splitter
		/// <summary>
		/// Owned SplitterClass instance; the designer serializes its contents because the property
		/// has no setter.
		/// </summary>
		[Category("Appearance")]
		[Description("The instance of the SplitterClass class that represents the splitter bar in a SftTree/NET control and its attributes. ")]
		[SavePropsAttribute()]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SplitterClass Splitter
		{
			get
			{
				return m_Splitter;
			}
		}
		#endregion
		#region Methods - Object attributes - AutoRespond
		[DefaultValue(true)]
		[Category("Behavior")]
		[Description("Indicates whether the tree control automatically handles certain events to expand and collapse items or to resize columns.")]
		[SavePropsAttribute()]
		public Boolean AutoRespond 
		{
			get 
			{
				return m_AutoRespond;
			}
			set
			{
				if(m_AutoRespond == value)
				{
					return;
				}
				// Stores the flag and notifies only; there is no repaint because the flag affects
				// event handling rather than appearance.
				m_AutoRespond = value;
				this.NotifyPropertyChanged("AutoRespond");
			}
		}
		#endregion
		#region Methods - Object attributes - RowHeaders
		/// <summary>
		/// Owned RowHeadersClass instance, exposed without a setter and serialized by content.
		/// </summary>
		[Category("Misc")]
		[Description("The instance of the RowHeadersClass class that defines attributes for all row headers in a SftTree/NET control.")]
		[SavePropsAttribute()]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RowHeadersClass RowHeaders
		{
			get
			{
				return m_RowHeaders;
			}
		}
		#endregion
		#region Methods - Object attributes - ScrollbarVertical
		[DefaultValue(ScrollStyleEnum.Visible)]
		[Category("Appearance")]
		[Description("The display of the vertical scroll bar.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[SavePropsAttribute()]
		public ScrollStyleEnum ScrollbarVertical
		{
			get
			{
				return m_ScrollbarVertical;
			}
			set
			{
				if(m_ScrollbarVertical == value)
				{
					return;
				}
				this.m_ScrollbarVertical = value;
				// A scroll bar style change alters the child window layout, so
				// RepositionChildWindows runs instead of a plain repaint.
				RepositionChildWindows();
				this.NotifyPropertyChanged("ScrollbarVertical");
			}
		}
		#endregion
		#region Methods - Object attributes - ScrollbarHorizontal
		[DefaultValue(ScrollStyleEnum.Visible)]
		[Category("Appearance")]
		[Description("The display of the horizontal scroll bar.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[SavePropsAttribute()]
		public ScrollStyleEnum ScrollbarHorizontal
		{
			get
			{
				return m_ScrollbarHorizontal;
			}
			set
			{
				if(m_ScrollbarHorizontal == value)
				{
					return;
				}
				this.m_ScrollbarHorizontal = value;
				// Same as the vertical scroll bar: the child windows are repositioned before the
				// change is announced.
				RepositionChildWindows();
				this.NotifyPropertyChanged("ScrollbarHorizontal");
			}
		}
		#endregion
		#region Methods - Object attributes - SelectionHighlightStyle
		[DefaultValue(SelectionHighlightStyleEnum.Cells)]
		[Category("Appearance")]
		[Description("The appearance of a selected item or cell.")]
		[SavePropsAttribute()]
		public SelectionHighlightStyleEnum SelectionHighlightStyle
		{
			get
			{
				return m_SelectionHighlightStyle;
			}
			set
			{
				if(m_SelectionHighlightStyle == value)
				{
					return;
				}
				m_SelectionHighlightStyle = value;
                // The highlight style affects only painting, so the control is repainted.
                MarkInvalidOutsideIn();
				this.NotifyPropertyChanged("SelectionHighlightStyle");
			}
		}
		#endregion
		#region Methods - Object attributes - HorizontalExtent
		[DefaultValue(0)]
		[Category("Appearance")]
		[Description("The current horizontal scrolling extent in the left pane (or the only pane). ")]
		[SavePropsAttribute()]
		public Int32 HorizontalExtent
		{
			get
			{
				return m_HorizontalExtent;
			}
			set
			{
				// The comparison runs before clamping: with a current value of 0, setting -5
				// passes this check, stores Math.Max(0, -5) = 0, and still repaints and notifies.
				if(m_HorizontalExtent == value)
				{
					return;
				}
				m_HorizontalExtent = Math.Max(0, value);
                MarkInvalidOutsideIn(true);
				// Runs after the new extent is stored, so the scroll bars are updated from the new
				// value.
				UpdateHorizontalScrollbars();
				this.NotifyPropertyChanged("HorizontalExtent");
			}
		}
		#endregion
		#region Methods - Object attributes - HorizontalOffset
		[DefaultValue(0)]
		[Category("Appearance")]
		[Description("The current horizontal scrolling offset in the left pane (or the only pane). ")]
		[SavePropsAttribute()]
		public Int32 HorizontalOffset
		{
			get
			{
				return m_HorizontalOffset;
			}
			set
			{
				if(m_HorizontalOffset == value)
				{
					return;
				}
				// The field is not assigned here: the left core pane, the old offset and the new
				// offset clamped to zero or more are passed to UpdateHorizontalOffset.
				this.UpdateHorizontalOffset(m_CoreLeft, m_HorizontalOffset, Math.Max(0, value), true);
				this.NotifyPropertyChanged("HorizontalOffset");
			}
		}
		#endregion
		#region Methods - Object attributes - HorizontalExtentRight
		[DefaultValue(0)]
		[Category("Appearance")]
		[Description("The current horizontal scrolling extent in the right pane.")]
		[SavePropsAttribute()]
		public Int32 HorizontalExtentRight
		{
			get
			{
				return m_HorizontalExtentRight;
			}
			set
			{
				// Compares through the property getter, which returns m_HorizontalExtentRight, so
				// this works the same as the left pane's check.
				if(HorizontalExtentRight == value)
				{
					return;
				}
				m_HorizontalExtentRight = Math.Max(0, value);
                MarkInvalidOutsideIn(true);
				UpdateHorizontalScrollbars();
				this.NotifyPropertyChanged("HorizontalExtentRight");
			}
		}
		#endregion
		#region Methods - Object attributes - HorizontalOffsetRight
		[DefaultValue(0)]
		[Category("Appearance")]
		[Description("The current horizontal scrolling offset in the right pane.")]
		[SavePropsAttribute()]
		public Int32 HorizontalOffsetRight
		{
			get
			{
				return m_HorizontalOffsetRight;
			}
			set
			{
				if(m_HorizontalOffsetRight == value)
				{
					return;
				}
				// Same as HorizontalOffset but for the right core pane; a negative value becomes 0
				// before it is passed on.
				this.UpdateHorizontalOffset(m_CoreRight, m_HorizontalOffsetRight, Math.Max(0, value), true);
				this.NotifyPropertyChanged("HorizontalOffsetRight");
			}
		}
		#endregion
		#region Methods - Object attributes - SmoothScroll
		[DefaultValue(true)]
		[Category("Behavior")]
		[Description("Indicates whether smooth scrolling is used.")]
		[SavePropsAttribute()]
		public bool SmoothScroll
		{
			get
			{
				return m_SmoothScroll;
			}
			set
			{
				if(m_SmoothScroll == value)
				{
					return;
				}
				// Stores and notifies only; nothing is repainted when the flag changes.
				m_SmoothScroll = value;
				this.NotifyPropertyChanged("SmoothScroll");
			}
		}
		#endregion
		#region Methods - Object attributes - OptimizedRendering
		[DefaultValue(true)]
		[Category("Behavior")]
		[Description("Indicates whether optimized rendering is used.")]
		[SavePropsAttribute()]
		public bool OptimizedRendering
		{
			get
			{
				return m_OptimizedRendering;
			}
			set
			{
				if(m_OptimizedRendering == value)
				{
					return;
				}
				// Stores and notifies only, with no repaint.
				m_OptimizedRendering = value;
				this.NotifyPropertyChanged("OptimizedRendering");
			}
		}
		#endregion
		#region Methods - Object attributes - SelectionStyle
		[DefaultValue(SelectionStyleEnum.SingleItem)]
		[Category("Behavior")]
		[Description("The selection style.")]
		[SavePropsAttribute()]
		public SelectionStyleEnum SelectionStyle
		{
			get
			{
				return m_SelectionStyle;
			}
			set
			{
				if(m_SelectionStyle == value)
				{
					return;
				}
				// The old selection is cleared before the style changes, so the list never holds
				// objects chosen under another style (for example, cells left behind after a
				// switch to item selection).
				this.ClearSelections();
				m_SelectionStyle = value;
				this.NotifyPropertyChanged("SelectionStyle");
			}
		}
		/// <summary>
		/// True only for SingleItem and SingleCell.
		/// </summary>
		internal bool IsSingleSelection
		{
			get
			{
				return (m_SelectionStyle == SelectionStyleEnum.SingleItem 
					 || m_SelectionStyle == SelectionStyleEnum.SingleCell);
			}
		}
		/// <summary>
		/// True only for SingleItem and MultipleItems.
		/// </summary>
		internal bool IsItemSelection
		{
			get
			{
				return (m_SelectionStyle == SelectionStyleEnum.SingleItem 
					|| m_SelectionStyle == SelectionStyleEnum.MultipleItems);
			}
		}
		/// <summary>
		/// The complement of IsItemSelection, so SingleCell, MultipleCells and BlockOfCells all
		/// count as cell selection.
		/// </summary>
		internal bool IsCellSelection
		{
			get
			{
				return ! this.IsItemSelection;
			}
		}
		#endregion
		#region Methods - Object attributes - SelectableArea
		[DefaultValue(SelectableAreaEnum.Anywhere)]
		[Category("Behavior")]
		[Description("Indicates which areas of items or cells can be clicked by an end user to select the item or cell.")]
		[SavePropsAttribute()]
		public SelectableAreaEnum SelectableArea
		{
			get
			{
				return m_SelectableArea;
			}
			set
			{
				if(m_SelectableArea == value)
				{
					return;
				}
				// Stores and notifies only; the setting is read when clicks and ranges are
				// handled, for example by SelectRange for cells.
				m_SelectableArea = value;
				this.NotifyPropertyChanged("SelectableArea");
			}
		}
		#endregion
		#region Methods - Object attributes - SelectedObjects
		[Browsable(false)]
		[Description("An array of selected items or cells.")]
		public ArrayList SelectedObjects
		{
			get
			{
				// ArrayList.ReadOnly returns a read-only wrapper over the live list, so callers
				// see later changes but cannot add or remove entries.
				return ArrayList.ReadOnly(m_SelectedObjects);
			}
		}
		#endregion
		#region Methods - Object attributes - SelectedItem
		[Browsable(false)]
		[Description("The currently selected item.")]
		public ItemClass SelectedItem
		{
			get
			{
				ItemClass r;
				// Throws unless the style is exactly SingleItem: item selection alone
				// (MultipleItems) or single selection alone (SingleCell) is not enough.
				if(!this.IsItemSelection || ! this.IsSingleSelection)
				{
					throw new ControlException("This property is only available when single item selection is active.");
				}
				r = null;
				// An empty selection returns null rather than throwing.
				if(m_SelectedObjects.Count > 0)
				{
					r = (ItemClass)m_SelectedObjects[0];
				}
				return r;
			}
		}
		#endregion
		#region Methods - Object attributes - SelectedCell
		[Browsable(false)]
		[Description("The currently selected cell.")]
		public CellClass SelectedCell
		{
			get
			{
				CellClass r;
				// Accepted only under SingleCell; all other styles throw.
				if(!this.IsCellSelection || ! this.IsSingleSelection)
				{
					throw new ControlException("This property is only available when single cell selection is active.");
				}
				r = null;
				if(m_SelectedObjects.Count > 0)
				{
					r = (CellClass)m_SelectedObjects[0];
				}
				return r;
			}
		}
		#endregion
		/// <summary>
		/// Resets the range endpoints and both anchors first, so a following Shift action has no
		/// anchor unless the caller saves and restores it, as HandleSelection does.
		/// </summary>
		internal void ClearSelections()
		{
            LastRangeStart = LastRangeEnd = null;
            SelAnchorCell = null;
            SelAnchorItem = null;
			// The list must contain only CellClass or ItemClass objects: anything that is not a
			// cell is cast to ItemClass and used without a null check.
			if(m_SelectedObjects.Count > 0)
			{
				foreach(Object o in m_SelectedObjects)
				{
					CellClass c;
					ItemClass i;
					c = o as CellClass;
					if(c != null)
					{
						c._SetSelection(false);
					}
					else
					{
						i = o as ItemClass;
						i._SetSelection(false);
					}
				}
			}
			// The list is emptied only after each object has had its selection flag turned off.
			m_SelectedObjects.Clear();
            // Raised even when nothing was selected before the call.
            CallSelectionChanged(new EventArgs());
		}
		/// <summary>
		/// Repaints every selected object from the inside out; it follows the same two-type rule as
		/// ClearSelections.
		/// </summary>
		private void InvalidateSelections()
		{
			foreach(Object o in m_SelectedObjects)
			{
				CellClass c;
				ItemClass i;
				c = o as CellClass;
				if(c != null)
				{
					c.MarkInvalidInsideOut(false);
				}
				else
				{
					i = o as ItemClass;
					i.MarkInvalidInsideOut(false);
				}
			}
		}
		/// <summary>
		/// Called for an item that has become selected; the style decides whether it replaces or
		/// extends the current selection.
		/// </summary>
		internal void AddItemSelection(ItemClass item)
		{
			switch(m_SelectionStyle)
			{
				case SelectionStyleEnum.SingleItem:
                    // Under SingleItem, reselecting the item that is already the only selection
                    // does nothing; any other item clears the list first, so the list holds at
                    // most one entry.
                    if(m_SelectedObjects.Count != 1 || m_SelectedObjects[0] != item)
                    {
                        this.ClearSelections();
						m_SelectedObjects.Add(item);
                    }
					break;
				case SelectionStyleEnum.MultipleItems:
                    // Under MultipleItems, the Contains check keeps an item from being listed
                    // twice.
                    if(!m_SelectedObjects.Contains(item))
                    {
                        m_SelectedObjects.Add(item);
                    }
					break;
				case SelectionStyleEnum.SingleCell:
				case SelectionStyleEnum.MultipleCells:
				case SelectionStyleEnum.BlockOfCells:
					// Cell styles must never reach the item path; the exception marks a call made
					// under the wrong style.
					throw new ControlException("Invalid call to AddItemSelection function - internal error.");
			}
            // ClearSelections resets the anchor to null, so after a SingleItem replacement the new
            // item becomes the anchor; in MultipleItems the first item added keeps the anchor
            // until it is reset.
            if(this.SelAnchorItem == null)
            {
                this.SelAnchorItem = item;
            }
		}
		/// <summary>
		/// Cell counterpart of AddItemSelection with the same anchor rule, plus a BlockOfCells
		/// case.
		/// </summary>
		internal void AddCellSelection(CellClass cell)
		{
			switch(m_SelectionStyle)
			{
				case SelectionStyleEnum.SingleCell:
                    // Under SingleCell, the list holds at most one cell, and reselecting that same
                    // cell does nothing.
                    if(m_SelectedObjects.Count != 1 || m_SelectedObjects[0] != cell)
                    {
                        this.ClearSelections();
						m_SelectedObjects.Add(cell);
                    }
					break;
				case SelectionStyleEnum.BlockOfCells:
					// m_fSuppressSelectionChangeEvent is above zero while SelectRange is running,
					// so cells added during a range build up the block; a lone selection outside a
					// range replaces the block.
					if(m_fSuppressSelectionChangeEvent == 0)
					{
						// block of cells can only exist if all selected cells are grouped together
						// - so all old ones must be cleared
						this.ClearSelections();
					}
					// No Contains check in BlockOfCells, unlike MultipleCells.
					m_SelectedObjects.Add(cell);
					break;
				case SelectionStyleEnum.MultipleCells:
                    if(!m_SelectedObjects.Contains(cell))
                    {
                        m_SelectedObjects.Add(cell);
                    }
					break;
				case SelectionStyleEnum.SingleItem:
				case SelectionStyleEnum.MultipleItems:
					throw new ControlException("Invalid call to AddCellSelection function - internal error.");
			}
            if(this.SelAnchorCell == null)
            {
                this.SelAnchorCell = cell;
            }
		}
		/// <summary>
		/// ArrayList.Remove removes the first match and ignores an object that is not present; the
		/// anchors, the range endpoints and SelectionChanged are left alone.
		/// </summary>
		internal void RemoveItemSelection(ItemClass item)
		{
			m_SelectedObjects.Remove(item);
		}
		internal void RemoveCellSelection(CellClass cell)
		{
			m_SelectedObjects.Remove(cell);
		}
        /// <summary>
        /// The fixed end of Shift-click ranges under item styles; HandleSelection sets it and
        /// ClearSelections resets it.
        /// </summary>
        internal ItemClass SelAnchorItem
        {
            get
            {
                return m_SelAnchorItem;
            }
            set
            {
                m_SelAnchorItem = value;
            }
        }
        /// <summary>
        /// The fixed end of Shift-click ranges under cell styles.
        /// </summary>
        internal CellClass SelAnchorCell
        {
            get
            {
                return m_SelAnchorCell;
            }
            set
            {
                m_SelAnchorCell = value;
            }
        }
        /// <summary>
        /// Holds either an ItemClass or a CellClass (always the same type as LastRangeEnd), set at
        /// the end of each SelectRange and reset by ClearSelections.
        /// </summary>
        internal object LastRangeStart
        {
            get
            {
                return m_LastRangeStart;
            }
            set
            {
                if(m_LastRangeStart == value)
                {
                    return;
                }
                m_LastRangeStart = value;
            }
        }
        /// <summary>
        /// The other endpoint of the last range, of the same type as LastRangeStart.
        /// </summary>
        internal object LastRangeEnd
        {
            get
            {
                return m_LastRangeEnd;
            }
            set
            {
                if(m_LastRangeEnd == value)
                {
                    return;
                }
                m_LastRangeEnd = value;
            }
        }
        /// <summary>
        /// Deselects the last range by calling the matching SelectRange overload with false; the
        /// type of LastRangeStart decides which overload runs. Nothing happens unless both
        /// endpoints are set.
        /// </summary>
        internal void ClearLastRange()
        {
            if(LastRangeStart != null && LastRangeEnd != null)
            {
                if(LastRangeStart is CellClass)
                {
                    this.SelectRange((CellClass)LastRangeStart, (CellClass)LastRangeEnd, false);
                }
                else
                {
                    this.SelectRange((ItemClass)LastRangeStart, (ItemClass)LastRangeEnd, false);
                }
            }
        }
        /// <summary>
        /// Lets a repeated range request be skipped, so dragging or pressing Shift again over the
        /// same span does not deselect and reselect it.
        /// </summary>
        internal void SelectRangeIfNew(ItemClass StartItem, ItemClass EndItem, bool fSel, bool fClearLastOnly)
        {
            if(fSel)
            {
                // The endpoints are compared in both orders because SelectRange may have swapped
                // them into visible order before it stored them.
                if(LastRangeStart == StartItem && LastRangeEnd == EndItem
                    ||LastRangeEnd == StartItem && LastRangeStart == EndItem)
                {
                    return;
                }
            }
            // With fClearLastOnly, only the previous range is removed and selections made outside
            // it stay; without it, everything is cleared.
            if(fClearLastOnly)
            {
                this.ClearLastRange();
            }
            else
            {
                this.ClearSelections();
            }
            this.SelectRange(StartItem, EndItem, fSel);
        }
		[Description("Selects or deselects a range of items or cells.")]
		public void SelectRange(ItemClass StartItem, ItemClass EndItem, bool fSel)
		{
            // in blocksel mode, (re)selection of cells must not call ClearSelections
            LastRangeStart = LastRangeEnd = null;
			// Only MultipleItems reaches the default branch; every other style throws.
			switch(m_SelectionStyle)
			{
				case SelectionStyleEnum.SingleItem:
				case SelectionStyleEnum.SingleCell:
				case SelectionStyleEnum.MultipleCells:
				case SelectionStyleEnum.BlockOfCells:
					throw new ControlException("The SelectRange method is not available with the current SelectionStyle setting.");
				default: // MultipleItems
					// A null start means the range begins at the first item; EndItem must not be
					// null, because its OwningControl is read without a check.
					if(StartItem == null)
					{
						StartItem = this.FirstItem;
					}
					if(StartItem == null)
					{
						return; // no items
					}
					if(StartItem.OwningControl == null)
					{
						throw new ControlException("The starting item is not part of an item collection that is in use in the control.");
					}
					if(EndItem.OwningControl == null)
					{
						throw new ControlException("The ending item is not part of an item collection that is in use in the control.");
					}
					// ensure proper order
					int iStart = StartItem.VisibleIndex;
					int iEnd = EndItem.VisibleIndex;
					// The range is walked forward by NextVisible, so the endpoints are swapped to
					// make iStart the smaller visible index. For example, start index 7 and end
					// index 3 become 3 to 7, and five items are visited.
					if(iStart > iEnd)
					{
						// swap
						int iTemp = iStart;
						iStart = iEnd;
						iEnd = iTemp;
								
						ItemClass itemTemp = StartItem;
						StartItem = EndItem;
						EndItem = itemTemp;
					}
					// do selection
					m_fSuppressSelectionChangeEvent++;
					// Each Selected assignment goes through the normal selection path, while the
					// raised counter keeps the range to one SelectionChanged call at the end.
					ItemClass iCur = StartItem;
					for(int i = iStart; i <= iEnd; i++)
					{
						iCur.Selected = fSel;
						iCur = iCur.NextVisible;
					}
					m_fSuppressSelectionChangeEvent--;
                    // The endpoints are stored after the swap, in visible order.
                    LastRangeStart = StartItem;
                    LastRangeEnd = EndItem;
					CallSelectionChanged(new EventArgs());
					break;
			}
		}
        internal void SelectRangeIfNew(CellClass StartCell, CellClass EndCell, bool fSel, bool fClearLastOnly)
        {
            if(fSel)
            {
                if(LastRangeStart == StartCell && LastRangeEnd == EndCell
                    ||LastRangeEnd == StartCell && LastRangeStart == EndCell)
                {
                    return;
                }
            }
            if(fClearLastOnly)
            {
                this.ClearLastRange();
            }
            else
            {
                this.ClearSelections();
            }
            this.SelectRange(StartCell, EndCell, fSel);
        }
		[Description("Selects or deselects a range of items or cells.")]
		public void SelectRange(CellClass StartCell, CellClass EndCell, bool fSel)
		{			
            // in blocksel mode, (re)selection of cells must not call ClearSelections
            LastRangeStart = LastRangeEnd = null;
			switch(m_SelectionStyle)
			{
				case SelectionStyleEnum.SingleItem:
				case SelectionStyleEnum.MultipleItems:
				case SelectionStyleEnum.SingleCell:
					throw new ControlException("The SelectRange method is not available with the current SelectionStyle setting.");

				default: // MultipleCells, BlockOfCells
					// hCol is compared with column positions below, when SelectableArea limits
					// which cells may be selected.
					int hCol = Columns.HierarchyColumn;
					int iStartPos;
					ItemClass iStart;
					// A null start cell means the first displayed cell of the first item, and an
					// empty tree returns before anything changes; EndCell must not be null.
					if(StartCell == null)
					{
						if(this.FirstItem == null)
						{
							return; // no items
						}
						iStart = this.FirstItem;
						StartCell = iStart.FirstDisplayedCell;
						iStartPos = Columns.IndexToPosition(StartCell.ColumnIndex);
					}
					else
					{
						iStart = StartCell.OwningItem;
						iStartPos = Columns.IndexToPosition(StartCell.ColumnIndex);
					}
					ItemClass iEnd = EndCell.OwningItem;
					int iEndPos = Columns.IndexToPosition(EndCell.ColumnIndex);
					if(StartCell.OwningControl == null)
					{
						throw new ControlException("The starting cell is not part of an item that is in use in the control.");
					}
					if(EndCell.OwningControl == null)
					{
						throw new ControlException("The ending cell is not part of an item that is in use in the control.");
					}
					// ensure proper order
					int iStart1 = iStart.VisibleIndex;
					int iEnd1 = iEnd.VisibleIndex;
					// MultipleCells treats the range like text: the endpoint that comes first in
					// row-then-column order becomes the start. Cells, items and positions are
					// swapped together when the rows are reversed, and only the positions are
					// swapped when both ends are in the same row.
					if(m_SelectionStyle == SelectionStyleEnum.MultipleCells)
					{
						if(iStart1 > iEnd1)
						{
							int iTemp = iStart1;
							iStart1 = iEnd1;
							iEnd1 = iTemp;
								
							ItemClass itemTemp = iStart;
							iStart = iEnd;
							iEnd = itemTemp;

							CellClass CellTemp = StartCell;
							StartCell = EndCell;
							EndCell = CellTemp;

							iTemp = iStartPos;
							iStartPos = iEndPos;
							iEndPos = iTemp;
						}
						else if(iStart1 == iEnd1)
						{
							if(iStartPos > iEndPos)
							{
								int iTemp = iStartPos;
								iStartPos = iEndPos;
								iEndPos = iTemp;
							}
						}
					}
					else if(m_SelectionStyle == SelectionStyleEnum.BlockOfCells)
					{
						// BlockOfCells orders rows and columns separately, which gives a
						// rectangle: start (row 5, pos 1) and end (row 2, pos 3) become rows 2 to
						// 5 and positions 1 to 3, 12 cells in all.
						if(iStart1 > iEnd1)
						{
							int iTemp = iStart1;
							iStart1 = iEnd1;
							iEnd1 = iTemp;
							ItemClass itemTemp = iStart;
							iStart = iEnd;
							iEnd = itemTemp;
						}
						if(iStartPos > iEndPos)
						{
							int iTemp = iStartPos;
							iStartPos = iEndPos;
							iEndPos = iTemp;
						}
					}

					// do selection
					m_fSuppressSelectionChangeEvent++;
					ItemClass ItemCur = iStart;
					// iPosEnd begins as the last column position; in MultipleCells it is narrowed
					// to iEndPos only on the final row.
					int iPosEnd = Columns.Count - 1;
					// A start position past the last column selects nothing, although LastRange is
					// still updated and the event still fires.
					if(iStartPos <= iPosEnd) // there are visible columns
					{
						// Example with 5 columns, start at row 2 pos 3 and end at row 4 pos 1: row
						// 2 covers pos 3 to 4, row 3 covers 0 to 4, and row 4 covers 0 to 1.
						if(m_SelectionStyle == SelectionStyleEnum.MultipleCells)
						{
							for(int i1 = iStart1; i1 <= iEnd1; i1++)
							{
								if(i1 == iEnd1)
								{
									iPosEnd = iEndPos;
								}
								for(int i = iStartPos; i <= iPosEnd; i++)
								{
									bool fDoThisColumn = false;
									// SelectableArea filters the columns of each row: Anywhere
									// allows all of them, Cells and MimicSelectionHighlight allow
									// positions from hCol on, FirstCell allows only position 0,
									// and HierarchyCell allows only hCol.
									switch(this.SelectableArea)
									{
										case SelectableAreaEnum.Anywhere:
											fDoThisColumn = true;
											break;
										case SelectableAreaEnum.Cells:
										case SelectableAreaEnum.MimicSelectionHighlight:
											if(hCol <= i)
											{
												fDoThisColumn = true;
											}
											iStartPos = hCol;
											break;
										case SelectableAreaEnum.FirstCell:
											if(i == 0)
											{
												fDoThisColumn = true;
											}
											iStartPos = 0;
											// Setting iPosEnd here also shortens the inner loop,
											// and the shorter bound carries over to the rows that
											// follow.
											iPosEnd = 0;
											break;
										case SelectableAreaEnum.HierarchyCell:
											if(i == hCol)
											{
												fDoThisColumn = true;
											}
											iStartPos = hCol;
											iPosEnd = hCol;
											break;
									}
									if(fDoThisColumn)
									{
										// Positions are turned back into column indexes, because
										// Cells is indexed by column and not by display order.
										int iIndex = Columns.PositionToIndex(i);
										ItemCur.Cells[iIndex].Selected = fSel;
									}
								}                                
								ItemCur = ItemCur.NextVisible;
								// Every row after the first starts again at position 0, so the
								// middle rows are selected across their full width.
								iStartPos = 0;
							}
						}
						else if(m_SelectionStyle == SelectionStyleEnum.BlockOfCells)
						{
							for(int i1 = iStart1; i1 <= iEnd1; i1++)
							{
								// Every row gets the same span of positions, with no
								// SelectableArea filtering.
								for(int i = iStartPos; i <= iEndPos; i++)
								{
									int iIndex = Columns.PositionToIndex(i);
									ItemCur.Cells[iIndex].Selected = fSel;
								}
								ItemCur = ItemCur.NextVisible;
							}
						}
					}
					// Decremented before the event, so the SelectionChanged call below happens
					// with suppression back at its earlier level.
					m_fSuppressSelectionChangeEvent--;
                    LastRangeStart = StartCell;
                    LastRangeEnd = EndCell;
					CallSelectionChanged(new EventArgs());
					break;
			}
		}
		/// <summary>
		/// Entry point for a click: item or cell is whatever was hit (either may be null), and the
		/// two key flags are the Ctrl and Shift states.
		/// </summary>
		internal void HandleSelection(ItemClass item, CellClass cell, bool fCtrlKey, bool fShiftKey)
		{
			// if the click was on a non-selectable object, revert to single item/cell selection style
			SelectionStyleEnum EffSelStyle = this.SelectionStyle;
			// The cell check runs first, so a cell hit outside the items area decides the fallback
			// even when an item is passed as well.
			if(cell != null && cell.OwningItem.UsageLocation != UsageLocationEnum.items)
			{
				EffSelStyle = SelectionStyleEnum.SingleCell;
				fCtrlKey = fShiftKey = false;
			}
			else if(item != null && item.UsageLocation != UsageLocationEnum.items)
			{
				EffSelStyle = SelectionStyleEnum.SingleItem;
				fCtrlKey = fShiftKey = false;
			}
			switch(EffSelStyle)
			{
				case SelectionStyleEnum.SingleItem:
					if(item == null)
					{
						return;
					}
					// Under SingleItem, the item's Selected setter is left to replace the previous
					// selection.
					item.Selected = true;
					break;
				case SelectionStyleEnum.MultipleItems:
					if(item == null)
					{
						return;
					}
					// The clicked item gets the focus before the selection changes, whichever
					// modifiers are held.
					this.FocusObject = item;
					// CD38 - don't just look at current selection - need to process ctrl/shift combos
					if(!fCtrlKey && ! fShiftKey)
					{
						this.ClearSelections();
						item.Selected = true;
                        this.SelAnchorItem = item;
					}
					else
					{
						if(fCtrlKey)
						{
							if(fShiftKey)
							{
								// 1 1 - add range
								this.SelectRange(this.SelAnchorItem, item, true);
							}
							else
							{
								// 1 0 - toggle
								item.Selected = ! item.Selected;
                                // After a Ctrl-click the toggled item becomes the anchor, so a
                                // later Shift-click measures its range from it.
                                this.SelAnchorItem = item;
							}
						}
						else if(fShiftKey)
						{
							// 0 1 - add range
                            ItemClass iSel = this.SelAnchorItem;
							// ClearSelections resets the anchor, so it is saved before the clear
							// and restored after it; a null anchor makes SelectRange start at the
							// first item.
							this.ClearSelections();
                            this.SelAnchorItem = iSel;
							this.SelectRange(this.SelAnchorItem, item, true);
                            // After the range is selected, the anchor moves to the clicked item.
                            this.SelAnchorItem = item;
						}
					}
					break;
				case SelectionStyleEnum.SingleCell:
					if(cell == null)
					{
						return;
					}
					// Under SingleCell, the Selected setter is left to replace the old cell.
					cell.Selected = true;
					break;
				case SelectionStyleEnum.MultipleCells:
					if(cell == null)
					{
						return;
					}
					this.FocusObject = cell;
					// CD38 - don't just look at current selection - need to process ctrl/shift combos
					if(!fCtrlKey && ! fShiftKey)
					{
						this.ClearSelections();
						cell.Selected = true;
                        // A plain click makes this cell the only selection and the anchor for
                        // later Shift-clicks.
                        this.SelAnchorCell = cell;
					}
					else
					{
						if(fCtrlKey)
						{
							if(fShiftKey)
							{
								// 1 1 - add range
								this.SelectRange(this.SelAnchorCell, cell, true);
							}
							else
							{
								// 1 0 - toggle
								cell.Selected = ! cell.Selected;
                                this.SelAnchorCell = cell;
							}
						}
						else if(fShiftKey)
						{
							// 0 1 - add range
                            CellClass cSel = this.SelAnchorCell;
							// Same save, clear and restore order as for items, so that the Shift
							// range starts at the previous anchor.
							this.ClearSelections();
                            this.SelAnchorCell = cSel;
							this.SelectRange(this.SelAnchorCell, cell, true);
                            this.SelAnchorCell = cell;
						}
					}
					break;
				case SelectionStyleEnum.BlockOfCells:
					if(cell == null)
					{
						return;
					}
					CellClass  tempC;
					this.FocusObject = cell;
                    // In BlockOfCells the selection is always cleared, because only one block may
                    // exist; the anchor is saved first since ClearSelections resets it.
                    tempC = this.SelAnchorCell;
					this.ClearSelections();
					// CD38 - don't just look at current selection - need to process ctrl/shift combos
					if(!fCtrlKey && ! fShiftKey)
					{
						cell.Selected = true;
					}
					else
					{
						if(fCtrlKey)
						{
							if(fShiftKey)
							{
								// 1 1 - add range
                                this.SelectRange(tempC, cell, true);
                                // With Ctrl+Shift the clicked cell becomes the new anchor for the
                                // next range.
                                this.SelAnchorCell = cell;
							}
							else
							{
								// 1 0 - toggle
								cell.Selected = ! cell.Selected;
							}
						}
						else if(fShiftKey)
						{
							// 0 1 - add range
                            this.SelectRange(tempC, cell, true);
                            // With Shift alone the saved anchor is restored, so further
                            // Shift-clicks keep growing the block from the same corner.
                            this.SelAnchorCell = tempC;
						}
					}
					break;
			}
		}
		
		/// <summary>
		/// For a cell, the whole owning item is repainted, not just the cell.
		/// </summary>
		private void InvalidateFlybyObject(object o)
		{
			if(o == null)
			{
				return;
			}
            CellClass c;
			c = o as CellClass;
			if(c != null)
			{
                c.OwningItem.MarkInvalidOutsideIn(false);
			}
			ItemClass i;
			i = o as ItemClass;
			if(i != null)
			{
                i.MarkInvalidOutsideIn(false);
			}
		}
		/// <summary>
		/// Holds the item or cell under the mouse; a change repaints both the old object and the
		/// new one, so the old highlight is removed and the new one is drawn.
		/// </summary>
		internal object FlybyObject
		{
			get
			{
				return m_FlybyObject;
			}
			set
			{
				// Setting the same object again repaints nothing.
				if(m_FlybyObject == value)
				{
					return;
				}
				object iOld = m_FlybyObject;
				m_FlybyObject = value;
				this.InvalidateFlybyObject(iOld);
				this.InvalidateFlybyObject(m_FlybyObject);
			}
		}
		
		#region Methods - Object attributes - SelectionOutlineStyle
		[DefaultValue(SelectionOutlineStyleEnum.UsingOutline)]
		[Category("Appearance")]
		[Description("The appearance of the selection highlight.")]
		[SavePropsAttribute()]
		public SelectionOutlineStyleEnum SelectionOutlineStyle
		{
			get
			{
				return m_SelectionOutlineStyle;
			}
			set
			{
				if(m_SelectionOutlineStyle == value)
				{
					return;
				}
				m_SelectionOutlineStyle = value;
                // The outline style affects only painting, so the whole control is repainted.
                MarkInvalidOutsideIn();
				this.NotifyPropertyChanged("SelectionOutlineStyle");
			}
		}
		#endregion

		#region Methods - Object attributes - HighlightItemImage
		[DefaultValue(true)]
		[Category("Appearance")]
		[Description("Indicates whether the selection outline includes the item image.")]
		[SavePropsAttribute()]
		public Boolean HighlightItemImage
		{
			get
			{
				// Backed by m_HighlightIcon; the property name and the field name differ.
				return m_HighlightIcon;
			}
			set
			{
				if(m_HighlightIcon == value)
				{
					return;
				}
				m_HighlightIcon = value;
                MarkInvalidOutsideIn();
				this.NotifyPropertyChanged("HighlightItemImage");
			}
		}
		#endregion
        /// <summary>
        /// Repaints a focused item or cell from the inside out; null is ignored, as are objects
        /// that are neither an item nor a cell.
        /// </summary>
        private void InvalidateFocusObject(object o)
        {
            if(o != null)
            {
                CellClass c;
                c = o as CellClass;
                if(c != null)
                {
                    c.MarkInvalidInsideOut(false);
                }
                ItemClass i;
                i = o as ItemClass;
                if(i != null)
                {
                    i.MarkInvalidInsideOut(false);
                }
            }
        }
        #endregion
	}
}
