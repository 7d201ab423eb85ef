// The base of the tree's cells and row headers in the control library: the parts, colours,
// appearance and the merging of neighbouring cells into one main cell.
using System;
using System.ComponentModel;
using System.Drawing;

namespace Alnonix.Controls
{
	public abstract class CellBaseClass : IPartOwner
	{
		private AlnonixUserControl m_OwningControl;
		private object m_OwningItem;
		private PartsCollectionClass m_Parts;
		private bool? m_MergeWithNext, m_MergeWithLower, m_AllowMergeFromPrevious, m_AllowMergeFromUpper;

		protected CellBaseClass(AlnonixUserControl owningControl, object owningItem) {
			m_OwningControl = owningControl;
			m_OwningItem = owningItem;
		}

		[Browsable(false)] public AlnonixUserControl OwningControl { get { return m_OwningControl; } }
		[Browsable(false)] public object OwningItem { get { return m_OwningItem; } }

		#region Parts and text
		/// <summary>The cell's parts.</summary>
		public PartsCollectionClass Parts {
			get {
				if (m_Parts == null) m_Parts = new PartsCollectionClass(this);
				return m_Parts;
			}
		}
		/// <summary>The text of the cell's first text part; setting it adds a text part when there is none.</summary>
		[DefaultValue(""), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Text {
			get {
				if (m_Parts != null)
					foreach (GenericPartClass p in m_Parts)
						if (p is TextPartClass) return ((TextPartClass)p).Text;
				return "";
			}
			set {
				foreach (GenericPartClass p in Parts)
					if (p is TextPartClass) { ((TextPartClass)p).Text = value; return; }
				Parts.Add(new TextPartClass(value));
			}
		}
		[Browsable(false)] public object[] TagObjects { get; set; }
		/// <summary>The size the cell's contents need within a width.</summary>
		public Size BestDimensions(Graphics g, int proposedWidth) { return CalcBestDimensions(g, proposedWidth); }
		#endregion

		#region Appearance
		[DefaultValue(true)] public bool Enabled { get; set; } = true;
		[DefaultValue(OrientationOptionalEnum.Undefined)] public OrientationOptionalEnum Orientation { get; set; } = OrientationOptionalEnum.Undefined;
		[DefaultValue(BackgroundAppearanceEnum.Undefined)] public BackgroundAppearanceEnum Appearance { get; set; }
		[DefaultValue(typeof(Color), "")] public Color BackColor { get; set; }
		[DefaultValue(typeof(Color), "")] public Color BackColorEnd { get; set; }
		[DefaultValue(typeof(Color), "")] public Color BackColorSelected { get; set; }
		[DefaultValue(typeof(Color), "")] public Color BackColorSelectedEnd { get; set; }
		[DefaultValue(typeof(Color), "")] public Color ForeColor { get; set; }
		[DefaultValue(typeof(Color), "")] public Color ForeColorSelected { get; set; }
		[DefaultValue(SortStatusEnum.None)] public SortStatusEnum SortStatus { get; set; }
		[Browsable(false)] public OrientationEnum EvaluatedOrientation { get { return GetCellOrientation(); } }
		[Browsable(false)] public BackgroundAppearanceEnum EvaluatedAppearance { get { return Appearance != BackgroundAppearanceEnum.Undefined ? Appearance : GetCellAppearance(); } }
		[Browsable(false)] public SortIndicatorPositionEnum SortIndicatorPosition { get { return GetSortIndicatorPosition(); } }
		#endregion

		#region Derived class hooks
		internal abstract OrientationEnum GetCellOrientation();
		internal abstract bool GetMergeWithNext();
		internal abstract bool GetMergeWithLower();
		internal abstract bool GetAllowMergeFromPrevious();
		internal abstract bool GetAllowMergeFromUpper();
		internal abstract BackgroundAppearanceEnum GetCellAppearance();
		internal abstract SortIndicatorPositionEnum GetSortIndicatorPosition();
		internal abstract void InvalidateContainer(bool fResize);
		internal abstract Size CalcBestDimensions(Graphics g, int proposedWidth);
		internal abstract int GetPaintingCounter();
		public abstract void Paint(Graphics g, Rectangle rCell, bool fAlwaysVisible, GenericPartClass HighlightPart);
		public abstract int RealWidth { get; }
		public abstract int RealHeight { get; }
		internal abstract CellBaseClass TransitionToUpperCell { get; }
		internal abstract CellBaseClass TransitionToUpperCellSameLevel { get; }
		internal abstract CellBaseClass TransitionToLowerCell { get; }
		internal abstract CellBaseClass TransitionToLowerCellSameLevel { get; }
		internal virtual CellBaseClass TransitionToNextCell { get { return null; } }
		internal virtual CellBaseClass TransitionToPreviousCell { get { return null; } }
		#endregion

		#region IPartOwner (the derived classes answer through their own implementations)
		void IPartOwner.PartChanged(GenericPartClass gp, bool fResize) { MarkInvalidInsideOut(fResize); }
		void IPartOwner.PartAction(GenericPartClass gp, System.Windows.Forms.MouseEventArgs me, StrategyReasonEnum reason) { }
		OrientationEnum IPartOwner.GetOrientation() { return GetCellOrientation(); }
		bool IPartOwner.GetEnabled() { return Enabled; }
		bool IPartOwner.GetSelected() { return false; }
		bool IPartOwner.GetHot() { return false; }
		bool IPartOwner.GetShowUnderline() { return false; }
		#endregion

		#region Invalidation
		public void MarkInvalidInsideOut(bool fResize) { InvalidateContainer(fResize); }
		/// <summary>Called by the container while it invalidates itself; the cell keeps no layout of its own to drop.</summary>
		public void MarkInvalidOutsideIn(bool fResize) { }
		#endregion

		#region Merging
		/// <summary>Merges this cell with the next one (unset: the column's default).</summary>
		public bool MergeWithNext { get { return m_MergeWithNext ?? GetMergeWithNext(); } set { m_MergeWithNext = value; InvalidateContainer(true); } }
		public bool MergeWithLower { get { return m_MergeWithLower ?? GetMergeWithLower(); } set { m_MergeWithLower = value; InvalidateContainer(true); } }
		public bool AllowMergeFromPrevious { get { return m_AllowMergeFromPrevious ?? GetAllowMergeFromPrevious(); } set { m_AllowMergeFromPrevious = value; InvalidateContainer(true); } }
		public bool AllowMergeFromUpper { get { return m_AllowMergeFromUpper ?? GetAllowMergeFromUpper(); } set { m_AllowMergeFromUpper = value; InvalidateContainer(true); } }

		private bool ShouldSerializeMergeWithNext() { return m_MergeWithNext.HasValue; }
		private bool ShouldSerializeMergeWithLower() { return m_MergeWithLower.HasValue; }
		private bool ShouldSerializeAllowMergeFromPrevious() { return m_AllowMergeFromPrevious.HasValue; }
		private bool ShouldSerializeAllowMergeFromUpper() { return m_AllowMergeFromUpper.HasValue; }

		/// <summary>The next cell when it merges into this one, else null.</summary>
		public CellBaseClass NextSubordinateCell {
			get {
				CellBaseClass n = TransitionToNextCell;
				return n != null && MergeWithNext && n.AllowMergeFromPrevious ? n : null;
			}
		}
		/// <summary>The lower cell when it merges into this one, else null.</summary>
		public CellBaseClass LowerSubordinateCell {
			get {
				CellBaseClass n = TransitionToLowerCellSameLevel;
				return n != null && MergeWithLower && n.AllowMergeFromUpper ? n : null;
			}
		}
		/// <summary>The cell this one is merged into (itself when it is not merged into another).</summary>
		public CellBaseClass MainCell { get { return GetMainCell(); } }
		public CellBaseClass GetMainCell() {
			CellBaseClass c = this;
			for (;;) {
				CellBaseClass p = c.TransitionToPreviousCell;
				if (p != null && p.NextSubordinateCell == c) { c = p; continue; }
				CellBaseClass u = c.TransitionToUpperCellSameLevel;
				if (u != null && u.LowerSubordinateCell == c) { c = u; continue; }
				return c;
			}
		}
		/// <summary>The main cell and, added to delta, the offset from this cell to the main cell.</summary>
		public void GetMainCell(ref Point delta, out CellBaseClass main) {
			CellBaseClass c = this;
			for (;;) {
				CellBaseClass p = c.TransitionToPreviousCell;
				if (p != null && p.NextSubordinateCell == c) { delta.X -= p.RealWidth; c = p; continue; }
				CellBaseClass u = c.TransitionToUpperCellSameLevel;
				if (u != null && u.LowerSubordinateCell == c) { delta.Y -= u.RealHeight; c = u; continue; }
				break;
			}
			main = c;
		}
		/// <summary>The size of the cell with the cells merged into it (empty for a merged-in cell).</summary>
		[Browsable(false)]
		public Size Dimensions {
			get {
				if (IsSubordinate) return Size.Empty;
				int w = 0, h = 0;
				for (CellBaseClass c = this; c != null; c = c.NextSubordinateCell) w += c.RealWidth;
				for (CellBaseClass c = this; c != null; c = c.LowerSubordinateCell) h += c.RealHeight;
				return new Size(w, h);
			}
		}
		[Browsable(false)] public bool IsSubordinate { get { return MainCell != this; } }
		public CellBaseClass NextMainCell { get { return Step(this, c => c.TransitionToNextCell); } }
		public CellBaseClass PreviousMainCell { get { return Step(this, c => c.TransitionToPreviousCell); } }
		public CellBaseClass UpperMainCell { get { return Step(this, c => c.TransitionToUpperCell); } }
		public CellBaseClass LowerMainCell { get { return Step(this, c => c.TransitionToLowerCell); } }
		private static CellBaseClass Step(CellBaseClass from, Func<CellBaseClass, CellBaseClass> next) {
			CellBaseClass main = from.MainCell;
			for (CellBaseClass c = next(from); c != null; c = next(c)) {
				CellBaseClass m = c.MainCell;
				if (m != main) return m;
			}
			return null;
		}
		#endregion

		protected internal static void CopyCell(CellBaseClass oldCell, CellBaseClass newCell) {
			if (oldCell.m_Parts != null) newCell.m_Parts = oldCell.m_Parts.Copy(newCell);
			newCell.TagObjects = oldCell.TagObjects == null ? null : (object[])oldCell.TagObjects.Clone();
			newCell.Enabled = oldCell.Enabled;
			newCell.Orientation = oldCell.Orientation;
			newCell.Appearance = oldCell.Appearance;
			newCell.BackColor = oldCell.BackColor; newCell.BackColorEnd = oldCell.BackColorEnd;
			newCell.BackColorSelected = oldCell.BackColorSelected; newCell.BackColorSelectedEnd = oldCell.BackColorSelectedEnd;
			newCell.ForeColor = oldCell.ForeColor; newCell.ForeColorSelected = oldCell.ForeColorSelected;
			newCell.m_MergeWithNext = oldCell.m_MergeWithNext; newCell.m_MergeWithLower = oldCell.m_MergeWithLower;
			newCell.m_AllowMergeFromPrevious = oldCell.m_AllowMergeFromPrevious; newCell.m_AllowMergeFromUpper = oldCell.m_AllowMergeFromUpper;
		}
	}
}
