using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET {
	// provides the columns collection object for the SftTree control class

	[Serializable()]
		[Description("An instance of the ColumnsClass class describes attributes that apply to all columns in a SftTree/NET control.")]
		[TypeConverter(typeof(ColumnsClassConverter))]
		[Editor(typeof(Alnonix.SftTreeNET.PropertyEditor), typeof(UITypeEditor))]
		[ToolboxItem(false)]
	public class ColumnsClass :
		IOwningControl, IOwningControlBase
	{
		// fields
		private SftTree m_OwningControl;
		/// <summary>
		/// The cached fields below use -1 to mean not yet computed.
		/// </summary>
		private ColumnCollectionClass m_Cols;
		// open-ended last column
		private bool m_fLastOpenended = true;
		// indexes into the collection
		private int m_FirstDisplayedAndVisible = -1;
		private int m_LastDisplayedAndVisible = -1;
		// col totals
		private int m_LeftTotals = -1;
		private int m_RightTotals = -1;
		// col resize
		private bool m_fResizable = true;
		// for new file format only
		internal int m_HierarchyColumn = -1;

		// constructor
		internal ColumnsClass(SftTree owningControl)
		{
			// save owning control
			m_OwningControl = owningControl;
			// create the collection
			m_Cols = new ColumnCollectionClass(OwningControl);
			// insert the first column
			Count = 1;
		}

		#region IOwningControl

		// get the owning control
		[Browsable(false)]
		SftTree IOwningControl.OwningControl
		{
			get
			{
				return m_OwningControl;
			}
		}

		// get the owning treeview object
		private SftTree OwningControl
		{
			get
			{
				return m_OwningControl;
			}
		}

		#endregion IOwningControl

		#region IOwningControlBase

		// get the owning control
		[Browsable(false)]
		AlnonixUserControl IOwningControlBase.OwningControl
		{
			get
			{
				// The owning control is treated as a AlnonixUserControl, and the cast throws if
				// it is not one.
				return (AlnonixUserControl)m_OwningControl;
			}
		}

		#endregion IOwningControlBase

		#region methods

		// mark dependent stuff invalid when inside properties change
		internal void MarkInvalidInsideOut(bool fResize)
		{
			// reset the indexes of the first and last displayed and visible
			m_FirstDisplayedAndVisible = -1;
			m_LastDisplayedAndVisible = -1;
			// reset column totals
			m_LeftTotals = -1;
			m_RightTotals = -1;
			// check if no update needed
			if (OwningControl.Initializing)
				return;

			// if not, tell upstream stuff
			OwningControl.MarkInvalidOutsideIn(fResize);
		}

		// mark dependent stuff invalid while loading from file or setting properties
		// we know it will happen, so don't tell upstream stuff
		internal void MarkInvalidOutsideIn(bool fResize)
		{
			// reset the indexes of the first and last displayed and visible
			m_FirstDisplayedAndVisible = -1;
			m_LastDisplayedAndVisible = -1;
			// reset column totals
			m_LeftTotals = -1;
			// This clears the same caches as MarkInvalidInsideOut but never calls upstream,
			// because the caller refreshes the owning control itself.
			m_RightTotals = -1;
		}

		// calc column width
		internal int CalcColumnWidth(int colIndex, int endColIndex)
		{
			int w = 0;
			int i = colIndex;
			// This walks display order through NextDisplayedIndex and includes both ends. With
			// widths 50 and 80 it returns 130. If endColIndex is never reached, it sums up to the
			// end of the chain, where the next index goes negative.
			while (i >= 0) {
				ColumnClass col = this[i];
				w += col._Width;
				if (i == endColIndex)
					break;
				i = col.NextDisplayedIndex;
			}
			return w;
		}

		// get the hierarchy column index
		// -1 if not set or if not in range
		internal int HierarchyColumnIndex
		{
			get
			{
				if (m_HierarchyColumn < 0 || m_HierarchyColumn >= Count)
					return -1;
				return m_HierarchyColumn;
			}
		}

		// get the hierarchy column position
		// -1 if not set or if not in range
		internal int HierarchyColumn
		{
			get
			{
				if (m_HierarchyColumn < 0 || m_HierarchyColumn >= Count)
					return -1;
				// HierarchyColumnIndex gives the real index, while this gives its display
				// position.
				int i = IndexToPosition(m_HierarchyColumn);
				return i;
			}
		}

		// translate column real index into column display position
		[Description("Translates a real column index into the column display position.")]
		[Browsable(false)]
		public int IndexToPosition(int ColIndex)
		{
			// Only real indexes from 0 to Count - 1 are accepted. -1, the not-found value used
			// elsewhere, throws here as well.
			if (ColIndex < 0 || ColIndex >= Count)
				throw new ArgumentOutOfRangeException();
			ColumnClass col = this[ColIndex];
			int pos = col.Position;
			return pos;
		}

		// translate column display position into column real index
		[Description("Translates a column display position into the real column index.")]
		[Browsable(false)]
		public int PositionToIndex(int DisplayPosition)
		{
			if (DisplayPosition < 0 || DisplayPosition >= Count)
				throw new ArgumentOutOfRangeException();
			ColumnClass col = this[DisplayPosition];
			// The column stored at index DisplayPosition carries the real index of the column
			// shown at that position, so the indexer is used here with a position.
			int index = col._IndexByPosition;
			return index;
		}

		// get the real index of the first column
		[Description("The index of the first column in the column collection.")]
		[Browsable(false)]
		public int FirstIndex
		{
			get
			{
				// Real indexes start at 0 whatever the display order, so this is 0 for any
				// non-empty collection.
				if (Count <= 0)
					return -1;
				else
					return 0;
			}
		}

		// get the first column in the collection
        [Description("The first column in the column collection.")]
		[Browsable(false)]
		public ColumnClass First
		{
			get
			{
				if (Count == 0)
					return null;
				else
					return this[0];
			}
		}

		// get the first displayed column
        [Description("The first displayed column.")]
		[Browsable(false)]
		public ColumnClass FirstDisplayed
		{
			get
			{
				int i = FirstDisplayedIndex;
				if (i < 0)
					return null;
				ColumnClass col = this[i];
				return col;
			}
		}

		// get the firsty displayed column index
        [Description("The index of the first displayed column.")]
		[Browsable(false)]
		public int FirstDisplayedIndex
		{
			get
			{
				if (Count == 0)
					return -1;
				int i = PositionToIndex(0);
				return i;
			}
		}

		// get the first displayed and visible column
        [Description("The first displayed column.")]
		[Browsable(false)]
		public ColumnClass FirstDisplayedAndVisible
		{
			get
			{
				int i = FirstDisplayedAndVisibleIndex;
				if (i < 0)
					return null;
				ColumnClass col = this[i];
				return col;
			}
		}

		// get the real index of the first displayed and visible column
        [Description("The index of the first displayed column.")]
		[Browsable(false)]
		public int FirstDisplayedAndVisibleIndex
		{
			get
			{
				// check if index not yet calculated
				if (m_FirstDisplayedAndVisible < 0) {
					// if not, search for index of first visible column
					for (int i = 0; i < Count; i++) {
						int j = PositionToIndex(i);
						if (this[j]._Width > 0) {
							// The cache holds a display position, not an index. If no column has a
							// width above zero it stays -1, and the search runs again on every
							// call.
							m_FirstDisplayedAndVisible = i;
							break;
						}
					}
				}
				// return if not found
				if (m_FirstDisplayedAndVisible < 0)
					return -1;
				// The cached position is converted on every read, so a column move without
				// invalidation would give the column now at that position.
				int index = PositionToIndex(m_FirstDisplayedAndVisible);
				return index;
			}
		}

		// get the real index of the last column in the collection
        [Description("The index of the last column in the column collection.")]
		[Browsable(false)]
		public int LastIndex
		{
			get
			{
				return Count - 1;
			}
		}

		// get the last column in the collection
        [Description("The last column in the column collection.")]
		[Browsable(false)]
		public ColumnClass Last
		{
			get
			{
				int i = LastIndex;
				if (i < 0)
					return null;
				ColumnClass col = this[i];
				return col;
			}
		}

		// get the last displayed column object
        [Description("The last displayed column.")]
		[Browsable(false)]
		public ColumnClass LastDisplayed
		{
			get
			{
				int i = LastDisplayedIndex;
				if (i < 0)
					return null;
				ColumnClass col = this[i];
				return col;
			}
		}

		// get the real index of the last displayed column
        [Description("The index of the last displayed column.")]
		[Browsable(false)]
		public int LastDisplayedIndex
		{
			get
			{
				if (Count == 0)
					return -1;
				int i = PositionToIndex(Count - 1);
				return i;
			}
		}

		// get the last displayed and visible column object
        [Description("The last displayed column.")]
		[Browsable(false)]
		public ColumnClass LastDisplayedAndVisible
		{
			get
			{
				int i = LastDisplayedAndVisibleIndex;
				if (i < 0)
					return null;
				ColumnClass col = this[i];
				return col;
			}
		}

		// get the real index of the last displayed and visible column
        [Description("The index of the last displayed column.")]
		[Browsable(false)]
		public int LastDisplayedAndVisibleIndex
		{
			get
			{
				// check if index not yet calculated
				if (m_LastDisplayedAndVisible < 0) {
					// if not, search for index of last visible column
					for (int i = Count - 1; i >= 0; i--) {
						int j = PositionToIndex(i);
						if (this[j]._Width > 0) {
							// This is the same position cache as the first visible column,
							// searched from the last position backwards.
							m_LastDisplayedAndVisible = i;
							break;
						}
					}
				}
				// return if not found
				if (m_LastDisplayedAndVisible < 0)
					return -1;
				int index = PositionToIndex(m_LastDisplayedAndVisible);
				return index;
			}
		}

		// get the total width of the left pane section columns
		// only used when partitioning columns into the various sections
		// should not be firstdisplayedandvisible because it needs to be the same in all panes
		internal int LeftTotals
		{
			get
			{
				// return if the left section width was found
				if (m_LeftTotals >= 0)
					return m_LeftTotals;
				// calculate the width
				int totals = 0;
				// This sums the first Splitter.Left.Columns display positions. With two left
				// columns of widths 40 and 60 it caches 100.
				for (int i = 0; i < OwningControl.Splitter.Left.Columns; i++) {
					int index = PositionToIndex(i);
					totals += this[index]._Width;
				}
				// save the width and return it
				return m_LeftTotals = totals;
			}
			set
			{
				// Setting -1 forces a recalculation on the next read, because any value of zero or
				// more is returned as cached.
				m_LeftTotals = value;
			}
		}

		// get the total width of the right pane section columns
		// only used when partitioning columns into the various sections
		// should not be firstdisplayedandvisible because it needs to be the same in all panes
		internal int RightTotals
		{
			get
			{
				// return if the right section width was found
				if (m_RightTotals >= 0)
					return m_RightTotals;
				// calculate the width
				int totals = 0;
				// find the first darisplayed column
				int i = OwningControl.Splitter.Right.FirstDisplayedIndex;
				// proceed if column found
				if (i >= 0) {
					// convert from column index into display position
					i = IndexToPosition(i);
					// proceed to last position
					for (int j = i; j < Count; j++) {
						// convert from position to index
						i = PositionToIndex(j);
						// This sums from the right pane's first displayed column through the last
						// display position. It stays 0 when that pane has no displayed column.
						totals += this[i]._Width;
					}
				}
				// save the width and return it
				return m_RightTotals = totals;
			}
			set
			{
				m_RightTotals = value;
			}
		}
		#endregion methods

		#region properties

		// set last column open-ended
		[SavePropsAttribute()]
		[Category ("Appearance")]
        [Description("Indicates whether the last column is open-ended.")]
		[DefaultValue (true)]
		public bool LastOpenended
		{
			get
			{
				return m_fLastOpenended;
			}
			set
			{
				if (m_fLastOpenended == value)
					return;
				m_fLastOpenended = value;
				// don't update what needn't to be updated
				MarkInvalidInsideOut(true);
			}
		}

		// allow column resizing in the item area
		[SavePropsAttribute()]
        [Category("Behavior")]
        [Description("Indicates whether resizable columns can be resized in the item area.")]
		[DefaultValue (true)]
		public bool Resizable
		{
			get
			{
				return m_fResizable;
			}
			set
			{
				if (m_fResizable == value)
					return;
				// Resizing only changes interaction, so nothing is invalidated.
				m_fResizable = value;
			}
		}
		#endregion

		#region methods on collection

		// make optimal column sizes
		[Description("Sets the optimal column width of all columns so that the cell contents of all cells can be displayed without being clipped horizontally.")]
		public void MakeOptimal(int MaxScan, bool VisibleOnly, bool Headers, bool Items, bool Footers)
		{
			// suspend updates while the columns change
			OwningControl.Initializing = true;
			// for eacg column
			foreach (ColumnClass col in Collection)
				col.MakeOptimal(MaxScan, VisibleOnly, Headers, Items, Footers);
			// resume updates
			OwningControl.Initializing = false;
		}
		[Description("Sets the optimal column width of all columns so that the cell contents of all cells can be displayed without being clipped horizontally.")]
		public void MakeOptimal(int MaxScan, bool VisibleOnly)
		{
			// suspend updates while the columns change
			OwningControl.Initializing = true;
			// for each column
			foreach (ColumnClass col in Collection)
				col.MakeOptimal(MaxScan, VisibleOnly, true, true, true);
			// resume updates
			OwningControl.Initializing = false;
		}
		#endregion methods on collection

		#region methods and properties on collection

		// get and set the collection count
        [Description("The number of columns.")]
		[Browsable(false)]
        [Category("Misc")]
		[DefaultValue (1)]
		[DesignerSerializationVisibility(
			DesignerSerializationVisibility.Hidden)]
		[SavePropsAttribute(true)]
		public int Count
		{
			get
			{
				return m_Cols.Count;
			}
			set
			{
				// set the collection count
				m_Cols.Count = value;
				// mark invalid because we don't want to deal with invalid indexes
				MarkInvalidInsideOut(true);
				// set visual headers
				OwningControl.Headers.Update();
				// The caches were cleared first so that header and footer updates never read
				// indexes from the old column count.
				OwningControl.Footers.Update();
			}
		}

		// insert another column
		[Description("Adds a new column.")]
		public ColumnClass Add()
		{
			Count = Count + 1;
			MarkInvalidInsideOut(true);
			// A new column is appended at the highest index.
			return this[Count - 1];
		}

		// remove a column from the collection
		[Description("Removes the specified column.")]
		public void RemoveAt(int ColIndex)
		{
			m_Cols.RemoveAt(ColIndex);
			// mark invalid because we don't want to deal with invalid indexes
			MarkInvalidInsideOut(true);
		}

		// get the collection object
        [Description("The column collection.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(
			DesignerSerializationVisibility.Content)]
		[SavePropsAttribute(false)]
		public ColumnCollectionClass Collection
		{
			get
			{
				return m_Cols;
			}
		}

		// get and set a specific column in the collection
        [Description("The column at the specified index.")]
		[Browsable(false)]
		public ColumnClass this[int ColIndex]
		{
			get
			{
				return m_Cols[ColIndex];
			}
			set
			{
				m_Cols[ColIndex] = value;
			}
		}

		internal void RemoveCompleteAt(int ColIndex)
		{
			// suspend updates while the columns change
			OwningControl.Initializing = true;
			//remove from headers
			ItemClass it;
			// Cells are removed from headers, footers and the items reached through Next before
			// the column itself is removed, which keeps each cell position in line with its column
			// index.
			for (it = SftTree.GetRootItem(OwningControl, UsageLocationEnum.header); it != null; it = it.Next) {
				it.Cells.RemoveAtIgnoreError(ColIndex);
			}
			//remove from footers
			for (it = SftTree.GetRootItem(OwningControl, UsageLocationEnum.footer); it != null; it = it.Next) {
				it.Cells.RemoveAtIgnoreError(ColIndex);
			}
			//remove from items
			for (it = SftTree.GetRootItem(OwningControl, UsageLocationEnum.items); it != null; it = it.Next) {
				it.Cells.RemoveAtIgnoreError(ColIndex);
			}
			//remove
			RemoveAt(ColIndex);
			// resume updates
			OwningControl.Initializing = false;
		}

		internal void MoveComplete(int ColIndex, int ToIndex)
		{
			// suspend updates while the columns change
			OwningControl.Initializing = true;
			//move in headers
			ItemClass it;
			// Cells are moved in the same order as RemoveCompleteAt, with the column collection
			// moved last, so cell and column indexes keep matching.
			for (it = SftTree.GetRootItem(OwningControl, UsageLocationEnum.header); it != null; it = it.Next) {
				it.Cells.Move(ColIndex, ToIndex);
			}
			//move in footers
			for (it = SftTree.GetRootItem(OwningControl, UsageLocationEnum.footer); it != null; it = it.Next) {
				it.Cells.Move(ColIndex, ToIndex);
			}
			//move in items
			for (it = SftTree.GetRootItem(OwningControl, UsageLocationEnum.items); it != null; it = it.Next) {
				it.Cells.Move(ColIndex, ToIndex);
			}
			//move
			Collection.Move(ColIndex, ToIndex);
			// resume updates
			OwningControl.Initializing = false;
		}

		#endregion methods and properties on collection
	}

	// type descriptor provider to mark cell stuff read-only
	internal class CellTypeDescriptorProvider : TypeDescriptionProvider {

		// the builtin description provider
		private ICustomTypeDescriptor td;

		// the standard constructor
		public CellTypeDescriptorProvider() :
			this(TypeDescriptor.GetProvider(typeof(CellClass))) {
		}

		// the task constructor
		public CellTypeDescriptorProvider(TypeDescriptionProvider parent) :
			base(parent) {
		}

		// get the custom type descriptor
		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			// save custom TD
			td = base.GetTypeDescriptor(objectType, instance);
			// build new custom type descriptor and return it
			td = new CellTypeDescriptor(td, instance);
			// A new wrapper is built on every call and overwrites td, so the field only ever holds
			// the most recent descriptor.
			return td;
		}
	}

	// type descriptor to mark mark cell stuff read-only
	internal class CellTypeDescriptor: CustomTypeDescriptor {

		// the cell this descriptor belongs to
		CellClass	m_Cell;

		/// <summary>
		/// A null instance leaves the cell unset, so properties pass through unchanged; a non-null
		/// instance that is not a CellClass makes the cast throw InvalidCastException.
		/// </summary>
		public CellTypeDescriptor(ICustomTypeDescriptor parent, object o) :
			base(parent) {
			if (o != null)
				m_Cell = (CellClass)o;
		}

		// return custom property descriptor collection
		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes) {

			// get property descriptor collection
			PropertyDescriptorCollection pc = base.GetProperties(attributes);
			pc = UpdateProperties(pc);
			return pc;
		}

		// return custom property descriptor collection
		public override PropertyDescriptorCollection GetProperties(){
			PropertyDescriptorCollection pc = base.GetProperties();
			pc = UpdateProperties(pc);
			return pc;
		}

		// mark read-only properties read-only
		private PropertyDescriptorCollection UpdateProperties(PropertyDescriptorCollection pc) {

			// Without a cell instance there is no usage location to filter by, so the base
			// properties are returned as they are.
			if (m_Cell == null)
				return pc;
			// get the usage location
			UsageLocationEnum loc = m_Cell.OwningItem.UsageLocation;
			// collect properties for this usage location
			ArrayList remained = new ArrayList(pc);
			// for each property
			foreach (PropertyDescriptor pd in pc) {

				// get the current properyty's attributes
				AttributeCollection attribs = pd.Attributes;
				// for each attribute
				foreach (Attribute attrib in attribs) {
					// look for a usage attribute
					if (attrib is UsageAttribute) {
						// cast it
						UsageAttribute ua = (UsageAttribute)attrib;
						// check usage location
						if (ua.Usage != loc) {
							// remove it from the collection
							remained.Remove(pd);
							// One mismatching UsageAttribute is enough to hide the property, and
							// the break keeps the same descriptor from being removed twice.
							// Properties with no UsageAttribute always remain.
							break;
						}
					}
				}
			}
			// convert back to property descriptor collection
			PropertyDescriptor[] pda = new PropertyDescriptor[remained.Count];
			// Removals went to a copy so that the collection being enumerated is not changed
			// inside the loop. The result is rebuilt from that copy.
			remained.CopyTo(pda);
			PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(pda);
			// done, now pdc contains the properties for this usage location
			return pdc;
		}
	}
}
