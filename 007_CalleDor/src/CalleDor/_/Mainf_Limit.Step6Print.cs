using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace CalleDor._
{
	// Members the other partial files call or wire that were not in them.
	public partial class Mainf_Limit : UserControl
	{
		// Folder and bare name of the history file (LHfile), split in InitializeZalvoTra.
		private string DirName;
		private string FileName;

		/// <summary>Step 6's filter combo changed: loads that filter's movie (filterNo = combo index) and refreshes the filter grid.</summary>
		private void OnFilterTextChanged(object sender, EventArgs e)
		{
			if (filterComboBox.SelectedIndex < 0) return;
			LoadMovie(null, moviePaths[5], 6, filterComboBox.SelectedIndex);
			RefreshStep6Grid();
		}

		/// <summary>Builds step 6's summary grid: three rows, each with the label its pass/fail painting reads (summaryGrid.Tag).</summary>
		private void InitStep6Grid()
		{
			summaryGrid.Rows.Clear();
			List<Label> labels = new List<Label>();
			foreach (RadioButton option in new[] { radioButtonFirst, radioButtonSecond, radioButtonThird })
			{
				summaryGrid.Rows.Add(option.Text, "");
				labels.Add(new Label());
			}
			summaryGrid.Tag = labels;
		}

		/// <summary>Step 6 starts on the first board option.</summary>
		private void InitializeSixStepOptimisationParValues()
		{
			radioButtonFirst.Checked = true;
		}

		/// <summary>
		/// Shows, for the filter chosen in the combo, the results grid's row of the same name: its value
		/// (column 1) in the summary row of the checked board option, the other rows emptied.
		/// </summary>
		private void RefreshStep6Grid()
		{
			List<Label> labels = summaryGrid.Tag as List<Label>;
			if (labels == null) return;
			string value = "";
			foreach (DataGridViewRow row in ResultsGrid.Rows)
				if (row.Cells[0].Value != null && row.Cells[0].Value.ToString() == filterComboBox.Text && row.Cells[1].Value != null)
					value = row.Cells[1].Value.ToString();
			RadioButton[] options = { radioButtonFirst, radioButtonSecond, radioButtonThird };
			for (int i = 0; i < options.Length; i++)
			{
				labels[i].Text = options[i].Checked ? value : "";
				summaryGrid.Rows[i].Cells[1].Value = labels[i].Text;
			}
			summaryGrid.Show();
		}

		// The three view buttons (SC/WH, DISPLAY, P/U CARDS) and the grid's Find item are wired in the
		// designer, but what they did is nowhere in the code.
		private void OnViewButtonClick(object sender, EventArgs e) { }

		private void OnFindMenuClick(object sender, EventArgs e) { }

		/// <summary>Prints the results grid's visible text columns, one line per row, continuing on new pages (indexA = next row).</summary>
		private void OnPrintPage(object sender, PrintPageEventArgs e)
		{
			float scale = indexB > 0 ? Math.Min(1f, e.MarginBounds.Width / (float)indexB) : 1f;
			int top = e.MarginBounds.Top, rowHeight = Font.Height + 6;
			for (; indexA < ResultsGrid.Rows.Count && top + rowHeight <= e.MarginBounds.Bottom; indexA++, top += rowHeight)
			{
				float left = e.MarginBounds.Left;
				foreach (DataGridViewColumn column in ResultsGrid.Columns)
				{
					if (!column.Visible || column is DataGridViewImageColumn) continue;
					RectangleF cell = new RectangleF(left, top, column.Width * scale, rowHeight);
					e.Graphics.DrawRectangle(Pens.Gray, cell.X, cell.Y, cell.Width, cell.Height);
					object value = ResultsGrid.Rows[indexA].Cells[column.Index].Value;
					e.Graphics.DrawString(value == null ? "" : value.ToString(), Font, Brushes.Black, cell, printFormat);
					left += cell.Width;
				}
			}
			e.HasMorePages = indexA < ResultsGrid.Rows.Count;
		}
	}

	/// <summary>Checks that the settings files the control reads are in place, and says which are missing.</summary>
	internal static class SelfTest
	{
		public static void Run()
		{
			string[] files = { System.IO.Path.Combine(AppConfiguration.AppSettings.AppDirectory, "LbConfig.xml"), AppConfiguration.AppSettings.ConfigFilePath, AppConfiguration.AppSettings.ManifestFilePath };
			List<string> missing = new List<string>();
			foreach (string file in files)
				if (!System.IO.File.Exists(file)) missing.Add(file);
			MessageBox.Show(missing.Count == 0 ? "All settings files found." : "Missing: " + string.Join(", ", missing.ToArray()), "ZalvoTra");
		}
	}
}
