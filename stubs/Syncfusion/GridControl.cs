// Stand-in for Syncfusion's GridControl and GridModel: a Control that keeps cells by (row, column)
// with row 0 and column 0 as headers, paints them, and edits the current cell in a TextBox or, for
// the "NumericUpDown" cell type, a NumericUpDown placed over it ("Header" cells are read-only).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms
{
    public enum GridVisualStyles { Office2003 }
}

namespace Syncfusion.Windows.Forms.Grid
{
    public enum GridResizeCellsBehavior { None }
    [Flags] public enum GridCellActivateAction { None = 0, SelectAll = 1, ClickOnCell = 2 }
    [Flags] public enum GridSelectionFlags { None = 0, Table = 1, Cell = 2, Shift = 4, AlphaBlend = 8 }
    public enum GridDirectionType { None }
    public enum GridSerializeCellsBehavior { SerializeIntoCode }
    public enum GridHorizontalAlignment { Left, Center, Right }

    public delegate void GridRowColSizeEventHandler(object sender, GridRowColSizeEventArgs e);

    public partial class GridRowColSizeEventArgs : EventArgs
    {
        public GridRowColSizeEventArgs(int index, int size) { Index = index; Size = size; }
        public int Index { get; }
        public int Size { get; set; }
        public bool Handled { get; set; }
    }

    public partial class GridNumericUpDownCellInfo
    {
        public GridNumericUpDownCellInfo(int minimum, int maximum, int startValue, int step, bool wrapValue)
        {
            Minimum = minimum; Maximum = maximum; StartValue = startValue; Step = step; WrapValue = wrapValue;
        }
        public int Minimum { get; }
        public int Maximum { get; }
        public int StartValue { get; }
        public int Step { get; }
        public bool WrapValue { get; }
    }

    public partial class GridStyleInfo
    {
        private readonly Control owner;
        private object cellValue;
        internal GridStyleInfo(Control owner) { this.owner = owner; }

        public object CellValue { get { return cellValue; } set { cellValue = value; owner.Invalidate(); } }
        public string Text { get { return Convert.ToString(cellValue); } set { CellValue = value; } }
        public string CellType { get; set; }
        public string BaseStyle { get; set; }
        public GridHorizontalAlignment HorizontalAlignment { get; set; }
        public GridNumericUpDownCellInfo NumericUpDown { get; set; }
    }

    public partial class GridRangeInfo
    {
        public int Left { get; private set; }
        public int Right { get; private set; }
        public static GridRangeInfo Cols(int left, int right) { return new GridRangeInfo { Left = left, Right = right }; }
    }

    public partial class GridColWidths
    {
        private readonly GridControl grid;
        private readonly Dictionary<int, int> widths = new Dictionary<int, int>();
        internal GridColWidths(GridControl grid) { this.grid = grid; }

        public int this[int col]
        {
            get { int w; return widths.TryGetValue(col, out w) ? w : grid.DefaultColWidth; }
            set { widths[col] = value; grid.Invalidate(); }
        }

        /// <summary>Sets each column of the range to its widest cell text.</summary>
        public void ResizeToFit(GridRangeInfo range)
        {
            for (int col = range.Left; col <= range.Right; col++)
            {
                int w = grid.MinResizeColSize;
                for (int row = 0; row <= grid.RowCount; row++)
                    w = Math.Max(w, TextRenderer.MeasureText(grid[row, col].Text, grid.Font).Width + 8);
                this[col] = w;
            }
        }
    }

    /// <summary>Row or column operations: header count, hidden flags, removal.</summary>
    public partial class GridModelRowColOperations
    {
        private readonly GridModel model;
        private readonly bool rows;
        internal GridModelRowColOperations(GridModel model, bool rows) { this.model = model; this.rows = rows; }

        public int HeaderCount { get; set; }
        public GridHiddenFlags Hidden { get; } = new GridHiddenFlags();

        /// <summary>Removes rows (or columns) from..to and moves the later ones up.</summary>
        public void RemoveRange(int from, int to) { model.RemoveRange(rows, from, to); }
    }

    public partial class GridHiddenFlags
    {
        private readonly HashSet<int> hidden = new HashSet<int>();
        public bool this[int index] { get { return hidden.Contains(index); } set { if (value) hidden.Add(index); else hidden.Remove(index); } }
    }

    public partial class GridColStyles
    {
        private readonly Control owner;
        private readonly Dictionary<int, GridStyleInfo> styles = new Dictionary<int, GridStyleInfo>();
        internal GridColStyles(Control owner) { this.owner = owner; }

        public GridStyleInfo this[int col]
        {
            get { GridStyleInfo s; if (!styles.TryGetValue(col, out s)) styles[col] = s = new GridStyleInfo(owner); return s; }
        }
    }

    public partial class GridModel
    {
        private readonly GridControl grid;
        private Dictionary<(int, int), GridStyleInfo> cells = new Dictionary<(int, int), GridStyleInfo>();

        internal GridModel(GridControl grid)
        {
            this.grid = grid;
            ColWidths = new GridColWidths(grid);
            Rows = new GridModelRowColOperations(this, true);
            Cols = new GridModelRowColOperations(this, false);
        }

        internal int RowCount, ColCount;
        internal GridModelRowColOperations Rows { get; }
        internal GridModelRowColOperations Cols { get; }
        public GridColWidths ColWidths { get; }

        internal GridStyleInfo this[int row, int col]
        {
            get
            {
                GridStyleInfo s;
                if (!cells.TryGetValue((row, col), out s)) cells[(row, col)] = s = new GridStyleInfo(grid);
                return s;
            }
        }

        internal void RemoveRange(bool rows, int from, int to)
        {
            int n = to - from + 1;
            if (n <= 0) return;
            var kept = new Dictionary<(int, int), GridStyleInfo>();
            foreach (var kv in cells)
            {
                int i = rows ? kv.Key.Item1 : kv.Key.Item2;
                if (i >= from && i <= to) continue;
                int j = i > to ? i - n : i;
                kept[rows ? (j, kv.Key.Item2) : (kv.Key.Item1, j)] = kv.Value;
            }
            cells = kept;
            if (rows) RowCount = Math.Max(0, RowCount - n); else ColCount = Math.Max(0, ColCount - n);
            grid.Invalidate();
        }

        public void BeginUpdate() { }
        public void EndUpdate(bool invalidate) { if (invalidate) grid.Invalidate(); }
        public void Refresh() { grid.Invalidate(); }
    }

    public partial class GridCurrentCell
    {
        private readonly GridControl grid;
        internal GridCurrentCell(GridControl grid) { this.grid = grid; }

        public int RowIndex { get; private set; } = -1;
        public int ColIndex { get; private set; } = -1;

        public void Activate(int row, int col)
        {
            grid.EndEdit(true);
            RowIndex = row; ColIndex = col;
            grid.Invalidate();
        }

        public void BeginEdit() { grid.BeginEdit(); }
    }

    public partial class GridControl : Control, ISupportInitialize
    {
        private Control editor;

        public GridControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            Model = new GridModel(this);
            ColStyles = new GridColStyles(this);
            CurrentCell = new GridCurrentCell(this);
        }

        public event GridRowColSizeEventHandler QueryColWidth;
        public event EventHandler CurrentCellEditingComplete;

        public GridModel Model { get; }
        public GridStyleInfo this[int row, int col] { get { return Model[row, col]; } }
        public int RowCount { get { return Model.RowCount; } set { Model.RowCount = value; Invalidate(); } }
        public int ColCount { get { return Model.ColCount; } set { Model.ColCount = value; Invalidate(); } }
        public GridModelRowColOperations Rows { get { return Model.Rows; } }
        public GridModelRowColOperations Cols { get { return Model.Cols; } }
        public GridColWidths ColWidths { get { return Model.ColWidths; } }
        public GridColStyles ColStyles { get; }
        public GridCurrentCell CurrentCell { get; }

        public GridCellActivateAction ActivateCurrentCellBehavior { get; set; }
        public GridSelectionFlags AllowSelection { get; set; }
        public Color AlphaBlendSelectionColor { get; set; }
        public BorderStyle BorderStyle { get; set; }
        public int DefaultColWidth { get; set; } = 65;
        public int DefaultRowHeight { get; set; } = 19;
        public GridDirectionType EnterKeyBehavior { get; set; }
        public bool ExcelLikeCurrentCell { get; set; }
        public bool ExcelLikeSelectionFrame { get; set; }
        public GridVisualStyles GridVisualStyles { get; set; }
        public SelectionMode ListBoxSelectionMode { get; set; }
        public int MinResizeColSize { get; set; } = 5;
        public bool NumberedColHeaders { get; set; }
        public bool NumberedRowHeaders { get; set; }
        public GridResizeCellsBehavior ResizeRowsBehavior { get; set; }
        public GridSerializeCellsBehavior SerializeCellsBehavior { get; set; }
        public bool SmartSizeBox { get; set; }
        public bool UseRightToLeftCompatibleTextBox { get; set; }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        private bool IsHeader(int row, int col)
        {
            return row <= Rows.HeaderCount || col <= Cols.HeaderCount || this[row, col].CellType == "Header"
                || (ColStyles[col].BaseStyle ?? "").EndsWith("Header");
        }

        private int ColWidth(int col)
        {
            var e = new GridRowColSizeEventArgs(col, ColWidths[col]);
            QueryColWidth?.Invoke(this, e);
            return e.Handled ? e.Size : ColWidths[col];
        }

        /// <summary>The cell's rectangle; empty for a hidden row or column.</summary>
        private Rectangle CellBounds(int row, int col)
        {
            if (Cols.Hidden[col] || Rows.Hidden[row]) return Rectangle.Empty;
            int x = 0, y = 0;
            for (int c = 0; c < col; c++) if (!Cols.Hidden[c]) x += ColWidth(c);
            for (int r = 0; r < row; r++) if (!Rows.Hidden[r]) y += DefaultRowHeight;
            return new Rectangle(x, y, ColWidth(col), DefaultRowHeight);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            for (int row = 0; row <= RowCount; row++)
                for (int col = 0; col <= ColCount; col++)
                {
                    Rectangle r = CellBounds(row, col);
                    if (r.IsEmpty) continue;
                    GridStyleInfo s = this[row, col];
                    if (IsHeader(row, col)) g.FillRectangle(SystemBrushes.Control, r);
                    g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                    var align = s.HorizontalAlignment == GridHorizontalAlignment.Right ? TextFormatFlags.Right
                        : s.HorizontalAlignment == GridHorizontalAlignment.Center ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left;
                    TextRenderer.DrawText(g, s.Text, Font, Rectangle.Inflate(r, -3, 0), ForeColor, align | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                    if (row == CurrentCell.RowIndex && col == CurrentCell.ColIndex)
                        g.DrawRectangle(SystemPens.Highlight, r.X + 1, r.Y + 1, r.Width - 3, r.Height - 3);
                }
            if (BorderStyle != BorderStyle.None) ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            for (int row = 0; row <= RowCount; row++)
                for (int col = 0; col <= ColCount; col++)
                    if (CellBounds(row, col).Contains(e.Location) && !IsHeader(row, col))
                    {
                        CurrentCell.Activate(row, col);
                        BeginEdit();
                        return;
                    }
        }

        internal void BeginEdit()
        {
            int row = CurrentCell.RowIndex, col = CurrentCell.ColIndex;
            if (editor != null || row < 0 || col < 0 || IsHeader(row, col)) return;
            GridStyleInfo s = this[row, col];
            if (s.CellType == "NumericUpDown")
            {
                GridNumericUpDownCellInfo info = s.NumericUpDown ?? new GridNumericUpDownCellInfo(0, 100, 0, 1, false);
                decimal v;
                decimal.TryParse(s.Text, out v);
                editor = new NumericUpDown
                {
                    Minimum = info.Minimum, Maximum = info.Maximum, Increment = info.Step, ThousandsSeparator = false,
                    Value = Math.Max(info.Minimum, Math.Min(info.Maximum, v)),
                    TextAlign = s.HorizontalAlignment == GridHorizontalAlignment.Right ? HorizontalAlignment.Right : HorizontalAlignment.Left
                };
            }
            else editor = new TextBox { Text = s.Text };
            editor.Bounds = CellBounds(row, col);
            editor.KeyDown += OnEditorKeyDown;
            editor.Leave += (sender, e) => EndEdit(true);
            Controls.Add(editor);
            editor.Focus();
            if (editor is NumericUpDown) ((NumericUpDown)editor).Select(0, editor.Text.Length); else ((TextBox)editor).SelectAll();
        }

        /// <summary>Closes the editor, storing its value (when commit) and raising CurrentCellEditingComplete.</summary>
        internal void EndEdit(bool commit)
        {
            Control ed = editor;
            if (ed == null) return;
            editor = null;
            if (commit)
            {
                var upDown = ed as NumericUpDown;
                this[CurrentCell.RowIndex, CurrentCell.ColIndex].CellValue = upDown != null ? decimal.Truncate(upDown.Value).ToString() : ed.Text;
            }
            Controls.Remove(ed);
            ed.Dispose();
            if (commit) CurrentCellEditingComplete?.Invoke(this, EventArgs.Empty);
        }

        private void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return && e.KeyCode != Keys.Escape) return;
            EndEdit(e.KeyCode == Keys.Return);
            OnKeyDown(e);
        }
    }
}
