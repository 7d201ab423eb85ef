/*
 * Defines a column of a tree control together with two small designer helpers. The column holds
 * its own width, display position, colours, merge defaults and behaviour flags, and reads the
 * owning control's column collection and splitter panes to answer layout questions. Most accessors
 * first call NeedsOwner, so a column works only after an owner has been attached through the
 * internal constructor or UpdateOwner. Setters that change the stored value ask the owner to
 * invalidate through MarkInvalidOutsideIn. Width and Position changes also update shared state on
 * the owner: the running horizontal extents and totals, and the positions of every sibling column.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Alnonix.Controls;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Globalization;
using System.Drawing.Design;

namespace Alnonix.SftTreeNET
{
    //
    // Column Class An instance of this class represents one individual column in a SftTree/NET control.
    //
    [Serializable]
    [Description("An instance of the ColumnClass class represents one individual column in a SftTree/NET control.")]
    [TypeConverter(typeof(ColumnConverter))]
    public class ColumnClass : IOwningControl, Alnonix.Controls.IOwningControlBase
    {
        /// <summary>
        /// Null after the public constructors; while it is null every member that calls NeedsOwner
        /// throws ControlException, and GridLines' setter dereferences it directly.
        /// </summary>
        private SftTree m_OwningControl;

        private bool m_fKeepPosition;
        private int m_MinWidth;
        private int m_MaxWidth;
        private bool m_MergeWithNextDefault;
        private bool m_MergeWithLowerDefault;
        private bool m_AllowMergeFromPreviousDefault;
        private bool m_AllowMergeFromUpperDefault;
        private bool m_fHierarchy;
        /// <summary>
        /// Stays -1 until the owner assigns it through the internal _Index setter.
        /// </summary>
        private int m_Index = -1;
        /// <summary>
        /// Holds the position passed to the full constructor; it is kept apart from m_Position, so
        /// the Position getter still returns -1 until _Position is set.
        /// </summary>
        private int m_PositionLoad = -1;
        /// <summary>
        /// Current zero-based display position; the Position setter keeps all siblings' values
        /// contiguous when one column moves.
        /// </summary>
        private int m_Position = -1;
        internal int _IndexByPosition = -1;
        /// <summary>
        /// Stored width without the open-ended stretch that the Width getter may add; the initial
        /// 100 matches the Width property's DefaultValue.
        /// </summary>
        private int m_Width = 100;
        private bool m_fResizable = true;
        private bool m_fReorderable = true;
        private bool m_fToolTips = true;
        /// <summary>
        /// Color.Empty means no column-specific colour; the ShouldSerialize methods below persist a
        /// colour only when it differs from Empty.
        /// </summary>
        private Color m_BackColor = Color.Empty;
        private Color m_ForeColor = Color.Empty;
        private Color m_BackColorSelected = Color.Empty;
        private Color m_ForeColorSelected = Color.Empty;
        private GridLinesOptStyleEnum m_GridLines = GridLinesOptStyleEnum.Default;

        [Description("Initializes a new instance of the ColumnClass class.")]
        public ColumnClass(int Width, int Position, bool Resizable, bool Reorderable, bool KeepPosition, int MinWidth, int MaxWidth, bool MergeWithNextDefault, bool MergeWithLowerDefault, bool AllowMergeFromPreviousDefault, bool AllowMergeFromUpperDefault, bool ShowToolTips, bool ShowHierarchy, Color BackColor, Color ForeColor, Color BackColorSelected, Color ForeColorSelected, GridLinesOptStyleEnum GridLinesStyle)
        {
            // Width, MinWidth and MaxWidth must be zero or more and Position must be -1 or more;
            // unlike the MinWidth and MaxWidth setters, this constructor does not clamp the two
            // limits against each other.
            if (Width < 0) { throw new ArgumentOutOfRangeException("Width"); }
            m_Width = Width;
            if (Position < -1) { throw new ArgumentOutOfRangeException("Position"); }
            // Stored into m_PositionLoad rather than m_Position, so constructing with Position 3
            // does not move any column.
            m_PositionLoad = Position;
            m_fResizable = Resizable;
            m_fReorderable = Reorderable;
            m_fKeepPosition = KeepPosition;
            if (MinWidth < 0) { throw new ArgumentOutOfRangeException("MinWidth"); }
            m_MinWidth = MinWidth;
            if (MaxWidth < 0) { throw new ArgumentOutOfRangeException("MaxWidth"); }
            m_MaxWidth = MaxWidth;
            m_MergeWithNextDefault = MergeWithNextDefault;
            m_MergeWithLowerDefault = MergeWithLowerDefault;
            m_AllowMergeFromPreviousDefault = AllowMergeFromPreviousDefault;
            m_AllowMergeFromUpperDefault = AllowMergeFromUpperDefault;
            m_fToolTips = ShowToolTips;
            m_fHierarchy = ShowHierarchy;
            m_BackColor = BackColor;
            m_ForeColor = ForeColor;
            m_BackColorSelected = BackColorSelected;
            m_ForeColorSelected = ForeColorSelected;
            m_GridLines = GridLinesStyle;
        }

        [Description("Initializes a new instance of the ColumnClass class.")]
        public ColumnClass() { }

       internal ColumnClass(SftTree OwningControl)
        {
            m_OwningControl = OwningControl;
        }

        /// <summary>
        /// Rebinds the column to another control (or null) without touching Index or Position.
        /// </summary>
        internal void UpdateOwner(SftTree owningControl)
        {
            m_OwningControl = owningControl;
        }

        [Browsable(false)]
        SftTree IOwningControl.OwningControl { get { return m_OwningControl; } }

        internal SftTree OwningControl { get { return m_OwningControl; } }

        [Browsable(false)]
        AlnonixUserControl Alnonix.Controls.IOwningControlBase.OwningControl { get { return m_OwningControl; } }

        /// <summary>
        /// Guard called at the top of most accessors; it throws ControlException when no control
        /// owns the column.
        /// </summary>
        private void NeedsOwner() { if ((object)OwningControl == null) { throw new ControlException("The column object is not part of a control"); } }

        [Browsable(false)]
        [Description("The real width of the column.")]
        public int _Width
        {
             get
             {
                 NeedsOwner();
                 return m_Width;
             }
        }
        
        [Category("Layout")]
        [SavePropsAttribute]
        [Description("The column's width, adjusting for open-ended columns.")]
        [DefaultValue(100)]
        public int Width
        {
            get
            {
                NeedsOwner();
                // The last visible column in the left pane absorbs leftover space when the
                // splitter is shown or the last column is open-ended. Example: a left area 500
                // wide, row headers 40, HorizontalExtent 400 and HorizontalOffset 0 give 500 - 40
                // - 400 = 60, so a stored width of 100 reads as 160. Math.Max keeps the addition
                // at 0 when content already overflows.
                if (IsLastDisplayedAndVisibleInLeftPane)
                {
                    if (OwningControl.Splitter.Visible || OwningControl.Columns.LastOpenended)
                    {
                        return m_Width + Math.Max(0, OwningControl.Splitter.Left.Area.Width - OwningControl.RowHeaders.Width - (OwningControl.HorizontalExtent - OwningControl.HorizontalOffset));
                    }
                }
                else if (OwningControl.Columns.LastOpenended && IsLastDisplayedAndVisible)
                {
                    // Same stretch for the right pane's last visible column, but only when the
                    // last column is open-ended and with no row-header deduction. Example: right
                    // area 300, extent 250, offset 0 adds 50.
                    return m_Width + Math.Max(0, OwningControl.Splitter.Right.Area.Width -  (OwningControl.HorizontalExtentRight - OwningControl.HorizontalOffsetRight));
                }
                return m_Width;

            }

            set
            {
                NeedsOwner();
                // The comparison happens before clamping, so setting -5 when the width is 0 gets
                // past this check, clamps to 0 and changes nothing, because the delta is 0.
                if (m_Width == value)
                {
                    return;
                }
                // The change is applied to the pane's running sums as a delta. Example: from 100
                // to 150, OldValue - value is -50, so subtracting it raises HorizontalExtent and
                // LeftTotals by 50. An extent of exactly 0 and negative totals are left untouched.
                value = Math.Max(0, value);
                int OldValue = m_Width;
                m_Width = Math.Max(0, value);
                if (InLeftPane)
                {
                    if (OwningControl.HorizontalExtent != 0)
                    {
                        OwningControl.HorizontalExtent -= OldValue - value;
                    }
                    if (OwningControl.Columns.LeftTotals >= 0)
                    {
                        OwningControl.Columns.LeftTotals -= OldValue - value;
                    }
                }
                else
                {
                    if (OwningControl.HorizontalExtentRight != 0)
                    {
                        OwningControl.HorizontalExtentRight -= OldValue - value;
                    }
                    if (OwningControl.Columns.RightTotals >= 0)
                    {
                        OwningControl.Columns.RightTotals -= OldValue - value;
                    }
                }
                // Width-affecting setters pass true here, while the colour setters pass false.
                OwningControl.MarkInvalidOutsideIn(true);
            }
        }
       
        [Browsable(false)]
        [Description("The column's zero-based index in the column collection.")]
        public int Index
        {
            get
            {
                NeedsOwner();
                return m_Index;
            }
        }

        /// <summary>
        /// Write-only hook for the owner to assign the collection index; the public Index getter
        /// reads it back.
        /// </summary>
        internal int _Index
        {
            set
            {
                m_Index = value;
            }
        }

        [SavePropsAttribute(false)]
        [Category("Layout")]
        [Browsable(false)]
        [Description("The column's zero-based display position, used to visually reorder columns.")]
        public int Position
        {
            get
            {
                NeedsOwner();
                return m_Position;
            }
            set
            {
                NeedsOwner();
                // Setting the same value returns before the range check, so an unchanged Position
                // never throws, even when Columns.Count is 0.
                if (m_Position == value)
                {
                    return;
                }
                if ((value < 0) || (value >= OwningControl.Columns.Count)) { throw new ArgumentOutOfRangeException("Position", "The Position property must be >= 0 and < Columns.Count."); }
                // The column is first removed from the order and then reinserted. Example with
                // positions 0..3: moving the column at 1 to 3 decrements 2 and 3 to 1 and 2,
                // nothing is at 3 or above to increment, and the column takes 3. Moving it from 3
                // to 0 leaves 0..2 unchanged, then shifts them to 1..3.
                int OldPosition = m_Position;
                // Parking this column at -1 keeps both loops from shifting it along with its
                // siblings; columns still at -1 are never shifted either.
                m_Position = -1;
                // A column that had no position yet (-1) skips the removal pass and is only
                // inserted.
                if (OldPosition >= 0)
                {
                    foreach (ColumnClass Column in OwningControl.Columns.Collection)
                    {
                        if (Column.m_Position >= OldPosition)
                        {
                            Column.m_Position--;
                        }
                    }
                }
                foreach (ColumnClass Column in OwningControl.Columns.Collection)
                {
                    if (Column.m_Position >= value)
                    {
                        Column.m_Position++;
                    }
                }
                _Position = value;
                // Called only after every sibling's position is final, then the owner redraws with
                // layout recalculation.
                OwningControl.Columns.Collection.FixIndexByPosition();
                OwningControl.MarkInvalidOutsideIn(true);
            }
        }

        /// <summary>
        /// Position is persisted only when it differs from Index, and Reset moves the column back
        /// to the position equal to its index.
        /// </summary>
        private bool ShouldSerializePosition() { return (Position != Index); }
        private void ResetPosition() { Position = Index; }

        /// <summary>
        /// Raw access for the owner to read or replace the position supplied at construction; it
        /// applies no validation.
        /// </summary>
        internal int PositionLoad
        {
            get
            {
                return m_PositionLoad;
            }
            set
            {
                m_PositionLoad = value;
            }
        }

        internal int _Position
        {
            set
            {
                m_Position = value;
            }
        }

        [Browsable(false)]
        [Description("Indicates whether this column is located in the left pane.")]
        public bool InLeftPane
        {
            get
            {
                NeedsOwner();
                // With the splitter hidden, every column counts as being in the left pane.
                // Otherwise positions below Splitter.Left.Columns are left: with a Left.Columns of
                // 2, positions 0 and 1 are left and 2 onward are right.
                if (OwningControl.Splitter.Visible)
                {
                    int Position = OwningControl.Columns.IndexToPosition(Index);
                    if (Position >= OwningControl.Splitter.Left.Columns)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        [SavePropsAttribute]
        [Category("Appearance")]
        [Description("Indicates whether this column displays hierarchy information (tree lines, expand/collapse buttons, item image).")]
        [DefaultValue(false)]
        public bool ShowHierarchy
        {
            get
            {
                NeedsOwner();
                return m_fHierarchy;
            }
            set
            {
                NeedsOwner();
                if (m_fHierarchy == value)
                {
                    return;
                }
                // Only one column may show the hierarchy, so turning it on clears the flag on all
                // others, bypassing their setters. Turning the flag off clears the recorded
                // hierarchy column.
                if (value)
                {
                    for (int pointer = 0; pointer < OwningControl.Columns.Count; pointer++)
                    {
                        OwningControl.Columns[pointer].m_fHierarchy = false;
                    }
                }
                m_fHierarchy = value;
                // Stores this column's index as the collection's hierarchy column; the loop above
                // cleared the flag on the others directly, so their setters and invalidations do
                // not run.
                OwningControl.Columns.m_HierarchyColumn = value ? Index : -1;
                OwningControl.MarkInvalidOutsideIn(false);
            }
        }

        [Browsable(false)]
        [Description("Indicates whether this column is the first column displayed in the left pane.")]
        public bool IsFirstDisplayed
        {
            get
            {
                NeedsOwner();
                return (Index == OwningControl.Columns.FirstDisplayedIndex);
            }
        }

        [Browsable(false)]
        [Description("Indicates whether this column is the first displayed column with a width greater than 0 in the left pane.")]
        public bool IsFirstDisplayedAndVisible
        {
            get
            {
                NeedsOwner();
                return (Index == OwningControl.Columns.FirstDisplayedAndVisibleIndex);
            }
        }

        [Browsable(false)]
        [Description("Indicates whether this column is the first column displayed in the right pane.")]
        public bool IsFirstDisplayedInRightPane
        {
            get
            {
                NeedsOwner();
                return (Index == OwningControl.Splitter.Right.FirstDisplayedIndex);
            }
        }

        [Browsable(false)]
        [Description("Indicates whether this column is the first displayed column with a width greater than 0 in the right pane.")]
        public bool IsFirstDisplayedAndVisibleInRightPane
        {
            get
            {
                NeedsOwner();
                // This starts at FirstDisplayedIndex and skips displayed columns whose width is 0.
                int k = OwningControl.Splitter.Right.FirstDisplayedIndex;
                // Reads m_Width, so a column whose stored width is 0 is skipped even if the
                // stretch would widen it; if every remaining column is 0 wide, k ends at -1 and no
                // column matches.
                while (k >= 0 && OwningControl.Columns[k].m_Width == 0)
                {
                    k = OwningControl.Columns[k].NextDisplayedIndex;
                }
                return (Index == k);
            }
        }

        [Browsable(false)]
        [Description("Indicates whether this column is the last column displayed in the right pane.")]
        public bool IsLastDisplayed
        {
            get
            {
                NeedsOwner();
                return (Index == OwningControl.Columns.LastDisplayedIndex);
            }
        }

        [Browsable(false)]
        [Description("Indicates whether this column is the last displayed column with a width greater than 0 in the right pane.")]
        public bool IsLastDisplayedAndVisible
        {
            get
            {
                NeedsOwner();
                return (Index == OwningControl.Columns.LastDisplayedAndVisibleIndex);
            }
        }

        [Browsable(false)]
        [Description("Indicates whether this column is the last column displayed in the left pane.")]
        public bool IsLastDisplayedInLeftPane
        {
            get
            {
                NeedsOwner();
                return (Index == OwningControl.Splitter.Left.LastDisplayedIndex);
            }
        }

        [Browsable(false)]
        [Description("Indicates whether this column is the last displayed column with a width greater than 0 in the left pane.")]
        public bool IsLastDisplayedAndVisibleInLeftPane
        {
            get
            {
                NeedsOwner();
                return (Index == OwningControl.Splitter.Left.LastDisplayedAndVisibleIndex);
            }
        }

        [SavePropsAttribute]
        [Category("Behavior")]
        [Description("Indicates whether this column is resizable.")]
        [DefaultValue(true)]
        public bool Resizable
        {
            get
            {
                NeedsOwner();
                return m_fResizable;
            }
            set
            {
                NeedsOwner();
                if (m_fResizable == value)
                {
                    return;
                }
                m_fResizable = value;
            }
        }

        /// <summary>
        /// Effective resize permission used internally. It is false when Resizable is off, or when
        /// the last column is open-ended and this is the last visible column of either pane, which
        /// are the columns whose Width getter may add leftover space.
        /// </summary>
        internal bool EvaluatedResizable
        {
            get
            {
                if (!Resizable) { return false; }
                if (OwningControl.Columns.LastOpenended)
                {
                    if (IsLastDisplayedAndVisibleInLeftPane) { return false; }
                    if (IsLastDisplayedAndVisible) { return false; }
                }
                return true;
            }
        }

        [SavePropsAttribute]
        [Category("Behavior")]
        [Description("Indicates whether this column is reorderable.")]
        [DefaultValue(true)]
        public bool Reorderable
        {
            get
            {
                NeedsOwner();
                return m_fReorderable;
            }
            set
            {
                NeedsOwner();
                if (m_fReorderable == value)
                {
                    return;
                }
                m_fReorderable = value;
            }
        }

        [SavePropsAttribute]
        [Category("Behavior")]
        [Description("Indicates whether this column must remain in its current position and cannot be reordered.")]
        [DefaultValue(false)]
        public bool KeepPosition
        {
            get
            {
                NeedsOwner();
                return m_fKeepPosition;
            }
            set
            {
                NeedsOwner();
                if (m_fKeepPosition == value)
                {
                    return;
                }
                m_fKeepPosition = value;
            }
        }

        [Browsable(false)]
        [Description("The next displayed column.")]
        public ColumnClass NextDisplayed
        {
            get
            {
                NeedsOwner();
                // Returns null rather than throwing when NextDisplayedIndex reports -1 at the end
                // of the order.
                int Index = NextDisplayedIndex;
                if (Index < 0)
                {
                    return null;
                }
                return OwningControl.Columns[Index];
            }
        }

        [Browsable(false)]
        [Description("The zero-based index of the next displayed column.")]
        public int NextDisplayedIndex
        {
            get
            {
                NeedsOwner();
                // Works from display position, not index. A column whose Position is still -1
                // yields position 0, so the first displayed column is returned.
                int Position = this.Position;
                Position++;
                if (Position >= OwningControl.Columns.Count)
                {
                    return -1;
                }
                return OwningControl.Columns.PositionToIndex(Position);
            }
        }

        [Browsable(false)]
        [Description("The previous displayed column.")]
        public ColumnClass PreviousDisplayed
        {
            get
            {
                NeedsOwner();
                int Index = PreviousDisplayedIndex;
                if (Index < 0)
                {
                    return null;
                }
                return OwningControl.Columns[Index];
            }
        }

        [Description("The zero-based index of the previous displayed column.")]
        [Browsable(false)]
        public int PreviousDisplayedIndex
        {
            get
            {
                NeedsOwner();
                // At position 0, or for an unplaced column at -1, the decremented value is
                // negative and -1 is returned.
                int Position = this.Position;
                Position--;
                if (Position < 0)
                {
                    return -1;
                }
                return OwningControl.Columns.PositionToIndex(Position);
            }
        }

        [Category("Layout")]
        [SavePropsAttribute]
        [Description("The minimum width of the column while the user resizes the column.")]
        [DefaultValue(0)]
        public int MinWidth
        {
            get
            {
                NeedsOwner();
                return m_MinWidth;
            }
            set
            {
                NeedsOwner();
                // Clamped to at least 0 and, when MaxWidth is nonzero, to at most MaxWidth.
                // Example: with MaxWidth 200, setting 300 stores 200. The equality check runs
                // after clamping, and neither limit setter changes the current Width or
                // invalidates.
                value = Math.Max(0, value);
                if (MaxWidth > 0)
                {
                    value = Math.Min(value, MaxWidth);
                }
                if (m_MinWidth == value)
                {
                    return;
                }
                m_MinWidth = value;
            }
        }

        [Category("Layout")]
        [SavePropsAttribute]
        [Description("The maximum width of the column while the user resizes the column.")]
        [DefaultValue(0)]
        public int MaxWidth
        {
            get
            {
                NeedsOwner();
                return m_MaxWidth;
            }
            set
            {
                NeedsOwner();
                // Negative values become 0. A 0 MaxWidth is stored as is and is the value MinWidth
                // treats as no upper cap. Example: with MinWidth 50, setting 30 stores 50.
                value = Math.Max(0, value);
                // A nonzero MaxWidth is raised to at least MinWidth, so it never falls below
                // MinWidth.
                if (value > 0)
                {
                    value = Math.Max(value, MinWidth);
                }
                if (m_MaxWidth == value)
                {
                    return;
                }
                m_MaxWidth = value;
            }
        }

        [Category("Appearance")]
        [SavePropsAttribute]
        [Description("The column's default background color for cells in the item area that are not selected.")]
        [DefaultValue(typeof(Color), "")]
        public Color BackColor
        {
            get
            {
                NeedsOwner();
                return m_BackColor;
            }
            set
            {
                NeedsOwner();
                // Each colour setter skips equal values and passes false to MarkInvalidOutsideIn,
                // unlike the width and merge setters, which pass true.
                if (m_BackColor == value)
                {
                    return;
                }
                m_BackColor = value;
                OwningControl.MarkInvalidOutsideIn(false);
            }
        }

        private bool ShouldSerializeBackColor() { return m_BackColor != Color.Empty; }

        [SavePropsAttribute]
        [Category("Appearance")]
        [Description("The column's default foreground color for cells in the item area that are not selected.")]
        [DefaultValue(typeof(Color), "")]
        public Color ForeColor
        {
            get
            {
                NeedsOwner();
                return m_ForeColor;
            }
            set
            {
                NeedsOwner();
                if (m_ForeColor == value)
                {
                    return;
                }
                m_ForeColor = value;
                OwningControl.MarkInvalidOutsideIn(false);
            }
        }

        private bool ShouldSerializeForeColor() { return m_ForeColor != Color.Empty; }

        [SavePropsAttribute]
        [Category("Appearance")]
        [Description("The column's default background color for cells in the item area that are selected.")]
        [DefaultValue(typeof(Color), "")]
        public Color BackColorSelected
        {
            get
            {
                NeedsOwner();
                return m_BackColorSelected;
            }
            set
            {
                NeedsOwner();
                if (m_BackColorSelected == value)
                {
                    return;
                }
                m_BackColorSelected = value;
                OwningControl.MarkInvalidOutsideIn(false);
            }
        }

        private bool ShouldSerializeBackColorSelected() { return m_BackColorSelected != Color.Empty; }

        [SavePropsAttribute]
        [Category("Appearance")]
        [Description("The column's default foreground color for cells in the item area that are selected.")]
        [DefaultValue(typeof(Color), "")]
        public Color ForeColorSelected
        {
            get
            {
                NeedsOwner();
                return m_ForeColorSelected;
            }
            set
            {
                NeedsOwner();
                if (m_ForeColorSelected == value)
                {
                    return;
                }
                m_ForeColorSelected = value;
                OwningControl.MarkInvalidOutsideIn(false);
            }
        }

        private bool ShouldSerializeForeColorSelected() { return m_ForeColorSelected != Color.Empty; }

        [SavePropsAttribute]
        [Category("Behavior")]
        [Description("The CellBaseClass.MergeWithNext property default for cells in this column, whether cells in this column merge with cells in the next column.")]
        [DefaultValue(false)]
        public bool MergeWithNextDefault
        {
            get
            {
                NeedsOwner();
                return m_MergeWithNextDefault;
            }
            set
            {
                NeedsOwner();
                if (m_MergeWithNextDefault == value)
                {
                    return;
                }
                // Merge defaults pass true when invalidating, the same as Width and Position.
                m_MergeWithNextDefault = value;
                OwningControl.MarkInvalidOutsideIn(true);
            }
        }

        [SavePropsAttribute]
        [Category("Behavior")]
        [Description("The CellBaseClass.MergeWithLower property default for cells in this column, whether cells in this column merge with cells below, in the same column.")]
        [DefaultValue(false)]
        public bool MergeWithLowerDefault
        {
            get
            {
                NeedsOwner();
                return m_MergeWithLowerDefault;
            }
            set
            {
                NeedsOwner();
                if (m_MergeWithLowerDefault == value)
                {
                    return;
                }
                m_MergeWithLowerDefault = value;
                OwningControl.MarkInvalidOutsideIn(true);
            }
        }

        [SavePropsAttribute]
        [Category("Behavior")]
        [Description("The CellBaseClass.AllowMergeFromPrevious property default for cells in this column, whether cells in this column allow merging with cells in the previous column.")]
        [DefaultValue(false)]
        public bool AllowMergeFromPreviousDefault
        {
            get
            {
                NeedsOwner();
                return m_AllowMergeFromPreviousDefault;
            }
            set
            {
                NeedsOwner();
                if (m_AllowMergeFromPreviousDefault == value)
                {
                    return;
                }
                m_AllowMergeFromPreviousDefault = value;
                OwningControl.MarkInvalidOutsideIn(true);
            }
        }

        [SavePropsAttribute]
        [Category("Behavior")]
        [Description("The CellBaseClass.AllowMergeFromUpper property default for cells in this column, whether cells in this column allow merging with cells above, in the same column.")]
        [DefaultValue(false)]
        public bool AllowMergeFromUpperDefault
        {
            get
            {
                NeedsOwner();
                return m_AllowMergeFromUpperDefault;
            }
            set
            {
                NeedsOwner();
                if (m_AllowMergeFromUpperDefault == value)
                {
                    return;
                }
                m_AllowMergeFromUpperDefault = value;
                OwningControl.MarkInvalidOutsideIn(true);
            }
        }

        [SavePropsAttribute]
        [Category("Behavior")]
        [Description("Indicates whether tooltips are shown for cells in this column's item area.")]
        [DefaultValue(true)]
        public bool ShowToolTips
        {
            get
            {
                NeedsOwner();
                return m_fToolTips;
            }
            set
            {
                NeedsOwner();
                if (m_fToolTips == value)
                {
                    return;
                }
                // Like Resizable, Reorderable and KeepPosition, this setter only stores the flag
                // and requests no invalidation.
                m_fToolTips = value;
            }
        }

        [Description("Sets the column's optimal width so that the cell contents in this column can be displayed without being clipped horizontally. ")]
        public void MakeOptimal(int MaxScan, bool VisibleOnly, bool Headers, bool Items, bool Footers)
        {
            NeedsOwner();
            // The measured width goes through the Width setter, so the pane extents and totals are
            // adjusted by the difference.
            int OptimalWidth = GetOptimalWidth(MaxScan, VisibleOnly, Headers, Items, Footers);
            Width = OptimalWidth;
        }

        [Description("Sets the column's optimal width so that the cell contents in this column can be displayed without being clipped horizontally. ")]
        public void MakeOptimal(int MaxScan, bool VisibleOnly)
        {
            NeedsOwner();
            // Measures headers, items and footers all together.
            int OptimalWidth = GetOptimalWidth(MaxScan, VisibleOnly, true, true, true);
            Width = OptimalWidth;
        }

        [Description("Calculates the column's optimal width so that the cell contents in this column can be displayed without being clipped horizontally. ")]
        public int GetOptimalWidth(int MaxScan, bool VisibleOnly, bool Headers, bool Items, bool Footers)
        {
            NeedsOwner();
            // A MaxScan of 0 means items are scanned with no count limit, as CalcWidth treats 0 as
            // unlimited.
            if (MaxScan < 0) { throw new ArgumentOutOfRangeException("MaxScan", "The MaxScan argument must be >= 0."); }
            // Invalidation is requested before measuring, even for the read-only GetOptimalWidth.
            OwningControl.MarkInvalidOutsideIn(true);
            // Measurement uses a Graphics for the desktop window rather than the control; it is
            // disposed after the last CalcWidth call.
            Graphics g = Graphics.FromHwnd(NativeMethods.GetDesktopWindow());
            int CellWidth = 0;
            if (Headers)
            {
                if (OwningControl.m_HeaderParent.HasChildren)
                {
                    // Header and footer rows are scanned without a limit (MaxScan 0) and by
                    // visible order only (VisibleOnly true), whatever the caller passed.
                    CellWidth = Math.Max(CalcWidth(g, OwningControl.m_HeaderParent.Children.First, 0, true), CellWidth);
                }
            }
            if (Items)
            {
                // Items start at the owner's TopItem and honour the caller's MaxScan and
                // VisibleOnly.
                CellWidth = Math.Max(CalcWidth(g, OwningControl.TopItem, MaxScan, VisibleOnly), CellWidth);
            }
            if (Footers)
            {
                if (OwningControl.m_FooterParent.HasChildren)
                {
                    CellWidth = Math.Max(CalcWidth(g, OwningControl.m_FooterParent.Children.First, 0, true), CellWidth);
                }
            }
            g.Dispose();
            // One pixel is added to the widest cell found. Example: a widest cell of 87 returns
            // 88; with nothing measured, the result is 1.
            CellWidth++;
            return CellWidth;
        }

        /// <summary>
        /// Walks the item chain from the given start and keeps the largest best width of this
        /// column's cell. A null start returns 0.
        /// </summary>
        internal int CalcWidth(Graphics g, ItemClass item, int MaxScan, bool VisibleOnly)
        {
            int Width = 0;
            // Example: MaxScan 3 processes three items and stops at the fourth check. A negative
            // MaxScan passed here stops before the first item.
            bool Limited = (MaxScan != 0);
            while (item != null)
            {
                if (Limited)
                {
                    if (MaxScan-- <= 0) { break; }
                }
                CellClass cell = item.Cells[Index];
                // Skips cells flagged WidthIgnore and cells that are subordinate or have a
                // subordinate cell following, which leaves out cells taking part in a merge.
                if (!cell.WidthIgnore && !cell.IsSubordinate && ((object)cell.NextSubordinateCell == null))
                {
                    // int.MaxValue imposes no width limit, so the cell reports its unwrapped
                    // width.
                    Size CellSize = cell.BestDimensions(g, int.MaxValue);
                    if (Width < CellSize.Width) Width = CellSize.Width;
                }
                // Follows NextVisible when only visible items count, otherwise Next, which also
                // walks items that are not visible.
                if (VisibleOnly)
                {
                    item = item.NextVisible;
                }
                else
                {
                    item = item.Next;
                }
            }
            return Width;
        }

        /// <summary>
        /// Horizontal pixel distance from the first displayed column of this column's pane to this
        /// column's left edge. It sums the Width getter of each column, including any stretch.
        /// Example: left columns 100 and 80 wide put the third at 180.
        /// </summary>
        internal int Offset
        {
            get
            {
                NeedsOwner();
                int Offset = 0;
                if (InLeftPane)
                {
                    int k = OwningControl.Columns.FirstDisplayedIndex;
                    while (k >= 0)
                    {
                        ColumnClass column = OwningControl.Columns[k];
                        if (Index == k) break;
                        Offset += column.Width;
                        // Stops at the pane's last column, so a column not found before that gets
                        // the whole pane's summed width.
                        if (column.IsLastDisplayedInLeftPane) break;
                        k = column.NextDisplayedIndex;
                    }
                }
                else
                {
                    // The right pane starts at the splitter's first right column and ends at the
                    // overall last displayed column.
                    int k = OwningControl.Splitter.Right.FirstDisplayedIndex;
                    while (k >= 0)
                    {
                        ColumnClass column = OwningControl.Columns[k];
                        if (Index == k) break;
                        Offset += column.Width;
                        if (column.IsLastDisplayed) break;
                        k = column.NextDisplayedIndex;
                    }
                }
                return Offset;
            }
        }

        [Description("Horizontally scrolls the column into view so it is displayed in the control's client area.")]
        public void ScrollIntoView()
        {
            NeedsOwner();
            // Scrolls only the pane that holds the column, changing HorizontalOffset or
            // HorizontalOffsetRight.
            if (InLeftPane)
            {
                Rectangle r = OwningControl.m_CoreLeft.ClientRectangle;
                // The left pane's usable width excludes the row headers, so a column is judged
                // visible only to the right of them.
                r.X = r.X + OwningControl.RowHeaders.Width;
                r.Width = r.Width - OwningControl.RowHeaders.Width;
                int Offset = this.Offset;
                // A column starting left of the view is brought in by scrolling to its left edge.
                if (OwningControl.HorizontalOffset > Offset)
                {
                    OwningControl.HorizontalOffset = Offset;
                }
                else if ((OwningControl.HorizontalOffset + r.Width) <= (Offset + Width))
                {
                    // A column reaching the right edge is right-aligned, or left-aligned if wider
                    // than the view. Example: view 300, Offset 500, Width 120, current offset 100:
                    // 400 <= 620, so the new offset is 500 - 300 + 120 = 320. With Width 400,
                    // Math.Min gives 300 and the offset becomes 500.
                    OwningControl.HorizontalOffset = Offset - r.Width + Math.Min(r.Width, this.Width);
                }
            }
            else
            {
                // The right pane uses its full client width, as it has no row headers.
                Rectangle r = OwningControl.m_CoreRight.ClientRectangle;
                int Offset = this.Offset;
                if (OwningControl.HorizontalOffsetRight > Offset)
                {
                    OwningControl.HorizontalOffsetRight = Offset;
                }
                else if ((OwningControl.HorizontalOffsetRight + r.Width) <= (Offset + Width))
                {
                    OwningControl.HorizontalOffsetRight = Offset - r.Width + Math.Min(r.Width, this.Width);
                }
            }
        }

        [Category("Appearance")]
        [SavePropsAttribute]
        [Usage(UsageLocationEnum.items)]
        [DefaultValue(GridLinesOptStyleEnum.Default)]
        [Description("The default grid lines style for cells in this column's item area.")]
        public GridLinesOptStyleEnum GridLines
        {
            // Unlike the other properties, neither accessor calls NeedsOwner, and the setter
            // requests invalidation even when the value is unchanged.
            get
            {
                return m_GridLines;
            }
            set
            {
                m_GridLines = value;
                OwningControl.MarkInvalidOutsideIn(true);
            }
        }
    }

    /// <summary>
    /// Reports a modal edit style, but EditValue hands back the incoming object unchanged.
    /// </summary>
    internal class ContentsCollectionEditor : UITypeEditor
    {
        public ContentsCollectionEditor()
        {
        }
        
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object o)
        {
            return o;
        }
    }

    /// <summary>
    /// For string targets any value converts to the fixed text "(ContentsClass)", whatever its
    /// contents. All other targets go to the base TypeConverter.
    /// </summary>
    internal class ContentsConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return "(ContentsClass)";
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
