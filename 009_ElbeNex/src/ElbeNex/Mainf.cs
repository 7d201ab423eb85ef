/*
 * Scores values against a band, opens pages in viewer windows, loads comma-separated history into
 * two grids and fills per-situation statistics on this control. PopulateSituations must run before
 * the situation methods, because it fills the situation combo box and stores handsGrid's eight
 * rows of overlaid labels in handsGrid.Tag, which ShowSelectedSituation, ProcessAllSituations and
 * PopulateSolutions all read. ShowSelectedSituation handles the one situation picked in the UI,
 * while ProcessAllSituations walks every situation with the change handler detached. Both end in
 * PopulateSolutions, which loads statistics from ReferenceTables, fills the grid and labels,
 * compares them with a reference table and saves a Seat.
 */
namespace ElbeNex
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Windows.Forms;
  using System.ComponentModel;
  using System.IO;
  using BrowserWindows;
  using Registration;
  using ReferenceData;
  using Utilities;
  using StatsViewer;
  using Imaging2;
  using DataReports;
  using BreachReports;
  using Reporting2;
  using ErrorHandling;
  using Sessions;
  using Advisor.Seats;

  public partial class Mainf : UserControl
  {
    /// <summary>
    /// Returns 10 inside [lowerBound, upperBound] and loses one point per band outside it, down to
    /// 1. Each band is widened or narrowed by a percentage taken from cuttingDepth. A NaN value
    /// fails all three range tests and returns 0.
    /// </summary>
    internal static int CalculateScore(float value, float upperBound, float lowerBound, string cuttingDepth)
    {
      float step;
      float percent;
      int score = 0;
      if ((value <= upperBound) && (value >= lowerBound))
      {
        score = 10;
      }
      else if (value > upperBound)
      {
        // The upper-side percentage is the text before the first "%". Substring throws if there is
        // no "%".
        percent = (float)Convert.ToDouble(cuttingDepth.Substring(0, cuttingDepth.IndexOf("%")));
        step = upperBound;
        float growthFactor = (0.01f * percent) + 1f;
        int steps = 0;
        for (int i = 1; i <= 9; i++)
        {
          steps = i;
          // Band i runs from upperBound*g^(i-1) to upperBound*g^i. Example with upperBound 100 and
          // 10% (g=1.1) for value 115: band 1 is 100 to 110, which misses, so step becomes 110;
          // band 2 is 110 to 121, which hits, giving steps 2 and a score of 8.
          if ((value > step) && (value <= (upperBound * Math.Pow((double)growthFactor, (double)i))))
          {
            break;
          }
          step = ((float)Math.Pow((double)growthFactor, (double)i)) * upperBound;
        }
        // The loop stops at i = 9, so steps is at most 9. A value beyond the ninth band keeps
        // steps at 9 and scores 1.
        if (steps > 9)
        {
          return 1;
        }
        score = 10 - steps;
      }
      else if (value < lowerBound)
      {
        // The lower-side percentage is the text after the first "/". If there is no "/", IndexOf
        // gives -1 and the whole string is parsed.
        percent = (float)Convert.ToDouble(cuttingDepth.Substring(cuttingDepth.IndexOf("/") + 1));
        step = lowerBound;
        float shrinkFactor = 1f - (0.01f * percent);
        int steps = 0;
        for (int j = 1; j <= 9; j++)
        {
          steps = j;
          // The bands shrink geometrically. Example with lowerBound 50 and 20% (factor 0.8) for
          // value 35: 40 to 50 misses, then 32 to 40 hits, so steps is 2 and the score is 8.
          if ((value < step) && (value >= (lowerBound * Math.Pow((double)shrinkFactor, (double)j))))
          {
            break;
          }
          step = lowerBound * ((float)Math.Pow((double)shrinkFactor, (double)j));
        }
        if (steps > 9)
        {
          return 1;
        }
        score = 10 - steps;
      }
      return score;
    }

    internal void OpenFavoriteLink(string favPoStarLink)
    {
      // Prepends the scheme, so the stored link must not already carry one.
      string format = "http://" + favPoStarLink;
      OpenUrl(format);
    }

    internal static void OpenUrl(string url)
    {
      OpenInViewer(url, false);
    }

    /// <summary>
    /// Each call creates a new PageViewerForm and overwrites the static Foea8hgSTx reference with
    /// it. A url that contains a backslash is passed to ShowHand instead of being navigated.
    /// </summary>
    internal static void OpenInViewer(string url, bool taskbar)
    {
      string target = "";
      if (url.IndexOf(@"\") != -1)
      {
        Foea8hgSTx = new PageViewerForm();
        Foea8hgSTx.Show();
        Foea8hgSTx.ShowHand(url, null, true);
      }
      else
      {
        target = url;
        // With taskbar set, the page is loaded through Browser.Navigate before the form is shown,
        // and the form keeps its default size. Otherwise NavigateTo is used and the form is
        // maximized after showing.
        if (taskbar)
        {
          Foea8hgSTx = new PageViewerForm();
          Foea8hgSTx.Browser.Navigate(target);
          Foea8hgSTx.Show();
        }
        else
        {
          Foea8hgSTx = new PageViewerForm();
          Foea8hgSTx.NavigateTo(target);
          Foea8hgSTx.Show();
          Foea8hgSTx.WindowState = FormWindowState.Maximized;
        }
      }
    }

    /// <summary>
    /// Rebuilds both record grids from LHfile. Rows that begin with "OMAHA" go to the stats grid
    /// and all other rows go to the leak view. If the file is missing, both grids are left empty.
    /// </summary>
    internal static void LoadLeakHistory()
    {
      StatsPanel.Instance.StatsGrid.RecordGrid.Rows.Clear();
      Catalog.Current.LeakView.RecordGrid.Rows.Clear();
      if (File.Exists(LHfile))
      {
        StreamReader reader = new StreamReader(LHfile);
        // Skips the header line.
        string header = reader.ReadLine();
        List<string> fields;
        string line;
        while ((line = reader.ReadLine()) != null)
        {
          fields = new List<string>();
          bool isOmahaLine = line.StartsWith("OMAHA");
          char[] separator = new char[] { (char)',' };
          // A plain comma split: quotes are stripped only after splitting, so a quoted field that
          // contains a comma becomes two fields.
          string[] parts = line.Split(separator);
          for (int i = 0; i < parts.Length; i++)
          {
            if (parts[i] != null)
            {
              parts[i] = parts[i].Replace(@"""", "").Replace(@"\", "/");
              // A first field that does not start with "Hero" is kept as data. One starting with
              // "Hero" must match a prefix built from the license key, with "Email" replaced by
              // "Hero", or the whole line is dropped. A matching first field is itself left out of
              // the row while the other fields are kept.
              if ((i == 0) && !parts[i].StartsWith("Hero"))
              {
                fields.Add(parts[i]);
              }
              else if ((i == 0) && !parts[i].StartsWith("HeroPrefix" + RegistrationState.GetLicenseKey().Replace("Email", "Hero")))
              {
                fields = null;
                break;
              }
              if (i != 0)
              {
                fields.Add(parts[i]);
              }
            }
          }
          if (fields != null)
          {
            List<object> values = new List<object>();
            foreach (string field in fields)
            {
              double result = 0.0;
              // Each field is typed in this order: number, then date, then text. A field that
              // parses as a number is never tried as a date.
              if (double.TryParse(field, out result))
              {
                values.Add(result);
              }
              else if (DateTextHelpers.TryParseDate(field))
              {
                values.Add(DateTextHelpers.ParseDate(field));
              }
              else
              {
                values.Add(field);
              }
            }
            if (isOmahaLine)
            {
              // The row is added only when columns 14 and 15, or 5 and 6 for non-OMAHA rows,
              // parsed as dates. A line with fewer values makes the indexing throw, and this
              // method does not catch it.
              if ((values[14] is DateTime) && (values[15] is DateTime))
              {
                StatsPanel.Instance.StatsGrid.RecordGrid.Rows.Add(values.ToArray());
              }
            }
            else if ((values[5] is DateTime) && (values[6] is DateTime))
            {
              Catalog.Current.LeakView.RecordGrid.Rows.Add(values.ToArray());
            }
          }
        }
        reader.Close();
      }
    }

    public void CloseZalvoTra()
    {
      Catalog.Current.LeakView.Close();
    }

    internal string GetSituationText(int index)
    {
      // Throws if index is outside the combo box's items.
      return this.modeComboBox.Items[index].ToString();
    }

    private void HandleTableButtonClick(object sender, EventArgs e)
    {
      // The button's Tag holds a 1-based table number, so Tag "1" opens tableLinks[0]. A
      // non-numeric Tag makes Convert throw.
      int tableNumber = Convert.ToInt16(((Button)sender).Tag.ToString());
      OpenUrl(this.tableLinks[tableNumber - 1]);
    }

    /// <summary>
    /// Runs on a BackgroundWorker thread and only writes missing reference files for a registered
    /// installation.
    /// </summary>
    private void HandleReferenceWorkerDoWork(object sender, DoWorkEventArgs e)
    {
      if (RegistrationState.Registered)
      {
        ReferenceTables.WriteMissingReferenceFiles();
      }
    }

    /// <summary>
    /// Appends one numbered item per report section ("1. Title", "2. Title", and so on) without
    /// clearing first, so repeated calls add duplicates. It then builds the eight action rows that
    /// PopulateSolutions fills.
    /// </summary>
    internal void PopulateSituations()
    {
      List<ReportSection> sections = ReferenceTables.GetAllReportSections();
      for (int i = 0; i < sections.Count; i++)
      {
        ReportSection section = sections[i];
        string item = (i + 1).ToString() + ". " + section.Title;
        this.modeComboBox.Items.Add(item);
        this.situationNames.Add(item);
      }
      Logger.Log("Finish process of populate cbSituation");
      try
      {
        int height = 0;
        this.handsGrid.Rows.Clear();
        List<Label[]> labelRows = new List<Label[]>();
        string[] actionNames = new string[8];
        actionNames[0] = "1 All-In";
        actionNames[1] = "Fold";
        actionNames[2] = "Check";
        actionNames[3] = "Call";
        actionNames[4] = "Min-Raise";
        actionNames[5] = "Min-Raise 3xB";
        actionNames[6] = "½ Pot";
        actionNames[7] = "Pot";
        for (int j = 0; j < actionNames.Length; j++)
        {
          string item = actionNames[j];
          int index = this.handsGrid.Rows.Add(new object[] { item });
          // height becomes the running sum of row heights, so height minus this row's height is
          // the row's top edge. The labels sit 4 pixels below it.
          height += this.handsGrid.Rows[index].Height;
          Label nameLabel = new Label();
          Label valueLabel = new Label();
          Label differenceLabel = new Label();
          nameLabel.Text = item;
          nameLabel.AutoSize = false;
          valueLabel.AutoSize = false;
          differenceLabel.AutoSize = false;
          valueLabel.Text = "N/A";
          differenceLabel.Text = "N/A";
          nameLabel.BackColor = Color.Transparent;
          valueLabel.BackColor = Color.Transparent;
          differenceLabel.BackColor = Color.Transparent;
          nameLabel.Font = this.handsGrid.Font;
          valueLabel.Font = nameLabel.Font;
          differenceLabel.Font = nameLabel.Font;
          nameLabel.Size = new Size(0x37, this.handsGrid.Rows[index].Cells[0].Size.Height - 4);
          valueLabel.Size = new Size(0x3e, this.handsGrid.Rows[index].Cells[0].Size.Height - 4);
          differenceLabel.Size = new Size(60, this.handsGrid.Rows[index].Cells[0].Size.Height - 4);
          nameLabel.Location = new Point(1, (height - this.handsGrid.Rows[index].Height) + 4);
          valueLabel.Location = new Point(0x49, (height - this.handsGrid.Rows[index].Height) + 4);
          differenceLabel.Location = new Point(0x8e, (height - this.handsGrid.Rows[index].Height) + 4);
          nameLabel.TextAlign = ContentAlignment.MiddleLeft;
          valueLabel.TextAlign = ContentAlignment.MiddleCenter;
          differenceLabel.TextAlign = ContentAlignment.MiddleCenter;
          this.handsGrid.Controls.Add(nameLabel);
          this.handsGrid.Controls.Add(valueLabel);
          this.handsGrid.Controls.Add(differenceLabel);
          // The array order [value, difference, name] is the contract other methods rely on: index
          // 0 takes the statistic and index 1 the difference from the reference.
          labelRows.Add(new Label[] { valueLabel, differenceLabel, nameLabel });
        }
        this.handsGrid.Tag = labelRows;
        // Sizes the grid to fit all eight rows exactly, plus a small margin.
        this.handsGrid.Height = height + 3;
      }
      catch (Exception exception)
      {
        ErrorLogger.Log(exception, "UCHome.HomeAfterVersionUpdate");
      }
    }

    private void ShowSelectedSituation()
    {
      int selectedIndex = this.modeComboBox.SelectedIndex;
      // Index 0 is treated as no situation, which matches the loop in ProcessAllSituations
      // starting at 1 and the situationIndex - 1 lookup in PopulateSolutions.
      if (selectedIndex != 0)
      {
        List<Label[]> tag = this.handsGrid.Tag as List<Label[]>;
        // This comparison is case-sensitive, unlike the three ToLower comparisons below.
        if (this.gameTypeComboBox.Text.Equals("Solved Strategy"))
        {
          foreach (Label[] labelArray in tag)
          {
            labelArray[0].Text = "N/A";
            labelArray[1].Text = "N/A";
          }
          this.gridControl.Hide();
        }
        else
        {
          this.Cursor = Cursors.WaitCursor;
          bool right = this.gameTypeComboBox.Text.ToLower().Equals("hero on button");
          bool heroIsSmallBlind = this.gameTypeComboBox.Text.ToLower().Equals("hero in small blind");
          bool CalculateAsHeroIsButton = this.gameTypeComboBox.Text.ToLower().Equals("calc as hero is button");
          // "calc as hero is button" passes through either the right flag or the leftISMB flag,
          // depending on selectedGame.IsVerified. The wait cursor set above is reset at the end of
          // PopulateSolutions.
          this.PopulateSolutions(false, this.selectedGame, selectedIndex, right || (CalculateAsHeroIsButton && this.selectedGame.IsVerified), this.sourceDialog.IncludeSolutions, heroIsSmallBlind || (CalculateAsHeroIsButton && !this.selectedGame.IsVerified), this.sourceDialog.HeroIsSmallBlind, this.sourceDialog.FromDate, this.sourceDialog.ToDate);
        }
      }
    }

    internal void ProcessAllSituations(BreachRecord cScenario, bool rowSolutions, bool right, bool heroIsSmallBlind, DateTime fromDateVa, DateTime toDateVa)
    {
      try
      {
        this.handsGrid.Show();
        // Detaches the change handler so that setting SelectedIndex in the loop, and the reset to
        // 0 afterwards, does not run it.
        this.modeComboBox.SelectedIndexChanged -= new EventHandler(this.HandleCategoryChanged);
        for (int i = 1; i < this.modeComboBox.Items.Count; i++)
        {
          this.modeComboBox.SelectedIndex = i;
          // The progress text wraps the situation name in lblProgress markers and switches
          // pnlProgress on, in the marker syntax UCStep1.ReportProgress receives.
          UCStep1.Instance.ReportProgress((";;<lblProgress>;;" + this.modeComboBox.Items[i].ToString()) + ";;<lblProgress>;;<pnlProgress>;;True;;</pnlProgress>;;");
          // Passing true loads only summary records and keeps gridControl hidden. This method's
          // rowSolutions goes into the parameter PopulateSolutions names right, its right goes
          // into rowSolutions, and leftISMB is the negation of rowSolutions.
          this.PopulateSolutions(true, cScenario, i, rowSolutions, right, !rowSolutions, heroIsSmallBlind, fromDateVa, toDateVa);
        }
        this.modeComboBox.SelectedIndex = 0;
        this.modeComboBox.SelectedIndexChanged += new EventHandler(this.HandleCategoryChanged);
        List<Label[]> tag = this.handsGrid.Tag as List<Label[]>;
        foreach (Label[] labelArray in tag)
        {
          labelArray[0].Text = "N/A";
          labelArray[1].Text = "N/A";
        }
        this.handsGrid.Hide();
        this.gridControl.Hide();
      }
      catch (Exception exception)
      {
        // Removing before adding leaves exactly one subscription, whether the failure happened
        // before or after the handler was reattached, because removing an absent handler does
        // nothing.
        this.modeComboBox.SelectedIndexChanged -= new EventHandler(this.HandleCategoryChanged);
        this.modeComboBox.SelectedIndexChanged += new EventHandler(this.HandleCategoryChanged);
        ErrorLogger.Log(exception, "Mainf.ProcessAllSituations");
      }
    }

    /// <summary>
    /// Requires handsGrid.Tag to hold the eight label rows from PopulateSituations. Load failures
    /// are swallowed, so an empty summary simply resets every label to "N/A" and hides the grid.
    /// </summary>
    internal void PopulateSolutions(bool calledFromBackgroundWorker, BreachRecord cScenario, int situationIndex, bool right, bool rowSolutions, bool leftISMB, bool heroIsSmallBlind, DateTime fromDateVa, DateTime toDateVa)
    {
      List<Label[]> tag = this.handsGrid.Tag as List<Label[]>;
      Logger.Log("Populate Solutions");
      List<StatisticsRecord> detailRecords = new List<StatisticsRecord>();
      List<StatisticsRecord> summaryRecords = new List<StatisticsRecord>();
      try
      {
        summaryRecords = ReferenceTables.LoadMatchStats(situationIndex, false, cScenario, heroIsSmallBlind, false, false, right, rowSolutions, leftISMB, fromDateVa, toDateVa);
        if (!calledFromBackgroundWorker)
        {
          // Detail rows are loaded only for interactive calls, so background runs leave
          // gridControl empty. If this second load throws, the summary already loaded is still
          // used.
          detailRecords = ReferenceTables.LoadMatchStats(situationIndex, true, cScenario, heroIsSmallBlind, false, false, right, rowSolutions, leftISMB, fromDateVa, toDateVa);
        }
      }
      catch (Exception)
      {
      }
      if (summaryRecords.Count > 0)
      {
        this.gridControl.Rows.Clear();
        for (int i = 0; i < detailRecords.Count; i++)
        {
          object[] values = new object[3];
          values[0] = detailRecords[i].Code;
          // PositiveAmount is scaled down by 100, so 2500 shows as 25. Rows with a negative
          // average are tinted red and the others green.
          values[1] = detailRecords[i].PositiveAmount / 100f;
          values[2] = detailRecords[i].AverageValue;
          int index = this.gridControl.Rows.Add(values);
          this.gridControl.Rows[index].Tag = detailRecords[i];
          this.gridControl.Rows[index].DefaultCellStyle.BackColor = (detailRecords[i].AverageValue < 0f) ? Color.FromArgb(0xf7, 0x8f, 0x8f) : Color.FromArgb(170, 0xd7, 0xbd);
          this.gridControl.Rows[index].Height = 30;
        }
        if (!calledFromBackgroundWorker)
        {
          this.gridControl.Show();
        }
        StatisticsRecord summary = summaryRecords[0];
        SessionTracker.Suspend();
        // Each action row's value label takes one summary field, in row order from 0 to 7.
        tag[0][0].Text = summary.TotalCount.ToString();
        tag[1][0].Text = summary.AverageValue.ToString();
        tag[2][0].Text = summary.ShareOfTotal.ToString();
        tag[3][0].Text = summary.FirstRate.ToString();
        tag[4][0].Text = summary.SecondRate.ToString();
        tag[5][0].Text = summary.RateA.ToString();
        tag[6][0].Text = summary.RateG.ToString();
        tag[7][0].Text = summary.RateI.ToString();
        // The reference row is situationIndex - 1 in PrimaryTable when right is set or the
        // scenario is verified, and in SecondaryTable otherwise. A -1.0 in column 1 makes rows 2
        // to 7 show "N/A". Rows 0 and 1 never get a difference and keep their earlier text.
        if (((right || ((cScenario != null) && cScenario.IsVerified)) ? ReferenceTables.PrimaryTable : ReferenceTables.SecondaryTable)[(situationIndex - 1), 1] == -1.0)
        {
          tag[2][1].Text = "N/A";
          tag[3][1].Text = "N/A";
          tag[4][1].Text = "N/A";
          tag[5][1].Text = "N/A";
          tag[7][1].Text = "N/A";
          tag[6][1].Text = "N/A";
        }
        else
        {
          tag[2][1].Text = Math.Round((double)(summary.ShareOfTotal - ((right || ((cScenario != null) && cScenario.IsVerified)) ? ReferenceTables.PrimaryTable : ReferenceTables.SecondaryTable)[(situationIndex - 1), 0]), 2).ToString();
          tag[3][1].Text = Math.Round((double)(summary.FirstRate - ((right || ((cScenario != null) && cScenario.IsVerified)) ? ReferenceTables.PrimaryTable : ReferenceTables.SecondaryTable)[(situationIndex - 1), 1]), 2).ToString();
          tag[4][1].Text = Math.Round((double)(summary.SecondRate - ((right || ((cScenario != null) && cScenario.IsVerified)) ? ReferenceTables.PrimaryTable : ReferenceTables.SecondaryTable)[(situationIndex - 1), 2]), 2).ToString();
          tag[5][1].Text = Math.Round((double)(summary.RateA - ((right || ((cScenario != null) && cScenario.IsVerified)) ? ReferenceTables.PrimaryTable : ReferenceTables.SecondaryTable)[(situationIndex - 1), 3]), 2).ToString();
          // Rows 7 and 6 take reference columns 4 and 5 respectively, so the row order and column
          // order differ here.
          tag[7][1].Text = Math.Round((double)(summary.RateI - ((right || ((cScenario != null) && cScenario.IsVerified)) ? ReferenceTables.PrimaryTable : ReferenceTables.SecondaryTable)[(situationIndex - 1), 4]), 2).ToString();
          tag[6][1].Text = Math.Round((double)(summary.RateG - ((right || ((cScenario != null) && cScenario.IsVerified)) ? ReferenceTables.PrimaryTable : ReferenceTables.SecondaryTable)[(situationIndex - 1), 5]), 2).ToString();
          for (int j = 2; j <= 7; j++)
          {
            // Reads back the rounded text, which was formatted in the current culture. Example:
            // 12.5 minus 10.25 gives 2.25, shown as "+2.25" in dark green. Zero shows black and
            // negatives dark red.
            double difference = double.Parse(tag[j][1].Text);
            tag[j][1].ForeColor = (difference == 0.0) ? Color.Black : ((difference < 0.0) ? Color.DarkRed : Color.DarkGreen);
            if (difference > 0.0)
            {
              tag[j][1].Text = "+" + tag[j][1].Text;
            }
          }
        }
        SessionTracker.Resume();
        // The Seat records the combo box's current SelectedIndex, which equals situationIndex in
        // both callers because they set or read it before calling.
        Seat seat = new Seat(this.modeComboBox.SelectedIndex, summary.AverageValue, summary.ShareOfTotal, summary.RateI, summary.RateG, new List<StatisticsRecord>());
        Seat.SaveSeat(seat, right, cScenario);
        UCStep1.Instance.RefreshStep(false, 7);
      }
      else
      {
        foreach (Label[] labelArray in tag)
        {
          labelArray[0].Text = "N/A";
          labelArray[1].Text = "N/A";
          labelArray[1].ForeColor = Color.Black;
        }
        this.gridControl.Hide();
      }
      this.handsGrid.Refresh();
      this.Cursor = Cursors.Default;
    }
  }
}
