/*
 * Scores values against ranges, opens links, loads the LHfile file into two grids, and builds and
 * fills a details grid of labels for the Mainf control. BuildResultsGrid fills the options list
 * and lays three labels over each caption row, keeping them in detailsGrid.Tag. RefreshSelection
 * and GenerateAllReports later read that list and call ShowResults for the chosen option, so
 * BuildResultsGrid must run first. Link handlers go through Open and OpenInBrowser, which either
 * hand a URL to the shell or show it in a new BrowserForm.
 */
namespace CalleDor._
{

	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;
	using AFy9ypRxdhDHY81lq77;

	public partial class Mainf : UserControl
	{
		/// <summary>
		/// Picks low or high as the partner value by comparing first and second, then averages it
		/// with score to one decimal. From score 9 upward, fallback is used instead. Example: first
		/// 1, second 2, low 6, score 7 gives 0.5*(7+6)=6.5; score 9 with fallback 8 gives 8.5.
		/// </summary>
		internal static float ComputeRoundedAverage(float fallback, float high, float low, int score, float first, float middle, float second)
		{
			float bound = ((first <= second) ? low : high);

			return (((score)<( 9)) ? ((float) Math.Round((0.5 * (double)(score + bound)), 1)) : ((float) Math.Round((0.5 * (double)(score + fallback)), 1)));
		}
		/// <summary>
		/// Maps value to a score from 1 to 10. It gives 10 inside the inclusive [lower, upper]
		/// range. Otherwise it gives 10 minus the number of compounding percentage bands needed to
		/// reach value, capped at band 9. steps holds the upward percentage before one looked-up
		/// marker and the downward percentage after another.
		/// </summary>
		internal static int ScoreDeviation(float value, float upper, float lower, string steps)
		{
			float percent;
			// Stays 0 only when value fails all three comparisons, as NaN does.
			int score = 0;
			int i;

			if (value <= upper & value >= lower)
			{
				score = 10;
			}
			else
			{
				float threshold;
				float factor;
				int step;

				if (value > upper)
				{
					// If the marker is absent, IndexOf returns -1 and Substring throws
					// ArgumentOutOfRangeException.
					percent = (float) Convert.ToDouble(steps.Substring(0, steps.IndexOf(StringLookup.StringTable.FYqtlkQS2E(255876))));

					threshold = upper;
					factor= 1f + 0.01f * percent;
					step = 0;

					// Band i spans (upper*factor^(i-1), upper*factor^i], and the loop stops at the
					// first band holding value; if none does, step ends at 9. Example: upper 100,
					// percent 10, value 115 misses (100,110] and lands in (110,121], so step is 2
					// and the score is 8.
					for (i = 1; i <= 9; i++)
					{
						step = i;
						if (value > threshold & value <= upper * Math.Pow(factor, (double)i))
						{
							break;
						}
						threshold = (float) Math.Pow(factor, (double)i)*upper;
					}

					if (step > 9)
					{
						score = 1;
					}
					else
					{
						score = 10 - step;
					}
				}
				else if (value < lower)
				{
					// Skips one character past the marker; when the marker is absent, IndexOf+1 is
					// 0 and the whole string is parsed.
					percent = (float) Convert.ToDouble(steps.Substring(steps.IndexOf(StringLookup.StringTable.FYqtlkQS2E(255882)) + 1));

					threshold = lower;
					factor= 1f - 0.01f * percent;
					step = 0;

					// Mirrors the upper case with a shrinking factor, so band i spans
					// [lower*factor^i, lower*factor^(i-1)). Example: lower 50, percent 10, value
					// 44 misses [45,50) and falls in [40.5,45), so step is 2 and the score is 8.
					for (i = 1; i <= 9; i++)
					{
						step = i;
						if (value < threshold & value >= lower * Math.Pow(factor, (double)i))
						{
							break;
						}
						threshold = lower * (float) Math.Pow(factor, (double)i);
					}

					if (step > 9)
					{
						score = 1;
					}
					else
					{
						score = 10 - step;
					}
				}
			}

			return score;
		}

		#region "Event handlers"
		/// <summary>
		/// Prepends a looked-up prefix to path and opens the result through Open.
		/// </summary>
		internal void OpenRelativeLink(string path)
		{
			string url = StringLookup.StringTable.FYqtlkQS2E(255888) + path;
			Open(url);
		}
		/// <summary>
		/// Passes false for normalWindow, so a page opened by navigation is shown maximized.
		/// </summary>
		internal static void Open(string url)
		{
			OpenInBrowser(url, false);
		}
		/// <summary>
		/// There are three routes. A URL equal to one looked-up value goes to Process.Start and the
		/// shell. A URL containing a looked-up marker is loaded with LoadPage. Anything else is
		/// navigated to in a new BrowserForm. Each form-building route replaces BrowserWindow,
		/// which holds only the latest form.
		/// </summary>
		internal static void OpenInBrowser(string url, bool normalWindow)
		{
			if (url.Equals(StringLookup.StringTable.FYqtlkQS2E(256022)))
			{
				Process.Start(url);
			}
			else
			{
				string address = "";

				if (!(url.IndexOf(StringLookup.StringTable.FYqtlkQS2E(256182)) == -1))
				{
					address = StringLookup.StringTable.FYqtlkQS2E(256192) + url;

					BrowserWindow = new BrowserForm();
					BrowserWindow.Show();
					BrowserWindow.LoadPage(url, null, true);
				}
				else
				{
					address = url;

					if (normalWindow)
					{
						BrowserWindow = new BrowserForm();
						BrowserWindow.Browser.Navigate(address);
						BrowserWindow.Show();
					}
					else
					{
						BrowserWindow = new BrowserForm();
						BrowserWindow.Browser.Navigate(address);
						BrowserWindow.Show();
						BrowserWindow.WindowState = FormWindowState.Maximized;
					}
				}
			}
		}
		private void OnHelpLinkClick(object sender, EventArgs e)
		{
			string link = helpLink.Tag.ToString();

			// Convert.ToInt32 of the bool is 1 or 0, so this is only the contains test that sends
			// marked paths to OpenRelativeLink.
			if (Convert.ToInt32(!(link.IndexOf(StringLookup.StringTable.FYqtlkQS2E(256326)) == -1)) != 0)
				OpenRelativeLink(link);
			else
				Open(link);
		}
		/// <summary>
		/// The dialog is kept in activeAboutDialog and shown modally; its result changes nothing
		/// here.
		/// </summary>
		private void OnSettingsClick(object sender, EventArgs e)
		{
			activeAboutDialog = new CalleDor.AboutDialogs.AboutDialog();

			if (activeAboutDialog.ShowDialog() == DialogResult.OK)
			{
				return;
			}
		}
		#endregion
		#region "Methods"
		/// <summary>
		/// Clears both grids first, so a missing file leaves them empty. The first line is skipped
		/// as a header. Each later line is split on commas with no quote handling, cleaned,
		/// filtered by its first field and typed, then added to the grid its prefix selects.
		/// </summary>
		internal static void LoadReport()
		{
			Scheduler.Clock.Window.Grid.Rows.Clear();
			PreviewSurface.Reporter.ReportWindow.Grid.Rows.Clear();

			if (File.Exists(LHfile))
			{
				StreamReader reader = new StreamReader(LHfile);
				reader.ReadLine();

				string line;
				List<string> fields;

				while ((line = reader.ReadLine()) != null)
				{
					fields = new List<string>();

					string row = line;
					// Rows with this prefix go to the Scheduler grid, others to the PreviewSurface
					// report grid.
					bool isStatsRow = row.StartsWith(StringLookup.StringTable.FYqtlkQS2E(256336));
					char[] separators = new[] { ',' };
					string[] strArray = row.Split(separators);

					for (int i = 0; i <= strArray.Length - 1; i++)
					{
						strArray[i] = strArray[i].Replace(StringLookup.StringTable.FYqtlkQS2E(256342), "").Replace(StringLookup.StringTable.FYqtlkQS2E(256348), StringLookup.StringTable.FYqtlkQS2E(256374));
						// A first field without the first looked-up prefix is kept as data. One
						// with that prefix must also start with the second prefix plus the
						// adjusted player query, or the whole line is dropped. If it matches, the
						// first field is discarded and only later fields are kept.
						if (i == 0 && !strArray[0].StartsWith(StringLookup.StringTable.FYqtlkQS2E(256398)))
						{
							fields.Add(strArray[i]);
						}
						else
						{
							if (i == 0 && !strArray[0].StartsWith(StringLookup.StringTable.FYqtlkQS2E(256420) + LicenseState.LicenseManager.GetPlayerQuery().Replace(StringLookup.StringTable.FYqtlkQS2E(256442), StringLookup.StringTable.FYqtlkQS2E(256448))))
							{
								fields = null;
								break;
							}

							if (i != 0)
							{
								fields.Add(strArray[i]);
							}
						}
					}

					if (fields != null)
					{
						List<object> values = new List<object>();

						foreach (string field in fields)
						{
							double number = 0;
							DateTime when = DateTime.MinValue;
							// A numeric field stays a double even if it could read as a date; both
							// parses use the current culture.
							if (double.TryParse(field, out number))
								values.Add(number);
							else if (DateTime.TryParse(field, out when))
								values.Add(when);
							else
							values.Add(field);
						}

						// Rows are added only when the two expected columns parsed as dates; a
						// line with too few fields throws ArgumentOutOfRangeException here.
						if (isStatsRow)
						{
							if (values[14] is DateTime && values[15] is DateTime)
								Scheduler.Clock.Window.Grid.Rows.Add(values.ToArray());
						}
						else
						{
							if (values[5] is DateTime && values[6] is DateTime)
								PreviewSurface.Reporter.ReportWindow.Grid.Rows.Add(values.ToArray());
						}
					}
				}

				reader.Close();

				// Sorting both grids descending by a looked-up column makes the file's line order
				// irrelevant to what is shown.
				PreviewSurface.Reporter.ReportWindow.Grid.Sort(PreviewSurface.Reporter.ReportWindow.Grid.Columns[StringLookup.StringTable.FYqtlkQS2E(256454)], System.ComponentModel.ListSortDirection.Descending);
				Scheduler.Clock.Window.Grid.Sort(Scheduler.Clock.Window.Grid.Columns[StringLookup.StringTable.FYqtlkQS2E(256468)], System.ComponentModel.ListSortDirection.Descending);
			}
		}
		public void CloseZalvoTra()
		{
			PreviewSurface.Reporter.ReportWindow.Close();
		}
		/// <summary>
		/// Throws ArgumentOutOfRangeException when index is outside the options list.
		/// </summary>
		internal string GetOptionName(int index)
		{
			return optionsComboBox.Items[index].ToString();
		}
		/// <summary>
		/// Each link button's Tag is a 1-based index into linkUrls, so Tag "1" opens linkUrls[0].
		/// </summary>
		private void OnLinkButtonClick(object sender, EventArgs e)
		{
			int index = Convert.ToInt16(((Button)sender).Tag.ToString());
			Open(linkUrls[index - 1]);
		}
		/// <summary>
		/// Runs on the BackgroundWorker thread. Files are written only for a registered license,
		/// and any exception goes to the error reporter instead of failing the worker.
		/// </summary>
		private void OnBackgroundWork(object sender, DoWorkEventArgs e)
		{
			if (LicenseState.LicenseManager.Registered)
			{
				try
				{
					PatchToolkit.PatchResources.WriteMissingFiles();
				}
				catch (Exception ex)
				{
					Diagnostics2.ErrorReporter.Handle(ex);
				}
			}
		}
		/// <summary>
		/// Appends LoadedPages without clearing the options list, so repeated calls repeat items.
		/// It then replaces the grid rows with eight caption rows. Failures are reported, not
		/// rethrown, so a partial grid may remain.
		/// </summary>
		internal void BuildResultsGrid()
		{
			List<Label[]> labelRows;
			string[] captions;
			int totalHeight;
			Label nameLabel;
			Label firstValueLabel;
			Label secondValueLabel;

			foreach (string page in LoadedPages)
			{
				optionsComboBox.Items.Add(page);
			}
			Logger.Log(StringLookup.StringTable.FYqtlkQS2E(256482));
			try
			{
				detailsGrid.Rows.Clear();
				labelRows = new List<Label[]>();
				captions = new[] { StringLookup.StringTable.FYqtlkQS2E(256522), StringLookup.StringTable.FYqtlkQS2E(256536), StringLookup.StringTable.FYqtlkQS2E(256542), StringLookup.StringTable.FYqtlkQS2E(256558), StringLookup.StringTable.FYqtlkQS2E(256572), StringLookup.StringTable.FYqtlkQS2E(256584), StringLookup.StringTable.FYqtlkQS2E(256598), StringLookup.StringTable.FYqtlkQS2E(256612) };
				totalHeight = 0;

				foreach (string caption in captions)
				{
					int rowIndex = detailsGrid.Rows.Add(caption);
					// totalHeight is the bottom of the row just added, so subtracting its height
					// gives its top.
					totalHeight = totalHeight + detailsGrid.Rows[rowIndex].Height;
					nameLabel = new Label();
					firstValueLabel = new Label();
					secondValueLabel = new Label();
					nameLabel.Text = caption;
					nameLabel.AutoSize = false;
					firstValueLabel.AutoSize = false;
					secondValueLabel.AutoSize = false;
					firstValueLabel.Text = StringLookup.StringTable.FYqtlkQS2E(256624);
					secondValueLabel.Text = StringLookup.StringTable.FYqtlkQS2E(256630);
					nameLabel.BackColor = Color.Transparent;
					firstValueLabel.BackColor = Color.Transparent;
					secondValueLabel.BackColor = Color.Transparent;
					nameLabel.Font = fontTemplate.Font;
					firstValueLabel.Font = nameLabel.Font;
					secondValueLabel.Font = nameLabel.Font;
					// Labels are 4 pixels shorter than the cell and start 4 pixels below the row
					// top, at x 1, 73 and 142. Example: with 22-pixel rows, the second row's
					// labels sit at y 26 with height 18.
					nameLabel.Size = new Size(55, detailsGrid.Rows[rowIndex].Cells[0].Size.Height - 4);
					firstValueLabel.Size = new Size(62, detailsGrid.Rows[rowIndex].Cells[0].Size.Height - 4);
					secondValueLabel.Size = new Size(60, detailsGrid.Rows[rowIndex].Cells[0].Size.Height - 4);
					nameLabel.Location = new Point(1, totalHeight - detailsGrid.Rows[rowIndex].Height + 4);
					firstValueLabel.Location = new Point(73, totalHeight - detailsGrid.Rows[rowIndex].Height + 4);
					secondValueLabel.Location = new Point(142, totalHeight - detailsGrid.Rows[rowIndex].Height + 4);
					nameLabel.TextAlign = ContentAlignment.MiddleLeft;
					firstValueLabel.TextAlign = ContentAlignment.MiddleCenter;
					secondValueLabel.TextAlign = ContentAlignment.MiddleCenter;
					detailsGrid.Controls.Add(nameLabel);
					detailsGrid.Controls.Add(firstValueLabel);
					detailsGrid.Controls.Add(secondValueLabel);

					// Indexes 0 and 1 must be the value labels, since RefreshSelection and
					// GenerateAllReports reset those two.
					Label[] labels = { firstValueLabel, secondValueLabel, nameLabel };

					labelRows.Add(labels);
				}

				detailsGrid.Tag = labelRows;
				detailsGrid.Height = totalHeight + 3;
			}
			catch (Exception ex)
			{
				Diagnostics2.ErrorReporter.Report(ex, StringLookup.StringTable.FYqtlkQS2E(256636));
			}
		}
		/// <summary>
		/// Option 0 is left untouched. One drive value resets the value labels and hides
		/// reportService; any other runs ShowResults for the selected option.
		/// </summary>
		private void RefreshSelection()
		{
			int selected = optionsComboBox.SelectedIndex;
			if (selected == 0) return;
			List<Label[]> labelRows = detailsGrid.Tag as List<Label[]>;
			bool first;

			if (driveComboBox.Text.Equals(StringLookup.StringTable.FYqtlkQS2E(256666)))
			{
				foreach (Label[] labels in labelRows)
				{
					labels[0].Text = StringLookup.StringTable.FYqtlkQS2E(256676);
					labels[1].Text = StringLookup.StringTable.FYqtlkQS2E(256682);
				}
				reportService.Hide();
			}
			else
			{
				Cursor = Cursors.WaitCursor;
				// Comparisons ignore case. With the third value, exactly one of the two flags
				// below is set, chosen by fileScanner.IsHero.
				first = driveComboBox.Text.ToLower().Equals(StringLookup.StringTable.FYqtlkQS2E(256688));
				bool second = driveComboBox.Text.ToLower().Equals(StringLookup.StringTable.FYqtlkQS2E(256702));
				bool both = driveComboBox.Text.ToLower().Equals(StringLookup.StringTable.FYqtlkQS2E(256724));
				// && binds tighter than ||, so the seventh argument is second || (both &&
				// !IsHero).
				ShowResults(false, fileScanner, reportSettings.PeriodName, selected, first || (both && fileScanner.IsHero), reportSettings.Tables, second || both && !fileScanner.IsHero, reportSettings.UseDateRange, reportSettings.StartDate, reportSettings.EndDate);
			}
		}
		#endregion

		#region "Extended methods"
		/// <summary>
		/// Runs ShowResults for every option from index 1 upward, then returns to option 0 and
		/// resets and hides the details grid and reportService. Here the seventh ShowResults
		/// argument is always the opposite of first.
		/// </summary>
		internal void GenerateAllReports(ReportFilter filter, string range, bool first, bool second, bool third, DateTime from, DateTime to)
		{
			detailsGrid.Show();
			// Detached so that setting SelectedIndex in the loop does not fire OnReportSelected.
			// Index 0 is restored before reattaching, so that reset fires no event either.
			optionsComboBox.SelectedIndexChanged -= new EventHandler(OnReportSelected);
			int index;
			var loopTo = optionsComboBox.Items.Count - 1;
			for (index = 1; index <= loopTo; index++)
			{
				optionsComboBox.SelectedIndex = index;
				Config.AppSettings.ActivityLog.Write(StringLookup.StringTable.FYqtlkQS2E(256750) + optionsComboBox.Items[index].ToString() + StringLookup.StringTable.FYqtlkQS2E(256808));
				ShowResults(true, filter, range, index, first, second, !first, third, from, to);
			}
			optionsComboBox.SelectedIndex = 0;
			optionsComboBox.SelectedIndexChanged += new EventHandler(OnReportSelected);
			List<Label[]> labelRows = detailsGrid.Tag as List<Label[]>;

			foreach (Label[] labels in labelRows)
			{
				labels[0].Text = StringLookup.StringTable.FYqtlkQS2E(256814);
				labels[1].Text = StringLookup.StringTable.FYqtlkQS2E(256820);
			}
			detailsGrid.Hide();
			reportService.Hide();
		}
		#endregion
	}
}
