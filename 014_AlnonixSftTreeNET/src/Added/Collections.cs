// The tree's column and cell collections, written from the code that uses them: both are sized by
// setting Count, which creates or drops members at the end.
using System;
using System.Collections;
using System.ComponentModel;

namespace Alnonix.SftTreeNET
{
	/// <summary>The columns, in index order; each knows its index and display position.</summary>
	public class ColumnCollectionClass : CollectionBase, IOwningControl {
		private SftTree m_OwningControl;
		internal ColumnCollectionClass(SftTree owningControl) { m_OwningControl = owningControl; }
		[Browsable(false)] public SftTree OwningControl { get { return m_OwningControl; } }

		public ColumnClass this[int index] {
			get { return (ColumnClass)List[index]; }
			set {
				value.UpdateOwner(m_OwningControl);
				value._Index = index;
				value._Position = ((ColumnClass)List[index]).Position;
				List[index] = value;
				FixIndexByPosition();
			}
		}

		/// <summary>Setting Count appends new columns or removes the last ones.</summary>
		public new int Count {
			get { return base.Count; }
			set {
				if (value < 0) throw new ArgumentOutOfRangeException("Count");
				while (base.Count > value) RemoveAt(base.Count - 1);
				while (base.Count < value) Add(new ColumnClass(m_OwningControl));
			}
		}

		public int Add(ColumnClass column) {
			column.UpdateOwner(m_OwningControl);
			column._Index = base.Count;
			column._Position = column.PositionLoad >= 0 && column.PositionLoad <= base.Count ? column.PositionLoad : base.Count;
			foreach (ColumnClass c in List)
				if (c.Position >= column.Position) c._Position = c.Position + 1;
			int i = List.Add(column);
			FixIndexByPosition();
			return i;
		}

		/// <summary>Removes a column; later indexes and positions close the gap.</summary>
		public new void RemoveAt(int index) {
			ColumnClass col = this[index];
			int pos = col.Position;
			List.RemoveAt(index);
			for (int i = 0; i < base.Count; i++) {
				ColumnClass c = this[i];
				c._Index = i;
				if (c.Position > pos) c._Position = c.Position - 1;
			}
			FixIndexByPosition();
		}

		/// <summary>Moves a column to another index; display positions follow the new order.</summary>
		public void Move(int from, int to) {
			object o = List[from];
			InnerList.RemoveAt(from);
			InnerList.Insert(to, o);
			for (int i = 0; i < base.Count; i++) {
				this[i]._Index = i;
				this[i]._Position = i;
			}
			FixIndexByPosition();
		}

		/// <summary>Stores in the column at index p the index of the column displayed at position p.</summary>
		internal void FixIndexByPosition() {
			foreach (ColumnClass c in List) {
				int p = c.Position;
				if (p >= 0 && p < base.Count) this[p]._IndexByPosition = c.Index;
			}
		}
	}

	/// <summary>The cells of one item, one per column.</summary>
	public class CellCollectionClass : CollectionBase, IOwningControl {
		private SftTree m_OwningControl;
		private ItemClass m_OwningItem;
		internal CellCollectionClass(SftTree owningControl, ItemClass owningItem) {
			m_OwningControl = owningControl;
			m_OwningItem = owningItem;
		}
		[Browsable(false)] public SftTree OwningControl { get { return m_OwningControl; } }

		/// <summary>The cell of a column; cells of columns added after the item are created on first use.</summary>
		public CellClass this[int index] {
			get {
				if (index >= base.Count && index < m_OwningControl.Columns.Count) Count = m_OwningControl.Columns.Count;
				return (CellClass)List[index];
			}
		}

		public new int Count {
			get { return base.Count; }
			set {
				while (base.Count > value) InnerList.RemoveAt(base.Count - 1);
				while (base.Count < value) InnerList.Add(new CellClass(m_OwningControl, m_OwningItem, base.Count, false));
			}
		}

		/// <summary>Removes the cell of a column; an index out of range is ignored.</summary>
		internal void RemoveAtIgnoreError(int index) {
			if (index < 0 || index >= base.Count) return;
			InnerList.RemoveAt(index);
			for (int i = index; i < base.Count; i++) ((CellClass)InnerList[i])._ColumnIndex = i;
		}

		internal void Move(int from, int to) {
			if (from < 0 || from >= base.Count || to < 0 || to >= base.Count) return;
			object o = InnerList[from];
			InnerList.RemoveAt(from);
			InnerList.Insert(to, o);
			for (int i = 0; i < base.Count; i++) ((CellClass)InnerList[i])._ColumnIndex = i;
		}

		/// <summary>Copies of all cells, owned by another item.</summary>
		internal CellCollectionClass Copy(ItemClass item) {
			CellCollectionClass cc = new CellCollectionClass(item.OwningControl, item);
			for (int i = 0; i < base.Count; i++) {
				CellClass c = new CellClass(item.OwningControl, item, i, false);
				CellClass.CopyCell((CellClass)InnerList[i], c);
				cc.InnerList.Add(c);
			}
			return cc;
		}
	}
}
