/*
 * Shows records in a read-only grid, with buttons to clear all rows, delete the selected rows,
 * open a chart and close the window. SaveRecords rewrites Mainf.LHfile from this grid and from a
 * paired grid. The paired grid is set through SetGrids, which must run before any save. Lines
 * already in that file that pass a key-based test are kept and written again after the grid rows.
 * The chart path runs FilterDialog, then either ModeDialog or GameSelectDialog, builds four-field
 * rows from the grid and opens ChartForm.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ChartViewing;
using ElbeNex;
using Localization;

namespace RecordExport
{
	internal class RecordListForm : Form
	{
		/// <summary>
		/// Set by the chart click and read by FormClosing, which cancels one close and clears the
		/// flag.
		/// </summary>
		private bool cancelNextClose;

		private DataGridView otherGrid;

		/// <summary>
		/// When true, this form's grid gives the header and is written first; otherwise the grid in
		/// otherGrid comes first.
		/// </summary>
		private bool isPrimaryGrid;

		private IContainer components;

		public DataGridView RecordGrid;

		private ElbeNex.HostControl closeButton;

		private ElbeNex.HostControl chartButton;

		private ElbeNex.HostControl deleteSelectedButton;

		private ElbeNex.HostControl clearAllButton;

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

		public RecordListForm()
		{
			cancelNextClose = false;
			components = null;
			InitializeComponent();
		}

		public void SetGrids(bool e, DataGridView o)
		{
			isPrimaryGrid = e;
			otherGrid = o;
		}

		private void ClearAllButton_Click(object e, EventArgs o)
		{
			if (MessageBox.Show(UmnBl9NowZL9VDBifPl.AkAcWh3SMH(545856), UmnBl9NowZL9VDBifPl.AkAcWh3SMH(545956), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// Removes row 0 until none remain. The save below still writes the paired grid and
				// the kept lines.
				while (RecordGrid.RowCount != 0)
				{
					RecordGrid.Rows.RemoveAt(0);
				}
				SaveRecords();
			}
		}

		public void HideExportButton()
		{
			chartButton.Hide();
		}

		/// <summary>
		/// The file is read, and then overwritten in this order: header, first grid's rows, second
		/// grid's rows, kept lines.
		/// </summary>
		public void SaveRecords()
		{
			DataGridView e;
			DataGridView o;
			if (isPrimaryGrid)
			{
				e = RecordGrid;
				o = otherGrid;
			}
			else
			{
				e = otherGrid;
				o = RecordGrid;
			}
			List<string> list = new List<string>();
			if (File.Exists(Mainf.LHfile))
			{
				StreamReader streamReader = new StreamReader(Mainf.LHfile);
				string text;
				while ((text = streamReader.ReadLine()) != null)
				{
					// Keeps lines that contain one marker but not the prefix built from the
					// current license key (with one substring replaced in the key). These are the
					// same kind of prefix that each row below is given.
					if (text.Contains(UmnBl9NowZL9VDBifPl.AkAcWh3SMH(545998)) && !text.Contains(UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546020) + Registration.RegistrationState.GetLicenseKey().Replace(UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546042), UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546048))))
					{
						list.Add(text);
					}
				}
				// The reader is closed before the writer opens the same path for overwrite.
				streamReader.Close();
			}
			StreamWriter streamWriter = new StreamWriter(Mainf.LHfile);
			string value = "";
			for (int i = 0; i < e.ColumnCount; i++)
			{
				value += e.Columns[i].HeaderText.ToString();
				value += UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546054);
			}
			// Drops the last character to remove the trailing separator. With zero columns, value
			// is empty and Substring(0, -1) throws.
			value = value.Substring(0, value.Length - 1);
			streamWriter.WriteLine(value);
			string text2 = "";
			for (int i = 0; i < e.RowCount; i++)
			{
				text2 = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546060) + Registration.RegistrationState.GetLicenseKey().Replace(UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546082), UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546088)) + UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546094);
				for (int j = 0; j < e.ColumnCount; j++)
				{
					// A null cell adds nothing but still gets a separator, so fields stay in
					// column order.
					if (e.Rows[i].Cells[j].Value != null)
					{
						string value2 = e.Rows[i].Cells[j].Value.ToString();
						if (e.Rows[i].Cells[j].Value is DateTime)
						{
							// DateTime values go through FormatTimestamp rather than ToString.
							text2 += Utilities.DateTextHelpers.FormatTimestamp((DateTime)e.Rows[i].Cells[j].Value);
						}
						else
						{
							text2 += value2;
						}
					}
					text2 += UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546100);
				}
				text2 = text2.Substring(0, text2.Length - 1);
				streamWriter.WriteLine(text2);
			}
			// The second grid uses its own column count but shares the header written above.
			for (int i = 0; i < o.RowCount; i++)
			{
				text2 = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546106) + Registration.RegistrationState.GetLicenseKey().Replace(UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546130), UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546136)) + UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546142);
				for (int j = 0; j < o.ColumnCount; j++)
				{
					if (o.Rows[i].Cells[j].Value != null)
					{
						string value2 = o.Rows[i].Cells[j].Value.ToString();
						if (o.Rows[i].Cells[j].Value is DateTime)
						{
							text2 += Utilities.DateTextHelpers.FormatTimestamp((DateTime)o.Rows[i].Cells[j].Value);
						}
						else
						{
							text2 += value2;
						}
					}
					text2 += UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546148);
				}
				text2 = text2.Substring(0, text2.Length - 1);
				streamWriter.WriteLine(text2);
			}
			foreach (string item in list)
			{
				text2 = item;
				streamWriter.WriteLine(text2);
			}
			streamWriter.Close();
		}

		private void RecordListForm_Load(object e, EventArgs o)
		{
		}

		/// <summary>
		/// Collects first-column texts without duplicates, comparing case-sensitively, and skips
		/// names whose lowercase form contains a marker. A null first cell makes text null, and
		/// ToLower then throws.
		/// </summary>
		public List<string> GetDistinctNames()
		{
			List<string> list = new List<string>();
			foreach (DataGridViewRow item in RecordGrid.Rows)
			{
				string text = GetCellText(item.Cells[0]);
				if (!list.Contains(text) && !text.ToLower().Contains(UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546154)))
				{
					list.Add(text);
				}
			}
			return list;
		}

		/// <summary>
		/// Only rows whose first cell contains a marker are used. With e false the second cell must
		/// equal one value; with e true it must not equal another. Each kept row becomes {col4,
		/// col10, col5, col2}, and exact duplicates are skipped.
		/// </summary>
		public List<string[]> GetFilteredRows(bool e)
		{
			List<string[]> list = new List<string[]>();
			foreach (DataGridViewRow item in RecordGrid.Rows)
			{
				if (!GetCellText(item.Cells[0]).ToLower().Contains(UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546168)))
				{
					continue;
				}
				if ((!e && GetCellText(item.Cells[1]).Equals(UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546182))) || (e && !GetCellText(item.Cells[1]).Equals(UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546200))))
				{
					string[] array = new string[4]
					{
						GetCellText(item.Cells[4]),
						GetCellText(item.Cells[10]),
						GetCellText(item.Cells[5]),
						GetCellText(item.Cells[2])
					};
					if (!ContainsRow(list, array))
					{
						list.Add(array);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Compares field by field with ordinal string equality, where nulls count as equal. For
		/// example, {"a", null} matches {"a", null} but not {"A", null}. The row e must be at least
		/// as long as each stored row.
		/// </summary>
		public bool ContainsRow(List<string[]> data, string[] e)
		{
			foreach (string[] item in data)
			{
				bool flag = true;
				for (int i = 0; i < item.Length; i++)
				{
					if (!string.Equals(item[i], e[i]))
					{
						flag = false;
						break;
					}
				}
				if (flag)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Matches the first cell against e without regard to case, by lowercasing both sides, and
		/// returns the same four-field shape as GetFilteredRows.
		/// </summary>
		public List<string[]> GetRowsByName(string e)
		{
			List<string[]> list = new List<string[]>();
			foreach (DataGridViewRow item in RecordGrid.Rows)
			{
				if (GetCellText(item.Cells[0]).ToLower().Equals(e.ToLower()))
				{
					string[] array = new string[4]
					{
						GetCellText(item.Cells[4]),
						GetCellText(item.Cells[10]),
						GetCellText(item.Cells[5]),
						GetCellText(item.Cells[2])
					};
					if (!ContainsRow(list, array))
					{
						list.Add(array);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Returns null for an empty cell instead of an empty string, so callers that call string
		/// methods on the result can throw.
		/// </summary>
		public string GetCellText(DataGridViewCell e)
		{
			if (e.Value == null)
			{
				return null;
			}
			return e.Value.ToString();
		}

		private void ChartButton_Click(object e, EventArgs o)
		{
			// Raised before any dialog, so the first close of this form after the click is
			// cancelled, whichever close that is.
			cancelNextClose = true;
			FilterDialog filterDialog = new FilterDialog();
			if (filterDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			ModeDialog modeDialog;
			List<string[]> list;
			ChartForm chartForm;
			if (filterDialog.ByMode)
			{
				modeDialog = new ModeDialog(false);
				if (modeDialog.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				// The mode dialog's filter is passed negated.
				list = GetFilteredRows(!modeDialog.filter);
				if (list.Count > 0)
				{
					chartForm = new ChartForm(list, true, modeDialog.filter ? UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546218) : "");
					chartForm.Show();
					Close();
				}
				else
				{
					// Focus is taken back before the error box, which is shown when no row
					// matched.
					base.Focus();
					MessageBox.Show(UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546230), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				return;
			}
			// The by-name path first offers the distinct first-column names to pick from.
			List<string> list2 = GetDistinctNames();
			if (list2.Count > 0)
			{
				GameSelectDialog gameSelectDialog = new GameSelectDialog(list2);
				if (gameSelectDialog.ShowDialog() == DialogResult.OK)
				{
					chartForm = new ChartForm(GetRowsByName(gameSelectDialog.SelectedName), false, gameSelectDialog.SelectedName);
					chartForm.Show();
					Close();
				}
			}
			else
			{
				base.Focus();
				MessageBox.Show(UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546266), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Cancels exactly one close when the flag is set.
		/// </summary>
		private void RecordListForm_FormClosing(object e, FormClosingEventArgs o)
		{
			if (cancelNextClose)
			{
				cancelNextClose = false;
				o.Cancel = true;
			}
		}

		private void DeleteSelectedButton_Click(object e, EventArgs o)
		{
			// Deleting with nothing selected shows a message and does not touch the file.
			if (RecordGrid.SelectedRows.Count == 0)
			{
				MessageBox.Show(UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546302), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else if (MessageBox.Show(UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546346), UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546456), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				foreach (DataGridViewRow selectedRow in RecordGrid.SelectedRows)
				{
					RecordGrid.Rows.Remove(selectedRow);
				}
				// Saves only after all selected rows are gone.
				SaveRecords();
			}
		}

		private void RecordGrid_CellContentClick(object e, DataGridViewCellEventArgs o)
		{
		}

		/// <summary>
		/// Disposes the designer container only when disposing is true.
		/// </summary>
		protected override void Dispose(bool e)
		{
			if (e && components != null)
			{
				components.Dispose();
			}
			base.Dispose(e);
		}

		/// <summary>
		/// Columns are added in order, column1 to column11, so Cells[0] to Cells[10] in the getters
		/// refer to them. Reordering these columns changes what the charts and the saved file hold.
		/// </summary>
		private void InitializeComponent()
		{
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(RecordListForm));
			RecordGrid = new DataGridView();
			clearAllButton = new ElbeNex.HostControl();
			deleteSelectedButton = new ElbeNex.HostControl();
			chartButton = new ElbeNex.HostControl();
			closeButton = new ElbeNex.HostControl();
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
			((ISupportInitialize)RecordGrid).BeginInit();
			SuspendLayout();
			RecordGrid.AccessibleRole = AccessibleRole.None;
			RecordGrid.AllowUserToAddRows = false;
			RecordGrid.AllowUserToDeleteRows = false;
			RecordGrid.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			RecordGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			RecordGrid.Columns.AddRange(column1, column2, column3, column4, column5, column6, column7, column8, column9, column10, column11);
			RecordGrid.Location = new Point(12, 12);
			RecordGrid.Name = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546498);
			RecordGrid.ReadOnly = true;
			RecordGrid.Size = new Size(762, 241);
			RecordGrid.TabIndex = 0;
			RecordGrid.CellContentClick += RecordGrid_CellContentClick;
			clearAllButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			clearAllButton.Font = new Font(UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546528), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			clearAllButton.Location = new Point(654, 259);
			clearAllButton.Name = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546572);
			clearAllButton.On = false;
			clearAllButton.Size = new Size(120, 23);
			clearAllButton.TabIndex = 8;
			clearAllButton.Text = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546602);
			clearAllButton.UseVisualStyleBackColor = true;
			clearAllButton.Click += ClearAllButton_Click;
			deleteSelectedButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			deleteSelectedButton.Font = new Font(UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546632), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			deleteSelectedButton.Location = new Point(513, 259);
			deleteSelectedButton.Name = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546676);
			deleteSelectedButton.On = false;
			deleteSelectedButton.Size = new Size(135, 23);
			deleteSelectedButton.TabIndex = 7;
			deleteSelectedButton.Text = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546708);
			deleteSelectedButton.UseVisualStyleBackColor = true;
			deleteSelectedButton.Click += DeleteSelectedButton_Click;
			chartButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			chartButton.DialogResult = DialogResult.OK;
			chartButton.Font = new Font(UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546756), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			chartButton.Location = new Point(138, 259);
			chartButton.Name = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546800);
			chartButton.On = false;
			chartButton.Size = new Size(120, 23);
			chartButton.TabIndex = 6;
			chartButton.Text = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546816);
			chartButton.UseVisualStyleBackColor = true;
			chartButton.Click += ChartButton_Click;
			closeButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			closeButton.DialogResult = DialogResult.OK;
			closeButton.Font = new Font(UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546840), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			closeButton.Location = new Point(12, 259);
			closeButton.Name = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546884);
			closeButton.On = false;
			closeButton.Size = new Size(120, 23);
			closeButton.TabIndex = 5;
			closeButton.Text = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546896);
			closeButton.UseVisualStyleBackColor = true;
			column1.HeaderText = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546904);
			column1.Name = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546950);
			column1.ReadOnly = true;
			column1.Width = 150;
			column2.HeaderText = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546964);
			column2.Name = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(546986);
			column2.ReadOnly = true;
			column3.HeaderText = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(547000);
			column3.Name = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(547014);
			column3.ReadOnly = true;
			column4.HeaderText = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(547030);
			column4.Name = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(547036);
			column4.ReadOnly = true;
			column5.HeaderText = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(547054);
			column5.Name = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(547070);
			column5.ReadOnly = true;
			dataGridViewCellStyle.Format = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(547086);
			dataGridViewCellStyle.NullValue = null;
			column6.DefaultCellStyle = dataGridViewCellStyle;
			column6.HeaderText = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(547092);
			column6.Name = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(547104);
			column6.ReadOnly = true;
			dataGridViewCellStyle2.Format = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(547118);
			dataGridViewCellStyle2.NullValue = null;
			column7.DefaultCellStyle = dataGridViewCellStyle2;
			column7.HeaderText = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(547124);
			column7.Name = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(547136);
			column7.ReadOnly = true;
			column8.HeaderText = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(547150);
			column8.Name = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(547164);
			column8.ReadOnly = true;
			column9.HeaderText = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(547180);
			column9.Name = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(547214);
			column9.ReadOnly = true;
			column9.Width = 120;
			column10.HeaderText = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(547248);
			column10.Name = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(547262);
			column10.ReadOnly = true;
			column11.HeaderText = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(547278);
			column11.Name = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(547308);
			column11.ReadOnly = true;
			column11.Width = 120;
			base.AutoScaleMode = AutoScaleMode.None;
			BackColor = Color.FromArgb(243, 244, 246);
			base.ClientSize = new Size(786, 291);
			Controls.Add(clearAllButton);
			Controls.Add(deleteSelectedButton);
			Controls.Add(chartButton);
			Controls.Add(closeButton);
			Controls.Add(RecordGrid);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.Icon = (Icon)componentResourceManager.GetObject(UmnBl9NowZL9VDBifPl.AkAcWh3SMH(547338));
			base.Name = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(547362);
			base.StartPosition = FormStartPosition.CenterParent;
			Text = UmnBl9NowZL9VDBifPl.AkAcWh3SMH(547388);
			base.Load += RecordListForm_Load;
			base.FormClosing += RecordListForm_FormClosing;
			((ISupportInitialize)RecordGrid).EndInit();
			ResumeLayout(false);
		}
	}
}
