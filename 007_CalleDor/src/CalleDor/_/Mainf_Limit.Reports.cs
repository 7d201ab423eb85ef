/*
 * Reads the column layout and gateway settings from LbConfig.xml, fills the results grid from the
 * saved XML, rebuilds it from loaded performance records, exports a summary row, and checks the
 * license. GenerateReport sets isBusy while it runs, and WaitWhileBusy keeps a loading form open
 * until that flag clears. GenerateReport picks UseAlternateColumns from the first record and calls
 * RefreshResultsGrid only when that choice changes, because the refresh reads different stat
 * columns under each setting. The row layout built by RefreshResultsGrid is what GenerateReport
 * later writes into and sorts on column 19.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Threading;
using System.Globalization;
using ZaltaVex.Licensing.v3;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using AppSettings = AppConfiguration.AppSettings;
using StringTable = Localization.StringTable;
using ErrorLogger = Logging.ErrorLogger;
using ErrorReporter = Diagnostics2.ErrorReporter;
using TextExtractor = Parsing.TextExtractor;
using PerformanceRecord = StatisticsReports.PerformanceRecord;
using Progress;

namespace CalleDor._{
	public partial class Mainf_Limit : UserControl {

		public void LoadDatabaseConfig() {
			ErrorLogger.Log(StringTable.Get(455872));
			try {
				// Holds the file's full text, not a path; each tag lookup below searches this
				// text.
				string configPath;
				if(HEMConfigPathForTester == null) {
					configPath = File.ReadAllText(Path.Combine(AppSettings.AppDirectory, "LbConfig.xml"));
				} else {
					configPath = File.ReadAllText(HEMConfigPathForTester);
				}
				// The four column settings are read from the text inside the "pos" tag, while
				// syntaxColumns is read from the whole file.
				var positions = TextExtractor.GetTag(configPath, "pos", StringTable.Get(456034), false);
				AppSettings.ExportFolder = TextExtractor.GetTag(positions, "pos2recCol", StringTable.Get(456076), false);
				AppSettings.TempFolder = TextExtractor.GetTag(positions, "pos2rgrColumn", StringTable.Get(456094), false);
				AppSettings.BackupFolder = TextExtractor.GetTag(positions, "pos2rgrYoYColumn", StringTable.Get(456114), false);
				AppSettings.ArchiveFolder = TextExtractor.GetTag(positions, "pos2agrColumn", "", false);
				AppSettings.DownloadFolder = TextExtractor.GetTag(configPath, "syntaxColumns", StringTable.Get(456200), false);
				// The database gateway builds its connection from these, as SaveDatabaseConfig stores them.
				LicenseState.LicenseManager.DbHost = AppSettings.BackupFolder;
				LicenseState.LicenseManager.DbPort = AppSettings.ExportFolder;
				LicenseState.LicenseManager.DbName = AppSettings.TempFolder;
				LicenseState.LicenseManager.DbUser = AppSettings.ArchiveFolder;
				LicenseState.LicenseManager.DbPassword = AppSettings.DownloadFolder;
			} catch(Exception ex) { ErrorReporter.Report(ex); }
			// Runs after the catch, so it logs whatever values are in effect even when reading the
			// file failed.
			ErrorLogger.Log($"pos2recCol:{AppSettings.ExportFolder};pos2rgrColumn:{AppSettings.BackupFolder};pos2rgrYoYColumn:{AppSettings.TempFolder};pos2agrColumn:{AppSettings.ArchiveFolder};pos2agrQQColumn:{AppSettings.DownloadFolder}");
		}
		private void RefreshResultsGrid() {
			ErrorLogger.Log(StringTable.Get(456310));
			ResultsGrid.Rows.Clear();
			XmlDocument myDoc = new XmlDocument();
			myDoc.XmlResolver = null;
			string data = TextExtractor.ReadAllText(AppSettings.ConfigFilePath, TextExtractor.DefaultEncoding);
			try {
				myDoc.LoadXml(data);
				// SavedData holds a comma-separated list of names, and each non-empty name becomes
				// one grid row. For example, "a,b" yields "a" and then "b", and "a," yields only
				// "a" because the remainder is empty and the loop ends.
				string playerData = TextExtractor.GetValue(myDoc, "SavedData", StringTable.Get(456364));
				int indx = 0;
				while (playerData.Length > 0) {
					int indx1 = playerData.IndexOf(',');
					string playerName = "";
					if (indx1 == -1) {
						playerName = playerData;
						playerData = "";
					} else {
						playerName = playerData.Substring(0, indx1);
						playerData = playerData.Substring(indx1 + 1);
					}
					string value = TextExtractor.ReadData(myDoc, playerName, "hands", UseAlternateColumns);
					string validhands = TextExtractor.ReadData(myDoc, playerName, "validhands", UseAlternateColumns);
					string vpip = TextExtractor.ReadData(myDoc, playerName, "vpip", UseAlternateColumns);
					string pfr = TextExtractor.ReadData(myDoc, playerName, "pfr", UseAlternateColumns);
					string wtsd = TextExtractor.ReadData(myDoc, playerName, StringTable.Get(456464), UseAlternateColumns);
					// An empty stat falls back to another column of the same player: wtsd uses
					// hands, steal uses validhands, fbwone uses vpip and resteal uses pfr.
					if (wtsd == "") {
						wtsd = value;
					}
					string steal = TextExtractor.ReadData(myDoc, playerName, StringTable.Get(456486), UseAlternateColumns);
					if (steal == "") {
						steal = validhands;
					}
					string fbwone = TextExtractor.ReadData(myDoc, playerName, StringTable.Get(456506), UseAlternateColumns);
					if (fbwone == "") {
						fbwone = vpip;
					}
					string resteal = TextExtractor.ReadData(myDoc, playerName, StringTable.Get(456528), UseAlternateColumns);
					if (resteal == "") {
						resteal = pfr;
					}
					string fvswtaken = TextExtractor.ReadData(myDoc, playerName, StringTable.Get(456548), UseAlternateColumns);
					string fvspmob = TextExtractor.ReadData(myDoc, playerName, StringTable.Get(456570), UseAlternateColumns);
					string fvspmof = TextExtractor.ReadData(myDoc, playerName, StringTable.Get(456590), UseAlternateColumns);
					string wwsf = TextExtractor.ReadData(myDoc, playerName, StringTable.Get(456612), UseAlternateColumns);
					string fvspm = TextExtractor.ReadData(myDoc, playerName, StringTable.Get(456632), UseAlternateColumns) + "/" + TextExtractor.ReadData(myDoc, playerName, StringTable.Get(456656), UseAlternateColumns);
					string wtswithut = TextExtractor.ReadData(myDoc, playerName, StringTable.Get(456674), UseAlternateColumns) + "/" + TextExtractor.ReadData(myDoc, playerName, StringTable.Get(456698), UseAlternateColumns);
					string tbb = validhands + "/" + value;
					// Only one-digit numbers are padded, so 3 becomes "03" and 12 stays "12". This
					// keeps a text sort on column 19 in numeric order up to 99.
					string playerNumber = indx.ToString();
					if (playerNumber.Length == 1) {
						playerNumber = "0" + playerNumber;
					}
					// indx also advances for empty names, so a player's number reflects its
					// position in the list, including skipped entries.
					indx++;
					if(!AppSettings.IsExtended) {
						// indx has already been incremented here, so this blanks tbb for
						// zero-based positions 7 to 30 when the extended mode is off.
						if(indx > 7 & indx <= 31) {
							tbb = "";
						}
					}

					Bitmap emptyFlag = new Bitmap(16,16);
					if(playerName != "") {
						// The order of these 20 values must match the grid's columns, because
						// GenerateReport reads cells 1, 2, 3 and 8 and sorts by column 19.
						int newRowIndex = ResultsGrid.Rows.Add(new object[] { playerName, "1xflag", tbb, emptyFlag, value, validhands, vpip, pfr, StringTable.Get(456738), wtsd, steal, fvswtaken, fvspmob, fvspm, fbwone, resteal, fvspmof, wwsf, wtswithut, playerNumber });
						if(!ColumnNames.Contains(playerName)) {
							HelpForm.resultGrid.Columns.Add(playerName, playerName);
						}
						var dr = ResultsGrid.Rows[newRowIndex];
						var boldStyle = new DataGridViewCellStyle();
						boldStyle.Font = new Font(ResultsGrid.ColumnHeadersDefaultCellStyle.Font, FontStyle.Bold);
						dr.DefaultCellStyle = boldStyle;
					}
				}
				// Assumes the grid has at least 31 rows. With fewer rows the indexer throws, and
				// the catch below reports the exception.
				if(!AppSettings.IsExtended) {
					for(int i = 7; i <= 30; i++) {
						ResultsGrid.Rows[i].Cells[1].Value = "";
						ResultsGrid.Rows[i].Cells[1].Style.BackColor = ResultsGrid.Rows[0].Cells[1].Style.BackColor;
						ResultsGrid.Rows[i].Cells[2].Value = "";
						Bitmap emptyFlag = new Bitmap(16,16);
						ResultsGrid.Rows[i].Cells[3].Value = emptyFlag;
						ResultsGrid.Rows[i].Cells[8].Value = "";
					}
				}

			} catch(Exception ex) {
				ErrorReporter.Report(ex);
			}
			ResultsGrid.ColumnHeadersDefaultCellStyle.Font = new Font(ResultsGrid.ColumnHeadersDefaultCellStyle.Font, FontStyle.Bold);
			ErrorLogger.Log(StringTable.Get(456744));
		}

		private void OnOpenKeyDialogClick(object sender, EventArgs e) {
			keyEntryDialog = new KeyEntryDialog();
			if(keyEntryDialog.ShowDialog() == DialogResult.OK) {
				MessageBox.Show(keyEntryDialog.GetKey());
			}
		}

		/// <summary>
		/// Runs with isBusy set, which WaitWhileBusy polls. The en-US culture applies to all number
		/// and date formatting on this thread afterward.
		/// </summary>
		private void GenerateReport(bool allTime, bool detectFormat, bool is6Max, DateTime startDate, DateTime endDate, string playerNameFilter, int handsFilter, string flagFilter, string reportName) {
			ErrorLogger.Log(StringTable.Get(456788));
			Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
			isBusy = true;
			List<PerformanceRecord> records;
			List<object[]> datas;
			try {
				try {
					if(allTime)
						records = PerformanceRecord.LoadAllRecords(AppSettings.IsExtended, AppSettings.IsCompact, is6Max, allTime, playerNameFilter, handsFilter, flagFilter);
					else
						records = PerformanceRecord.LoadRecords(AppSettings.IsExtended, AppSettings.IsCompact, is6Max, startDate, endDate, playerNameFilter, handsFilter, flagFilter);
				} catch(Exception ex) {
					isBusy = false;
					throw ex;
				}
				datas = new List<object[]>();
				foreach(var itm in records) {
					// Records whose Forename equals this table string are skipped.
					if(itm.Forename != StringTable.Get(456830)) {
						datas.Add(new object[] { itm.Surname, itm.Status, itm.Total, itm.Rating, itm.SuccessRate, itm.WinRate, itm.LossRate, itm.Ratio, itm.ConversionRate, itm.WeightedRate, itm.CarryRate, itm.BreakRate, itm.TurnoverRate, itm.PointsPerOver, itm.CombinedRate, itm.BoundaryRate, itm.SixRate, itm.CaptureRate, itm.CompletionRate, itm.ExitRate, itm.FlaggedRate, itm.MidRankRate, itm.KickRate, itm.CompletionShare, itm.BaseCodeRate, itm.WriteRate, itm.HoldRate, itm.BirdieRate, itm.FallRate, itm.HaltRate, itm.RestartRate, itm.EfficiencyRate, itm.PenaltyRatio, itm.InspectionRate, itm.SubmissionRate, itm.NetAcceptance, itm.AcceptanceRate });
						// Replaces commas in every non-null value, so "12,5" becomes "12.5".
						for(int i = 0; i < datas[datas.Count - 1].Length; i++) {
							if(datas[datas.Count - 1][i] != null) datas[datas.Count - 1][i] = datas[datas.Count - 1][i].ToString().Replace(",", ".");
						}
					}
				}
				// With nothing to show, isBusy is cleared here and the method returns before the
				// closing log line.
				if(datas.Count == 0) {
					isBusy = false;
					ErrorLogger.Log(StringTable.Get(456850));
					Focus();
					EmptyResultNotifier.Show();
					return;
				}
				bool previousAlternateColumns = UseAlternateColumns;
				// For example, a Sequence of 50 and a Total of 100 select the alternate columns.
				// The grid is reloaded only when the choice differs from the previous one.
				UseAlternateColumns = records[0].Sequence >= records[0].Total / 2;
				if(UseAlternateColumns != previousAlternateColumns) RefreshResultsGrid();
				isVerified = is6Max;
				try {
					isSorting = true;
					var sortDirection = ListSortDirection.Ascending;
					// The custom comparer is detached so the sort on the zero-padded number column
					// uses the default comparison, and it is attached again afterward.
					ResultsGrid.SortCompare -= dgView_SortCompare;
					ResultsGrid.Sort(ResultsGrid.Columns[19], sortDirection);
					ResultsGrid.SortCompare += dgView_SortCompare;
					isSorting = false;
				} catch(Exception) {
				}
				firstCount = 0;
				secondCount = 0;
				thirdCount = 0;
				totalRows = 0;
				isPopulating = true;
				string pfrCaption = "PFR";
				string currentFileName = "";

				for(var rowCount = 0; rowCount < datas.Count; rowCount++) {
					// Each record overwrites column 1 of the same grid rows, so after the loop the
					// grid and currentFileName reflect the last record.
					currentFileName = reportName == null ? datas[rowCount][0].ToString() : reportName;
					if(detectFormat) is6Max = datas[rowCount][1].ToString() == StringTable.Get(456902);
					isVerified = is6Max;
					// The format decides which cells supply the "count/value" text in cell 2. For
					// 6-max this is cell 5 over cell 4, giving for example "30/120"; otherwise it
					// is cell 7 over cell 6.
					if(is6Max) {
						valueColumnIndex = 4;
						countColumnIndex = 5;
						statusColumnIndex = 9;
						dateColumnIndex = 10;
						extraColumnIndex = 11;
						userColumnIndex = 12;
						mailColumnIndex = 13;
						pfrCaption = "PFR";
					} else {
						valueColumnIndex = 6;
						countColumnIndex = 7;
						statusColumnIndex = 14;
						dateColumnIndex = 15;
						extraColumnIndex = 16;
						userColumnIndex = 17;
						mailColumnIndex = 18;
						pfrCaption = "PFR%";
					}

					// Record value k goes to grid row k-2, so Total fills row 0 and Rating fills
					// row 1. The 37 values need at least 35 rows.
					for(var columnCount = 2; columnCount < datas[rowCount].Length; columnCount++) {
						ResultsGrid.Rows[columnCount - 2].Cells[1].Value = "";
						var t = datas[rowCount][columnCount].ToString();
						ResultsGrid.Rows[columnCount - 2].Cells[1].Value = t;
						ResultsGrid.Rows[columnCount - 2].Cells[2].Value = ResultsGrid.Rows[columnCount - 2].Cells[countColumnIndex].Value.ToString() + "/" + ResultsGrid.Rows[columnCount - 2].Cells[valueColumnIndex].Value.ToString();
						if(!AppSettings.IsExtended && columnCount - 2 >= 7 && columnCount - 2 <= 30) {
							ResultsGrid.Rows[columnCount - 2].Cells[1].Value = "";
							ResultsGrid.Rows[columnCount - 2].Cells[1].Style.BackColor = ResultsGrid.Rows[0].Cells[1].Style.BackColor;
							ResultsGrid.Rows[columnCount - 2].Cells[2].Value = "";
							Bitmap emptyFlag = new Bitmap(16,16);
							ResultsGrid.Rows[columnCount - 2].Cells[3].Value = emptyFlag;
							ResultsGrid.Rows[columnCount - 2].Cells[8].Value = "";
						}
					}
				}
				FirstCountLabel.Text = firstCount.ToString();
				SecondCountLabel.Text = secondCount.ToString();
				ThirdCountLabel.Text = thirdCount.ToString();
				// Float division, so a totalRows of zero gives NaN or infinity instead of
				// throwing. Rounding then turns 0.3456 into 0.35.
				float vpipf = (float)thirdCount / (float)totalRows;
				string pfrvalue = Math.Round(vpipf, 2).ToString();
				FourthCountLabel.Text = pfrvalue;

				var rows = new List<string>();

				isPopulating = false;
				if (!AppSettings.IsExtended) {
					for(int rowCount = 7; rowCount <= 30; rowCount++) {
						ResultsGrid.Rows[rowCount].Cells[1].Value = "";
						ResultsGrid.Rows[rowCount].Cells[1].Style.BackColor = ResultsGrid.Rows[0].Cells[1].Style.BackColor;
						ResultsGrid.Rows[rowCount].Cells[2].Value = "";
						Bitmap emptyFlag = new Bitmap(16,16);
						ResultsGrid.Rows[rowCount].Cells[3].Value = emptyFlag;
						ResultsGrid.Rows[rowCount].Cells[8].Value = "";
					}
				}

				// This order must match the columns of HelpForm.resultGrid: name, caption, rows 0
				// to 2 with an "AVG: " prefix on row 1, date, time, the three counts, the ratio,
				// then row 3 onward.
				rows.Add(currentFileName);
				rows.Add(pfrCaption);

				rows.Add(ResultsGrid.Rows[0].Cells[1].Value.ToString());
				rows.Add("AVG: " + ResultsGrid.Rows[1].Cells[1].Value.ToString());
				rows.Add(ResultsGrid.Rows[2].Cells[1].Value.ToString());
				rows.Add(string.Format(StringTable.Get(456976), DateTime.Today));
				rows.Add(string.Format(StringTable.Get(457008), DateTime.Now));
				rows.Add(firstCount.ToString());
				rows.Add(secondCount.ToString());
				rows.Add(thirdCount.ToString());
				rows.Add(pfrvalue);

				for(int rowCount = 3; rowCount < ResultsGrid.Rows.Count; rowCount++) {
					rows.Add(ResultsGrid.Rows[rowCount].Cells[1].Value.ToString());
				}
				// Inserted at the top, so the newest report comes first in the export.
				HelpForm.resultGrid.Rows.Insert(0, rows.ToArray());
				HelpForm.ExportToFile();
			} catch(Exception ex) {
				var exc = ex;
				ErrorReporter.Report(exc);
			}
			ErrorLogger.Log(StringTable.Get(457036));
			// Reached both on success and after a reported exception, which ends the wait in
			// WaitWhileBusy.
			isBusy = false;
		}

		/// <summary>
		/// Returns 2 or 1 depending on which string-table prefix the LicenseId starts with, with
		/// the first prefix checked first. It returns 0 when neither prefix matches or validation
		/// throws, and the exception text goes into validationError. In silent mode the validator's
		/// forms are suppressed.
		/// </summary>
		public int RegisterFix(ref string validationError, ref string mail, ref string serial, bool silent, bool resetCache) {
			LicenseValidationRequestInfo vinf;
			SecureLicense sl;
			try {
				if(resetCache) SecureLicenseManager.ResetCache();
				vinf = null;
				if(silent) {
					vinf = new LicenseValidationRequestInfo();
					vinf.DontShowForms = true;
				}
				sl = SecureLicenseManager.Validate(this, null, vinf);
				try {
					// A missing or differently typed registration entry is ignored, which leaves
					// mail or serial unchanged.
					mail = (sl.RegistrationInfo as StringDictionary)[StringTable.Get(457064)];
					serial = sl.SerialNumber;
				} catch(Exception) {
				}
				if(sl.LicenseId.StartsWith(StringTable.Get(457078)))
					return 2;
				if(sl.LicenseId.StartsWith(StringTable.Get(457088)))
					return 1;
			} catch(Exception ex) {
				var copyEx = ex;
				validationError = copyEx.ToString();
			}
			return 0;
		}

		public static void Test() {
			SelfTest.Run();
		}

		/// <summary>
		/// Get user control's main parent
		/// </summary>
		/// <returns>Main parent</returns>
		public Control GetMainParent() {
			// Requires a parent to be set, because a null Parent fails on the first check. The
			// loop stops at the topmost control.
			Control parent = Parent;
			while(true) {
				if(parent.Parent == null) break;
				parent = parent.Parent;
			}
			return parent;
		}

		/// <summary>
		/// Works as a BackgroundWorker DoWork handler, and e.Argument must be a bool for the cast.
		/// The form is centred on this control: for a control width of 400 and a form width of 200,
		/// X is offset by 100. The location is set again after Show, then DoEvents runs until
		/// isBusy is cleared.
		/// </summary>
		private void WaitWhileBusy(object sender, DoWorkEventArgs e) {
			LoadingForm t = new LoadingForm(false);
			var pointOfThis = PointToScreen(Location);
			t.Location = new Point(pointOfThis.X + Width / 2 - t.Width / 2, pointOfThis.Y + Height / 2 - t.Height / 2);
			t.SetMode((bool)e.Argument);
			t.Show();
			t.Location = new Point(pointOfThis.X + Width / 2 - t.Width / 2, pointOfThis.Y + Height / 2 - t.Height / 2);
			while(isBusy)
				Application.DoEvents();
			t.Close();
		}
		
		public string InitHMDB() {
			// Returns the value that LoadDatabaseConfig reads from syntaxColumns and also copies
			// to DbPassword.
			return AppSettings.DownloadFolder;
		}
	}
}
