/*
 * Scores a measured value against its allowed range and uses that score to color grid rows.
 * Selecting a row shows advice text and filter presets read from an XML config file. The file also
 * routes advice links to an embedded viewer or browser, loads a comma-separated data file into two
 * grids, sets up print preview, and looks up a player's subqueries in Postgres.
 * RecalculateRowScore and OnBeginPrint update counters and print state kept in fields of the
 * partial class, and CheckAdvices relies on the row colors that RecalculateRowScore sets.
 */
using System;

using System.Drawing;

using System.Windows.Forms;

using System.Collections.Generic;

using System.IO;

using System.Drawing.Printing;

using System.Xml;
using Npgsql;
using AppConfiguration;
using Diagnostics2;
using Logging;
using Parsing;
using Database = DataAccess2.PostgresGateway;

namespace CalleDor._
{
  public partial class Mainf_Limit : UserControl
  {
    /// <summary>
    /// Returns the subquery strings for a player, or an empty list when the ID is not numeric or
    /// the player is not flagged "NEW".
    /// </summary>
    public List<string> GetPlayerIDQuery(string playerID)
    {
        // Loads the database settings before any connection is opened, so both gateway instances
        // below use the current configuration.
        LoadDatabaseConfig();
        ErrorLogger.name_s("Fetch Query PlayerID=" + playerID);
        List<string> pl = new List<string>();
        long parsedPlayerID;
        // Parsing to long before the value goes into the SQL text keeps the query numeric only; a
        // non-numeric ID returns the empty list without touching the database.
        if (!long.TryParse(playerID, out parsedPlayerID))
            return pl;
        Database dbconn = new Database();
        string chkQuery = "select query from player where id=" + parsedPlayerID;
        NpgsqlDataReader npgsqlDataReader = dbconn.ExecuteReader(chkQuery);
        string flag_oldNew = "";
        // If several rows match, the last one read wins; if none match, the flag stays empty and
        // counts as the old structure.
        while (npgsqlDataReader.Read())
        {
            flag_oldNew = npgsqlDataReader["query"].ToString();
        }
        npgsqlDataReader.Close();
        dbconn.CloseConnection();
        // The comparison is exact and case-sensitive, so only the literal "NEW" leads to the
        // second query.
        if (flag_oldNew.Equals("NEW"))
        {
            ErrorLogger.name_s("New Structure");
            Database dbconn1 = new Database();
            // Uses the same player ID as the key into query_detail, on a fresh connection because
            // the first one is already closed.
            string relatedQuery = "select subquery from query_detail where id=" + parsedPlayerID;
            NpgsqlDataReader npgsqlDataReader1 = dbconn1.ExecuteReader(relatedQuery);
            while (npgsqlDataReader1.Read())
            {
                // Collects every matching subquery in the order the reader returns them.
                pl.Add(npgsqlDataReader1["subquery"].ToString());
            }
            npgsqlDataReader1.Close();
            dbconn1.CloseConnection();
        }
        else
            ErrorLogger.name_s("Old Structure");

        return pl;
    }

    /// <summary>
    /// Calculates the score of a value against its range
    /// </summary>
    public static int score(float v, float ScH, float ScL, string SMult)
    {
      // Stays 0 only when v is outside both sides yet not above ScH and not below ScL, for example
      // when v is NaN.
      int num2 = 0;
      // A value inside [ScL, ScH], both bounds included, always scores the top mark of 10.
      if ((double) v <= (double) ScH & (double) v >= (double) ScL)
      {
        int num3 = 10;
        return num3;
      }
      if ((double) v > (double) ScH)
      {
        // The part of SMult before the dash is the upper percentage step. SMult must contain a
        // dash, otherwise Substring gets a length of -1 and throws.
        float num4 = (float) Convert.ToDouble(SMult.Substring(0, SMult.IndexOf("-")));
        float num5 = ScH;
        // Turns the percentage into a growth factor, so "10-20" gives 1.1 for values above the
        // range.
        float num6 = 0.01f * num4 + 1f;
        int index = 0;
        // Walks outward in bands of ScH*f^1 through ScH*f^9 and stops at the first band that holds
        // v. Example: ScH=100, f=1.1, v=115: band 1 (100,110] fails, band 2 (110,121] matches, so
        // index is 2 and the score is 8.
        for (int index1 = 1; index1 <= 9; ++index1)
        {
          index = index1;
          if ((double) v > (double) num5 & (double) v <= (double) ScH * (Math.Pow((double) num6, (double) index1)))
            break;
          else
          num5 = (float)Math.Pow((double)num6, (double)index1) * ScH;
        }
        if (index > 9)
          num2 = 1;
        else
          num2 = 10 - index;
        return num2;
      }
      if (!((double) v < (double) ScL))
        return num2;
      // The part after the dash is the lower percentage step, so "10-20" gives a shrink factor of
      // 0.8 below the range.
      float num7 = (float) Convert.ToDouble(SMult.Substring(SMult.IndexOf("-") + 1));
      float num8 = ScL;
      float num9 = 1f - 0.01f * num7;
      int num10 = 0;
      // Mirrors the upper walk downward through ScL*f^1 to ScL*f^9. Example: ScL=50, f=0.8, v=35:
      // band 1 [40,50) fails, band 2 [32,40) matches, so the score is 8.
      for (int index = 1; index <= 9; ++index)
      {
        num10 = index;
        if ((double) v < (double) num8 & (double) v >= (double) ScL * (Math.Pow((double) num9, (double) index)))
          break;
        else
        num8 = ScL * (float) Math.Pow((double) num9, (double) index);
      }
      if (num10 > 9)
        num2 = 1;
      else
        num2 = 10 - num10;
      return num2;

    }
    /// <summary>
    /// Cell-change handler that rescores a row when column 1 changes while the grid is being
    /// populated.
    /// </summary>
    private void RecalculateRowScore(object e, DataGridViewCellEventArgs o)
    {
      if (o.ColumnIndex != 1 || !this.isPopulating)
        return;
      try
      {
        // Row 0 is never scored here, and rows with an empty column 11 or an empty column 1 are
        // skipped.
        if (o.RowIndex > 0)
        {
          DataGridViewCell cells2 = this.ResultsGrid.Rows[o.RowIndex].Cells[11];
          string str2 = "";
          if ((cells2.Value.ToString() == str2 ? 0 : ((string) this.ResultsGrid.Rows[o.RowIndex].Cells[1].Value != "" ? 1 : 0)) != 0)
          {
            float num1 = (float) Convert.ToDouble(this.ResultsGrid.Rows[o.RowIndex].Cells[1].Value);
            // The score range and the multiplier string come from the columns named by the index
            // fields, so those fields must be set before population starts.
            float ScH = (float) Convert.ToDouble(this.ResultsGrid.Rows[o.RowIndex].Cells[this.extraColumnIndex].Value);
            float ScL = (float) Convert.ToDouble(this.ResultsGrid.Rows[o.RowIndex].Cells[this.userColumnIndex].Value);
            string SMult = this.ResultsGrid.Rows[o.RowIndex].Cells[this.mailColumnIndex].Value.ToString();
            int num2 = Mainf_Limit.score(num1, ScH, ScL, SMult);
            // Only nonzero scores add to the running total and the row count, so averaging
            // thirdCount by totalRows ignores unscored rows.
            if (num2 != 0)
            {
              this.thirdCount = this.thirdCount + num2;
              ++this.totalRows;
            }
            this.ResultsGrid.Rows[o.RowIndex].Cells[8].Value = (object) num2.ToString();
            // A second pair of bands. Values between the count and value columns are in range.
            // Values out to the status column (above) or the date column (below) fall in the
            // middle band, and values beyond those fall in the outer band.
            float num3 = (float) Convert.ToDouble(this.ResultsGrid.Rows[o.RowIndex].Cells[this.valueColumnIndex].Value);
            float num4 = (float) Convert.ToDouble(this.ResultsGrid.Rows[o.RowIndex].Cells[this.countColumnIndex].Value);
            float num5 = (float) Convert.ToDouble(this.ResultsGrid.Rows[o.RowIndex].Cells[this.statusColumnIndex].Value);
            float num6 = (float) Convert.ToDouble(this.ResultsGrid.Rows[o.RowIndex].Cells[this.dateColumnIndex].Value);
            Bitmap bitmap1 = new Bitmap(16, 16);
            // Makes copies of the two icon images and treats the color of pixel (1,1) as
            // transparent, so each icon's background does not show in cell 3.
            Bitmap bitmap2 = new Bitmap(this.amberIcon.Image);
            Color pixel1 = bitmap2.GetPixel(1, 1);
            bitmap2.MakeTransparent(pixel1);
            Bitmap bitmap3 = new Bitmap(this.pictureBoxLogoA.Image);
            Color pixel2 = bitmap3.GetPixel(1, 1);
            bitmap3.MakeTransparent(pixel2);
            // In range gets the primary color and a blank 16x16 bitmap. The middle band adds to
            // secondCount and the outer band adds to firstCount.
            if ((double) num1 <= (double) num3 && (double) num1 >= (double) num4)
            {
              this.ResultsGrid.Rows[o.RowIndex].Cells[1].Style.BackColor = this.colorPrimary;
              this.ResultsGrid.Rows[o.RowIndex].Cells[3].Value = (object) bitmap1;
            }
            else if ((double) num1 > (double) num3 & (double) num1 <= (double) num5 || (double) num1 < (double) num4 & (double) num1 >= (double) num6)
            {
              this.ResultsGrid.Rows[o.RowIndex].Cells[1].Style.BackColor = this.amberColor;
              this.ResultsGrid.Rows[o.RowIndex].Cells[3].Value = (object) bitmap2;
              ++this.secondCount;
            }
            else if ((double) num1 > (double) num5 || (double) num1 < (double) num6)
            {
              this.ResultsGrid.Rows[o.RowIndex].Cells[1].Style.BackColor = this.colorAccent;
              this.ResultsGrid.Rows[o.RowIndex].Cells[3].Value = (object) bitmap3;
              ++this.firstCount;
            }
          }
        }
      }
      catch (Exception ex)
      {
        // A missing or non-numeric cell throws during conversion; the row is then left partly
        // updated and only the log records it.
        ErrorLogger.name_s("Error on Call" + ex.ToString());
      }
    }

    /// <summary>
    /// Rebuilds the advice panel for the selected row. It resets every advice control first, so
    /// nothing from the previously selected row stays visible.
    /// </summary>
    public void CheckAdvices(int selectedRowIndex)
    {
      if (selectedRowIndex < 0) return;  //if any row is not select then also return is calling...

            DataGridViewRow dataGridViewRow2 = this.ResultsGrid.Rows[selectedRowIndex];

            bool isGreen = false, isOrange = false;

            // The background color set by RecalculateRowScore decides the flags; isOrange later
            // picks the gold icon over the green one.
            Color chk = dataGridViewRow2.Cells[1].Style.BackColor;
            if (chk  == ColorTranslator.FromHtml("#D2FFD2"))
            {
                isGreen = true;
            }
            else if(chk==ColorTranslator.FromHtml("#FFFFE8"))
            {
                isOrange = true;
            }

      adviceGroup.Visible = false;
      detailGroup.Visible = false;
      adviceText.Text = string.Empty;
      noticePanel.Visible = false;
      greenIcon.Visible = false;
      goldIcon.Visible = false;
      limitEditO.Visible = false;
      limitEditO.Tag = (object) "";
      limitEditO.Text = "";
      limitEditN.Visible = false;
      limitEditN.Tag = (object) "";
      limitEditN.Text = "";
      XmlDocument xmlDocument = new XmlDocument();
      // Reads and parses the config XML on every call, so edits to the file show up on the next
      // selection.
      string xml = TextExtractor.ReadText(AppSettings.ConfigFilePath, TextExtractor.TextEncoding);
      xmlDocument.LoadXml(xml);
      try
      {
        // A row with an empty column 2 keeps the cleared panel and shows no advice.
        if (this.ResultsGrid.Rows[selectedRowIndex].Cells[2].Value.Equals((object) ""))
          return;
        // num1 is the upper limit, num2 the lower limit and num3 the measured value in column 1.
        double num1 = Convert.ToDouble(this.ResultsGrid.Rows[selectedRowIndex].Cells[this.valueColumnIndex].Value.ToString());
        double num2 = Convert.ToDouble(this.ResultsGrid.Rows[selectedRowIndex].Cells[this.countColumnIndex].Value.ToString());
        double num3;
        try
        {
          num3 = Convert.ToDouble(this.ResultsGrid.Rows[selectedRowIndex].Cells[1].Value.ToString());
        }
        catch (Exception ex)
        {
          // An unreadable value sets all three to zero. Neither comparison below is then true, so
          // the in-range branch runs.
          double num4 = 0.0;
          num2 = num4;
          num1 = num4;
          num3 = num4;
        }
        string prmChartName = this.ResultsGrid.Rows[selectedRowIndex].Cells[0].Value.ToString();
        string prmAdviceNum1 = "";
        string prmAdviceNum2 = "";
        string str1 = "";
        string prmAdviceNumEco = "";
        string str2 = "";
        this.filterList.Items.Clear();
        string prmHandPresets = TextExtractor.GetAttributeStringFromXmlDoc(xmlDocument, prmChartName, "HandPresets", this.UseAlternateColumns);
        string eBbStatsShow = TextExtractor.GetAttributeStringFromXmlDoc(xmlDocument, prmChartName, "EBBStatsShow", this.UseAlternateColumns);
        // Above the upper limit reads Advice01/Advice02 and fills the filter list with the
        // HandPresets indices. Below the lower limit uses Advice03/Advice04 and the EBBStatsShow
        // indices instead.
        if (num3 > num1)
        {
          prmAdviceNum1 = TextExtractor.GetAttributeStringFromXmlDoc(xmlDocument, prmChartName, "Advice01", this.UseAlternateColumns);
          prmAdviceNum2 = TextExtractor.GetAttributeStringFromXmlDoc(xmlDocument, prmChartName, "Advice02", this.UseAlternateColumns);
          str1 = TextExtractor.GetAttributeStringFromXmlDoc(xmlDocument, prmChartName, "Link", this.UseAlternateColumns);
          string str3 = prmHandPresets;
          char[] chArray = new char[1]{ ',' };
          foreach (string s in str3.Split(chArray))
          {
            int result;
            if (int.TryParse(s, out result))
            {
              // Each comma-separated token that parses as an integer picks a filterComboBox item,
              // and items already in the list are not added twice. An index past the combo's items
              // throws into the empty catch below.
              if (!this.filterList.Items.Contains(this.filterComboBox.Items[result]))
                this.filterList.Items.Add(this.filterComboBox.Items[result]);
            }
          }
        }
        else if (num3 < num2)
        {
          prmAdviceNum1 = TextExtractor.GetAttributeStringFromXmlDoc(xmlDocument, prmChartName, "Advice03", this.UseAlternateColumns);
          prmAdviceNum2 = TextExtractor.GetAttributeStringFromXmlDoc(xmlDocument, prmChartName, "Advice04", this.UseAlternateColumns);
          str1 = TextExtractor.GetAttributeStringFromXmlDoc(xmlDocument, prmChartName, "Link", this.UseAlternateColumns);
          string str3 = eBbStatsShow;
          char[] chArray = new char[1]{ ',' };
          foreach (string s in str3.Split(chArray))
          {
            int result;
            if (int.TryParse(s, out result))
            {
              if (!this.filterList.Items.Contains(this.filterComboBox.Items[result]))
                this.filterList.Items.Add(this.filterComboBox.Items[result]);
            }
          }
        }
        else
        {
          // In range, prmAdviceNum1 stays empty, so only the tips layout further down can appear.
          // str1 and str2 hold the Advice01 and AdviceEco01 attributes and are used as the link
          // tags.
          str1 = TextExtractor.GetAttributeStringFromXmlDoc(xmlDocument, prmChartName, "Advice01", this.UseAlternateColumns);
          str2 = TextExtractor.GetAttributeStringFromXmlDoc(xmlDocument, prmChartName, "AdviceEco01", this.UseAlternateColumns);
          prmAdviceNum2 = TextExtractor.GetAttributeStringFromXmlDoc(xmlDocument, prmChartName, "AdviceEco02", this.UseAlternateColumns);
          prmAdviceNumEco = TextExtractor.GetAttributeStringFromXmlDoc(xmlDocument, prmChartName, "WorstHandsPlayed", this.UseAlternateColumns);
        }
        // With advices visible, both preset lists are merged into the filter list whatever the
        // range result.
        if (this.advicesVisible)
        {
          string str3 = prmHandPresets;
          char[] chArray1 = new char[1]{ ',' };
          foreach (string s in str3.Split(chArray1))
          {
            int result;
            if (int.TryParse(s, out result))
            {
              if (!this.filterList.Items.Contains(this.filterComboBox.Items[result]))
                this.filterList.Items.Add(this.filterComboBox.Items[result]);
            }
          }
          string str4 = eBbStatsShow;
          char[] chArray2 = new char[1]{ ',' };
          foreach (string s in str4.Split(chArray2))
          {
            int result;
            if (int.TryParse(s, out result))
            {
              if (!this.filterList.Items.Contains(this.filterComboBox.Items[result]))
                this.filterList.Items.Add(this.filterComboBox.Items[result]);
            }
          }
        }
        // The detail panel shows only when at least one filter preset was added.
        this.expandablePanelDetail.Visible = this.filterList.Items.Count != 0;
        // Out-of-range advice shows the notice panel and the large group; the icon color follows
        // the row color read above.
        if (prmAdviceNum1 != "")
        {
          this.adviceGroup.Text = "Advice Before Reaching Poker Chart";
          this.adviceGroup.Size = new Size(274, 255);
          this.detailGroup.Size = new Size(260, 335);
          this.noticePanel.Visible = true;
          this.adviceGroup.Visible = true;
          this.detailGroup.Visible = false;
          this.adviceText.Text = prmAdviceNum1;
          if (isOrange)
          {
            this.goldIcon.Visible = true;
            this.greenIcon.Visible = false;
          }
          else
          {
            this.goldIcon.Visible = false;
            this.greenIcon.Visible = true;
          }
        }
         if (prmAdviceNum2 != "" || prmAdviceNumEco != "")
        {
          // With main advice present, the second advice goes into limitEditO below it, at y=163,
          // inside the large layout.
          if (prmAdviceNum1 != "")
          {
            this.limitEditO.Visible = !prmAdviceNum2.Equals("");
            this.limitEditO.Text = prmAdviceNum2;
            this.limitEditO.Tag = (object) str1;
            this.noticePanel.Visible = true;
            this.adviceGroup.Text = "Advice On Poker Chart";
            this.limitEditO.Location = new Point(4, 163);
            this.adviceGroup.Size = new Size(274, 255);
            this.detailGroup.Size = new Size(260, 335);
          }
          else
          {
            this.adviceGroup.Visible = this.advicesVisible;
            this.detailGroup.Visible = false;
            this.noticePanel.Visible = false;
            this.adviceGroup.Text = "Tips";
            // Tips layout. Here && binds before ||, so limitEditO alone shows when only the second
            // advice exists or when the two tag strings are equal. limitEditN alone shows when
            // only the eco text exists, and otherwise both are stacked in a taller group.
            if (!prmAdviceNum2.Equals("") && prmAdviceNumEco.Equals("") || str1.Equals(str2))
            {
                this.limitEditO.Visible = this.advicesVisible;
                this.limitEditO.Text = prmAdviceNum2;
                this.limitEditO.Tag = (object)str1;
                this.limitEditO.Location = new Point(4, 18);
                this.adviceGroup.Size = new Size(274, 97);
                this.detailGroup.Size = new Size(260, 94);
            }
            else if (prmAdviceNum2.Equals("") && !prmAdviceNumEco.Equals(""))
            {
                this.limitEditN.Visible = this.advicesVisible;
                this.limitEditN.Text = prmAdviceNumEco;
                this.limitEditN.Tag = (object)str2;
                this.limitEditN.Location = new Point(4, 18);
                this.adviceGroup.Size = new Size(274, 97);
                this.detailGroup.Size = new Size(260, 94);
            }
            else
            {
                this.limitEditO.Visible = this.advicesVisible;
                this.limitEditO.Text = prmAdviceNum2;
                this.limitEditO.Tag = (object)str1;
                this.limitEditN.Visible = this.advicesVisible;
                this.limitEditN.Text = prmAdviceNumEco;
                this.limitEditN.Tag = (object)str2;
                this.limitEditN.Location = new Point(4, 18);
                this.limitEditO.Location = new Point(4, 70);
                this.adviceGroup.Size = new Size(274, 146);
                this.detailGroup.Size = new Size(260, 143);
            }
          }
        }
      } 
      catch
      {
      }
      // Sizes the advice box to its text. Example: a 500px-wide string in a 200px box with 15px
      // lines gives (2.5+1.5)*15 = 60px.
      Graphics graphics = this.adviceText.CreateGraphics();
      SizeF sizeF = graphics.MeasureString(this.adviceText.Text, this.adviceText.Font);
      float width = sizeF.Width;
      float height = sizeF.Height;
      this.adviceText.Height = (int) Math.Ceiling(((double) width / (double) this.adviceText.Width + 1.5) * (double) height);
    }

    private void OnResultCellClick(object e, DataGridViewCellEventArgs o)
    {
      this.CheckAdvices(o.RowIndex);
    }

    public void openflv(string flvurl)
    {
        // Prefixes the given address with a fixed login redirect before it is opened.
        string url = "http://www.videoportal.example/csp/debug_mode/login.php?r=user_open_link&url=" + flvurl;
        OpenBrowser(url);

    }
    public static void OpenBrowser(string url)
    {
      OpenBrowser(url, false);
    }

    /// <summary>
    /// Each call replaces the shared static PreviewForm with a new HelpViewer.
    /// </summary>
    public static void OpenBrowser(string url, bool inLBPlayer)
    {
      string str = "";
      // Addresses carrying the redirect marker are played as a movie in the viewer; others are
      // loaded into its browser control.
      if (url.IndexOf("login.php?r=user_open_link&url=http://") != -1)
      {
        str = "http://www.linkgate.example/?" + url;
        Mainf_Limit.PreviewForm = new HelpViewer();
        Mainf_Limit.PreviewForm.Show();
        Mainf_Limit.PreviewForm.PlayMovie( url, null, true);
      }
      else
      {
          str = url;
          // Both branches navigate the same way; only the non-player case also maximizes the
          // window.
          if (inLBPlayer)
          {
              Mainf_Limit.PreviewForm = new HelpViewer();
              ((WebBrowser)Mainf_Limit.PreviewForm.Browser).Navigate(str);
              Mainf_Limit.PreviewForm.Show();

          }
          else
          {
              Mainf_Limit.PreviewForm = new HelpViewer();
              ((WebBrowser)Mainf_Limit.PreviewForm.Browser).Navigate(str);
              Mainf_Limit.PreviewForm.Show();
              Mainf_Limit.PreviewForm.WindowState = FormWindowState.Maximized;
          }
      }
    }
    private void OnAdviceLinkClick(object e, EventArgs o)
    {
      // The link target was stored in limitEditO's Tag by CheckAdvices. Targets with the redirect
      // marker go through openflv, and all others open directly.
      string s1 = this.limitEditO.Tag.ToString();
      if (s1.IndexOf("login.php?r=user_open_link&url=http://") != -1)
        this.openflv(s1);
      else
        Mainf_Limit.OpenBrowser(s1);
    }
    private void OnSettingsClick(object e, EventArgs o)
    {
      // Shows the key entry dialog modally and keeps it in a field; the result leads to no further
      // action here.
      this.keyEntryDialog = new KeyEntryDialog();
      if (this.keyEntryDialog.ShowDialog() != DialogResult.OK)
        return;
    }

      /// <summary>
      /// Function to load rows from the data file
      /// </summary>
      private void LoadDataFile()
    {
      // Does nothing when the data file is missing.
      if (!File.Exists(Mainf_Limit.LHfile))
        return;
      StreamReader streamReader = new StreamReader(Mainf_Limit.LHfile);
      // The first line is read and discarded as a header.
      string str1 = streamReader.ReadLine();
      List<string> stringList = new List<string>();
      string str2;
      while ((str2 = streamReader.ReadLine()) != null)
      {
        stringList = new List<string>();
        // Lines that start with an empty quoted field go to the summary window's grid, and all
        // other lines go to HelpForm's grid.
        bool flag = str2.StartsWith("\"\",");
        // Splits on every comma and removes quote characters from each field before the row is
        // added.
        string[] strArray = str2.Split(',');
        for (int index = 0; index < strArray.Length; ++index)
        {
          if (strArray[index] != null)
            strArray[index] = strArray[index].Replace("\"", "").Replace("\"", "\"");
          stringList.Add(strArray[index]);
        }
        if (flag)
          this.movieListPanel.summaryWindow.resultGrid.Rows.Add((object[]) stringList.ToArray());
        else
          this.HelpForm.resultGrid.Rows.Add((object[]) stringList.ToArray());
      }


      streamReader.Close();
    }
    public void CloseZalvoTra()
    {
      // Delegates the export to HelpForm.
      this.HelpForm.ExportToFile();
    }
    private void ShowPrintPreview()
    {
      PrintPreviewDialog printPreviewDialog = new PrintPreviewDialog();
      PrintDocument printDocument = new PrintDocument();
      // Both handlers must be attached before the dialog renders the document; BeginPrint resets
      // the state that PrintPage reads.
      printDocument.BeginPrint += new PrintEventHandler(this.OnBeginPrint);
      printDocument.PrintPage += new PrintPageEventHandler(this.OnPrintPage);
      printPreviewDialog.Document = printDocument;
      // Show is modeless, so this returns before any page is rendered.
      printPreviewDialog.Show();
    }

    private void OnBeginPrint(object e, PrintEventArgs o)
    {
      try
      {
        // Centers text both ways and trims overflow with an ellipsis.
        this.printFormat = new StringFormat();
        this.printFormat.Alignment = StringAlignment.Center;
        this.printFormat.LineAlignment = StringAlignment.Center;
        this.printFormat.Trimming = StringTrimming.EllipsisCharacter;
        this.itemsA.Clear();
        this.itemsB.Clear();
        this.indexA = 0;
        this.indexC = 0;
        this.isRunning = true;
        this.isCancelled = true;
        this.indexB = 0;
        // indexB totals the widths of the visible text columns; image columns and hidden columns
        // are left out of the printed width.
        foreach (DataGridViewColumn column in this.ResultsGrid.Columns)
        {
          if (column.Visible && !(column is DataGridViewImageColumn))
            this.indexB += column.Width;
        }
      }
      catch (Exception ex)
      {
        ErrorReporter.Report(ex);
      }
    }


    /// <summary>
    /// Function to Get Filter value from Combo Box
    /// </summary>
    /// <param name="index">Index of Combo Box. Use to get Item in Combo Box</param>
    public string GetFilterTextFromCombo(int index)
    {
      // Throws when index is outside the combo's item range.
      return this.filterComboBox.Items[index].ToString();
    }
  }
}
