using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using CalleDor._;
using Ui.Controls;
using ChartViews;
using Filters;

namespace ExportTool
{
    class ExportForm : Form
    {
        private bool cancelClose = false;
        DataGridView otherGrid;
        private bool resultFirst;

        private IContainer components = null;
        private DataGridViewTextBoxColumn column1;
        private DataGridViewTextBoxColumn column2;
        private DataGridViewTextBoxColumn column3;
        private DataGridViewTextBoxColumn column4;
        private DataGridViewTextBoxColumn column5;
        private DataGridViewTextBoxColumn column6;
        private DataGridViewTextBoxColumn column7;
        private DataGridViewTextBoxColumn column8;
        private DataGridViewTextBoxColumn column9;
        private DataGridViewTextBoxColumn column10;
        private DataGridViewTextBoxColumn column11;
        public DataGridView resultGrid;
        private SelectableButton btnClose;
        private SelectableButton btnXacnhan;
        private SelectableButton btnDeleteRow;
        private SelectableButton btnDeleteAll;

        public ExportForm()
        {
            InitializeComponent();
        }

        public void SetGrids (bool _resultFirst, DataGridView _grid)
        {
            resultFirst = _resultFirst;
            otherGrid = _grid;
        }

        private void btnDeleteAll_Click( object sender, EventArgs e )
        {
            if ( MessageBox.Show( "Are you sure ?", "Delete All Selected Rows..", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
            {
                while ( resultGrid.RowCount != 0 )
                    resultGrid.Rows.RemoveAt( 0 );

                ExportToFile();
            }
        }

        public void HideSearchButton ()
        {
            btnXacnhan.Hide();
        }


        public void ExportToFile()
        {
            DataGridView dgvFrom, dgvTo;

            if ( resultFirst )
            {
                dgvFrom = resultGrid;
                dgvTo = otherGrid;
            }
            else
            {
                dgvFrom = otherGrid;
                dgvTo = resultGrid;
            }

            StreamWriter writer = new StreamWriter( Mainf_Limit.LHfile );
            string ssLine = "";
            int k, m;

            for ( k = 0 ; k < dgvFrom.ColumnCount ; k++ )
            {
                ssLine += dgvFrom.Columns[ k ].HeaderText.ToString();
                ssLine += "|";
            }
            ssLine = ssLine.Substring( 0, ssLine.Length - 1 );
            writer.WriteLine( ssLine );

            string sValue = "";
            for ( m = 0 ; m < dgvFrom.RowCount ; m++ )
            {
                sValue = "";
                for ( k = 0 ; k < dgvFrom.ColumnCount ; k++ )
                {
                    if ( dgvFrom.Rows[ m ].Cells[ k ].Value != null )
                        sValue += dgvFrom.Rows[ m ].Cells[ k ].Value.ToString();
                    sValue += "@";
                }
                sValue = sValue.Substring( 0, sValue.Length - 1 );
                writer.WriteLine( sValue );
            }

            for ( m = 0 ; m < dgvTo.RowCount ; m++ )
            {
                sValue = "";
                for ( k = 0 ; k < dgvTo.ColumnCount ; k++ )
                {
                    if ( dgvTo.Rows[ m ].Cells[ k ].Value != null )
                        sValue += dgvTo.Rows[ m ].Cells[ k ].Value.ToString();
                    sValue += "@";
                }
                sValue = sValue.Substring( 0, sValue.Length - 1 );
                writer.WriteLine( sValue );
            }

            writer.Close();
        }

        private void ExportForm_Load( object sender, EventArgs e )
        {

        }

        public List<string> GetUniqueKeys()
        {
            List<string> keys = new List<string>();
            string key;
            foreach ( DataGridViewRow dr in resultGrid.Rows )
            {
                key = GetCellText( dr.Cells[ 0 ] );
                if ( !keys.Contains( key ) && !key.ToLower().Contains( "tourney" ) )
                    keys.Add( key );
            }
            return keys;
        }

        public List<string[]> GetFilteredRows( bool excludeThirty )
        {
            List<string[]> rows = new List<string[]>();
            string[] single;

            foreach ( DataGridViewRow dr in resultGrid.Rows )
            {
                if ( !GetCellText( dr.Cells[ 0 ] ).ToLower().Contains( "cash" ) )
                    continue;
                if ( !excludeThirty && GetCellText( dr.Cells[ 1 ] ).Equals( "30" ) || excludeThirty && !GetCellText( dr.Cells[ 1 ] ).Equals( "30" ) )
                {
                    single = new[]
                    {
                        GetCellText(dr.Cells[4]),
                        GetCellText(dr.Cells[10]),
                        GetCellText(dr.Cells[5]),
                        GetCellText(dr.Cells[2])
                    };
                    if (!ContainsRow(rows, single))
                        rows.Add(single);
                }
            }
            return rows;
        }

        public bool ContainsRow( List<string[]> data, string[] row )
        {
            bool match;
            foreach ( string[] d in data )
            {
                match = true;
                for ( int i = 0 ; i < d.Length ; i++ )
                {
                    if ( !d[ i ].Equals( row[ i ] ) )
                    {
                        match = false;
                        break;
                    }
                }
                if ( match )
                    return true;
            }
            return false;
        }

        public List<string[]> GetRowsByKey( string _key )
        {
            List<string[]> rows = new List<string[]>();
            string[] single;

            foreach ( DataGridViewRow dr in resultGrid.Rows )
            {
                if ( GetCellText( dr.Cells[ 0 ] ).ToLower().Equals( _key.ToLower() ) )
                {
                    single = new[]
                    {
                        GetCellText(dr.Cells[4]),
                        GetCellText(dr.Cells[10]),
                        GetCellText(dr.Cells[5]),
                        GetCellText(dr.Cells[2])
                    };
                    if (!ContainsRow(rows, single))
                        rows.Add(single);
                }
            }
            return rows;
        }

        public string GetCellText(DataGridViewCell cell)
        {
            if (cell.Value == null)
                return null;
            else
                return cell.Value.ToString();
        }

        private void btnXacnhan_Click ( object sender, EventArgs e )
        {
            cancelClose = true;
            SearchDialog mt = new SearchDialog();
            if ( mt.ShowDialog() == DialogResult.OK )
            {
                if ( mt.CashSelected )
                {
                    FilterDialog f1 = new FilterDialog(  );
                    if ( f1.ShowDialog() == DialogResult.OK )
                    {
                        List<string[]> data = GetFilteredRows( !f1.FilterThirty );
                        if ( data.Count > 0 )
                        {
                            ChartForm f2 = new ChartForm( data, true, ( f1.FilterThirty ? "30" : "" ) );
                            f2.Show();
                            Close();
                        }
                        else
                        {
                            this.Focus();
                            MessageBox.Show( "Data not yet", "", MessageBoxButtons.OK, MessageBoxIcon.Information );
                        }
                    }
                }
                else
                {
                    List<string> keys = GetUniqueKeys();
                    if ( keys.Count > 0 )
                    {
                        FileSelectionDialog f2 = new FileSelectionDialog( keys );
                        if ( f2.ShowDialog() == DialogResult.OK )
                        {
                            ChartForm f3 = new ChartForm( GetRowsByKey( f2.SelectedItem ), false, f2.SelectedItem );
                            f3.Show();
                            Close();
                        }
                    }
                    else
                    {
                        this.Focus();
                        MessageBox.Show( "Data not yet", "", MessageBoxButtons.OK, MessageBoxIcon.Information );
                    }
                }
            }
        }

        private void ExportForm_FormClosing( object sender, FormClosingEventArgs e )
        {
            if ( cancelClose )
            { 
                cancelClose=false;
                e.Cancel = true;
            }
        }

        private void btnDeleteRow_Click( object sender, EventArgs e )
        {
            if ( resultGrid.SelectedRows.Count == 0 )
            {
                MessageBox.Show( "Please select a row to delete!", "", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
            else
            {
                if ( MessageBox.Show( "Are you sure ?", "Delete Selected Rows", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
                {
                    foreach ( DataGridViewRow dr in resultGrid.SelectedRows )
                    {
                        resultGrid.Rows.Remove( dr );
                    }

                    ExportToFile();
                }
            }
        }

        protected override void Dispose( bool disposing )
        {
            if ( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new global::CalleDor._5Limit.Properties.PlaceholderResourceManager( typeof( ExportForm ) );
            resultGrid = new DataGridView();
            column1 = new DataGridViewTextBoxColumn();
            column2 = new DataGridViewTextBoxColumn();
            column3 = new DataGridViewTextBoxColumn();
            column4 = new DataGridViewTextBoxColumn();
            column5 = new DataGridViewTextBoxColumn();
            column6 = new DataGridViewTextBoxColumn();
            column7 = new DataGridViewTextBoxColumn();
            column8 = new DataGridViewTextBoxColumn();
            column9 = new DataGridViewTextBoxColumn();
            column10 = new DataGridViewTextBoxColumn();
            column11 = new DataGridViewTextBoxColumn();
            btnDeleteAll = new SelectableButton();
            btnDeleteRow = new SelectableButton();
            btnXacnhan = new SelectableButton();
            btnClose = new SelectableButton();
            ( (ISupportInitialize)resultGrid ).BeginInit();
            this.SuspendLayout();
            // 
            // resultGrid
            // 
            resultGrid.AccessibleRole = AccessibleRole.None;
            resultGrid.AllowUserToAddRows = false;
            resultGrid.AllowUserToDeleteRows = false;
            resultGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            resultGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resultGrid.Columns.AddRange( new DataGridViewColumn[] { column1, column2, column3, column4, column5, column6, column7, column8, column9, column10, column11 } );
            resultGrid.Location = new Point( 12, 12 );
            resultGrid.Name = "resultGrid";
            resultGrid.ReadOnly = true;
            resultGrid.Size = new Size( 762, 241 );
            resultGrid.TabIndex = 0;
            // 
            // column1
            // 
            column1.HeaderText = "Column1";
            column1.Name = "column1";
            column1.ReadOnly = true;
            column1.Width = 150;
            // 
            // column2
            // 
            column2.HeaderText = "Column2";
            column2.Name = "column2";
            column2.ReadOnly = true;
            // 
            // column3
            // 
            column3.HeaderText = "Column3";
            column3.Name = "column3";
            column3.ReadOnly = true;
            // 
            // column4
            // 
            column4.HeaderText = "Column4";
            column4.Name = "column4";
            column4.ReadOnly = true;
            // 
            // column5
            // 
            column5.HeaderText = "Column5";
            column5.Name = "column5";
            column5.ReadOnly = true;
            // 
            // column6
            // 
            column6.HeaderText = "Column6";
            column6.Name = "column6";
            column6.ReadOnly = true;
            // 
            // column7
            // 
            column7.HeaderText = "Column7";
            column7.Name = "column7";
            column7.ReadOnly = true;
            // 
            // column8
            // 
            column8.HeaderText = "Column8";
            column8.Name = "column8";
            column8.ReadOnly = true;
            // 
            // column9
            // 
            column9.HeaderText = "Column9";
            column9.Name = "column9";
            column9.ReadOnly = true;
            column9.Width = 120;
            // 
            // column10
            // 
            column10.HeaderText = "Column10";
            column10.Name = "column10";
            column10.ReadOnly = true;
            // 
            // column11
            // 
            column11.HeaderText = "Column11";
            column11.Name = "column11";
            column11.ReadOnly = true;
            column11.Width = 120;
            // 
            // btnDeleteAll
            // 
            btnDeleteAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnDeleteAll.Font = new Font( "Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0 );
            btnDeleteAll.Location = new Point( 654, 259 );
            btnDeleteAll.Name = "btnDeleteAll";
            btnDeleteAll.Pressed = false;
            btnDeleteAll.Size = new Size( 120, 23 );
            btnDeleteAll.TabIndex = 8;
            btnDeleteAll.Text = "Delete All";
            btnDeleteAll.UseVisualStyleBackColor = true;
            btnDeleteAll.Click += new EventHandler( btnDeleteAll_Click );
            // 
            // btnDeleteRow
            // 
            btnDeleteRow.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnDeleteRow.Font = new Font( "Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0 );
            btnDeleteRow.Location = new Point( 513, 259 );
            btnDeleteRow.Name = "btnDeleteRow";
            btnDeleteRow.Pressed = false;
            btnDeleteRow.Size = new Size( 135, 23 );
            btnDeleteRow.TabIndex = 7;
            btnDeleteRow.Text = "Delete Selected Row";
            btnDeleteRow.UseVisualStyleBackColor = true;
            btnDeleteRow.Click += new EventHandler( btnDeleteRow_Click );
            // 
            // btnXacnhan
            // 
            btnXacnhan.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnXacnhan.DialogResult = DialogResult.OK;
            btnXacnhan.Font = new Font( "Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0 );
            btnXacnhan.Location = new Point( 138, 259 );
            btnXacnhan.Name = "btnXacnhan";
            btnXacnhan.Pressed = false;
            btnXacnhan.Size = new Size( 120, 23 );
            btnXacnhan.TabIndex = 6;
            btnXacnhan.Text = "Confirm";
            btnXacnhan.UseVisualStyleBackColor = true;
            btnXacnhan.Click += new EventHandler( btnXacnhan_Click );
            // 
            // btnClose
            // 
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnClose.DialogResult = DialogResult.OK;
            btnClose.Font = new Font( "Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0 );
            btnClose.Location = new Point( 12, 259 );
            btnClose.Name = "btnClose";
            btnClose.Pressed = false;
            btnClose.Size = new Size( 120, 23 );
            btnClose.TabIndex = 5;
            btnClose.Text = "Close";
            btnClose.UseVisualStyleBackColor = true;
            // 
            // ExportForm
            // 
            this.AutoScaleDimensions = new SizeF( 6f, 13f );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb( 243, 244, 246 );
            this.ClientSize = new Size( 786, 291 );
            this.Controls.Add( btnDeleteAll );
            this.Controls.Add( btnDeleteRow );
            this.Controls.Add( btnXacnhan );
            this.Controls.Add( btnClose );
            this.Controls.Add( resultGrid );
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject( "$this.Icon" );
            this.Name = "ExportForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Limit Table";
            this.Load += new EventHandler( ExportForm_Load );
            this.FormClosing += new FormClosingEventHandler( ExportForm_FormClosing );
            ( (ISupportInitialize)resultGrid ).EndInit();
            this.ResumeLayout( false );
        }
    }
}
