/*
 * Builds and drives the alert panel's statistics view. The view radios, hand-type radios, range
 * combo and date-range dialog update shared state (customFilter, rangeStart/rangeEnd,
 * previousRangeIndex). They then call RefreshView, which either clears the statistics or applies
 * the hand filter. LoadStatistics fetches seat results for the checked radios and totals them per
 * player label. It then recolours the matching player buttons and passes the totals to
 * NetworkLeakScanner to show alerts. Without a registered licence, only some radios can be chosen;
 * the others open the registration dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Collections;

using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Media;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using ZedGraph;
using BelteLin;

namespace HandHistoryStats
{
	internal partial class AlertPanel : System.Windows.Forms.UserControl
	{
        [MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadStatistics(bool b,ReportFilter range,bool spaces,bool t, string s, DateTime from, DateTime to)
		{
            // Paired with RestoreLocale at the end; because the catch below swallows exceptions,
            // the restore and the cursor reset also run after a failed load.
            Locale.CultureHelper.ApplyLocaleOverride();

            this.Cursor = Cursors.WaitCursor;

            try
            {
                // Grid rows, type filters and player labels are reset before loading, so nothing
                // from the previous load stays on screen.
                handGrid.Rows.Clear();
                ClearTypeFilters();
                ResetPlayerLabels();

                // The current radio states are passed straight through; the literal false
                // arguments are fixed for every call from here.
                var data=PokerHandHistory.PokerHand.LoadSeatResults(range,anyHandRadio.Checked,allPlayersRadio.Checked,registeredAllRadio.Checked,
                    playerGroupRadio.Checked,fullRingRadio.Checked,shortHandedRadio.Checked,tableSizeRadio.Checked,
                    sixMaxRadio.Checked,filterRadioA.Checked,false,
                    filterRadioB.Checked,false,filterRadioC.Checked,
                    false,filterRadioD.Checked,false,
                    spaces,t,s,from,to,false);

                // Every button is reset to plain white, so buttons whose player has no data in
                // this load do not keep the previous colours.
                foreach (App.Controls.BorderedLabel label in playerButtons)
                {
                    label.BackColor = Color.White;
                    label.ForeColor = Color.Black;
                    label.ShowBorder = false;
                    label.Refresh();
                }



               double mn=0;

                // Maps a player label to double[4]: [0] hand count, [1] net won (NetAmountWon
                // divided by 100), [2] net won in two position types, [3] summed winPercent. For
                // example, hands with NetAmountWon "250" and "-100" give d[0]=2 and d[1]=1.5.
                Hashtable t2 = new Hashtable();
                int totalHands = 0;
                foreach(var i in data)
                {
                    if (t2.ContainsKey(i.GetPlayerLabel()))
                    {
                        double[] d=t2[i.GetPlayerLabel()] as double[];
                        d[0]++;
                        d[1]+=System.Double.Parse(i.NetAmountWon)/100;
                        t2[i.GetPlayerLabel()]=d;
                        // Only hands whose PositionType matches one of these two table entries add
                        // to the positional total d[2].
                        if(i.PositionType.Equals(StringLookup.StringTable.FYqtlkQS2E(406676)) || i.PositionType.Equals(StringLookup.StringTable.FYqtlkQS2E(406684)))
                            d[2]+=(System.Double.Parse(i.NetAmountWon)/100);

                      d[3] += i.winPercent;  
                        mn+=i.winPercent;
                        totalHands += 1;

                    }
                    else
                    {
                        // A first-seen label gets an entry only if it is in selectedPlayerNames.
                        // Hands for other labels are dropped and are counted in neither mn nor
                        // totalHands.
                        double[] d=new double[]{1,System.Double.Parse(i.NetAmountWon)/100,0,0};
                        if (selectedPlayerNames.Contains(i.GetPlayerLabel()))
                        {

                            if (i.PositionType.Equals(StringLookup.StringTable.FYqtlkQS2E(406692)) || i.PositionType.Equals(StringLookup.StringTable.FYqtlkQS2E(406700)))
                                d[2] = d[1];
                            d[3] = i.winPercent;  

                            mn += i.winPercent;

                            t2.Add(i.GetPlayerLabel(), d);
                            totalHands += 1;
                               
                        }
                    }
                }
                double sm = 0.0;
                double sum2 = 0.0;
                foreach(DictionaryEntry de in t2)
                {
                    // A label's index in selectedPlayerNames is also used to index playerButtons,
                    // so the two lists must stay in the same order.
                    int i=selectedPlayerNames.IndexOf(de.Key.ToString());
                    if(i==-1)
                        continue;
                    double[] d=de.Value as double[];
                    App.Controls.BorderedLabel hl=playerButtons[i];
                    // Green when net won is positive; a net of zero or less is shown red.
                    hl.BackColor=d[1]>0 ? Color.FromArgb(170,215,189) : Color.FromArgb(247,143,143);
                    (hl.Tag as DataAccess.RecordLookup).Score=d[1];
                    (hl.Tag as DataAccess.RecordLookup).Rank=(int)d[0];
                    (hl.Tag as DataAccess.RecordLookup).Weight = d[3];
                    // Appends a second line to the button text. With ShowWinPercent it shows
                    // 100*d[3]/d[0] rounded to one decimal (d[3]=1.5 over 3 hands gives 50);
                    // otherwise it shows net won rounded to two places.
                    hl.Text = hl.Text + Environment.NewLine + (Config.AppSettings.ShowWinPercent ? ((int)d[0] == 0 ? 0 : Math.Round((100 * d[3] / (int)d[0]), 1)) + StringLookup.StringTable.FYqtlkQS2E(406722) : Math.Round(d[1], 2).ToString(StringLookup.StringTable.FYqtlkQS2E(406708)));
                    sm += d[1];
                    sum2 += d[2];
                    
                }

                // The hint appears only for the all-players view with a registered licence.
                hintLabel.Visible = allPlayersRadio.Checked && LicenseState.LicenseManager.Registered;

                // Average winPercent over counted hands, scaled by 100. With no counted hands this
                // is a double 0/0, which gives NaN rather than throwing.
                var Ev = (double)mn *100 / totalHands;
                 
              var infoStrings=  BuildAlerts(totalHands, sm, Ev, sum2, 0, 0);
              List<object[]> tileData = new List<object[]>();
              foreach (string s1 in infoStrings)
              {
                  tileData.Add(new object[] {sm, s1});
              }

              // Maps the checked view radio to a code from 1 to 8. Code 0 means no view radio is
              // checked, and then no alerts are shown.
              int selectedIndex = allPlayersRadio.Checked ? 1 : registeredAllRadio.Checked ? 2 : playerGroupRadio.Checked ? 3 : fullRingRadio.Checked ? 4 :
                      shortHandedRadio.Checked ? 5 : anyHandRadio.Checked ? 6 : tableSizeRadio.Checked ? 7 : sixMaxRadio.Checked ? 8 : 0;
              if (selectedIndex != 0)
              {
                  NetworkLeakScanner tileStatisticsPanel = new NetworkLeakScanner(selectedIndex, sm, Ev);
                  tileStatisticsPanel.HandCount = totalHands;
                  NetworkLeakScanner.ShowAlerts(tileStatisticsPanel, tileData, spaces, range);
                  // The activity log is updated only when b is false.
                  if (!b)
                      Config.AppSettings.ActivityLog.Update(false, 6);
              }
          



            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                Diagnostics2.ErrorReporter.Report(ex, StringLookup.StringTable.FYqtlkQS2E(406740));
                
            }
			
				
			
			this.Cursor=Cursors.Default;

            Locale.CultureHelper.RestoreLocale();
			
		}
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleDeferredLoad(object sender, System.EventArgs e)
        {
            // Skips the load in the designer, where the data calls would run against no real data.
            if (DesignTimeGuard.IsDesignTime(this))
                return;

            // Runs only while the panel is visible, a refresh is pending and refreshes are not
            // suppressed. DoEvents lets queued UI messages run first, and clearing refreshPending
            // makes the deferred load happen once.
            if (this.Visible && this.refreshPending && !this.suppressRefresh)
            {
                Application.DoEvents();
                allPlayersRadio.Checked = true;
                ClearStatistics();
                this.refreshPending = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleCellClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// Header clicks report RowIndex -1 and have no hand attached.
			if(e.RowIndex==-1)
				return;
            // Each row's Tag holds its PokerHand; the hand's ID string is parsed to an int for the
            // replay.
            PokerHandHistory.PokerHand s=(handGrid.Rows[e.RowIndex].Tag) as PokerHandHistory.PokerHand;
			
			BelteLin.CommonFunctions.ReplayHand(System.Int32.Parse(s.PokerHand_ID));
		}
                      

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearTypeFilters()
        {
            // Unchecks all four type radios so that the caller can then check exactly one.
            filterRadioA.Checked = false;
            filterRadioD.Checked = false;
            filterRadioC.Checked = false;
            filterRadioB.Checked = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearViewRadios()
        {
            allPlayersRadio.Checked = false;
            tableSizeRadio.Checked = false;
            fullRingRadio.Checked = false;
            sixMaxRadio.Checked = false;
            anyHandRadio.Checked = false;
            playerGroupRadio.Checked = false;
            registeredAllRadio.Checked = false;
            shortHandedRadio.Checked = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleRangeSelectionChanged(object sender, EventArgs e)
        {
            // Index 2 opens a custom range dialog seeded from the current date-range dialog
            // settings.
            if (filterCombo.SelectedIndex == 2)
            {
                CustomRangeDialog g = new CustomRangeDialog(ReportFilter.Create(dateRangeDialog.UseDateRange,dateRangeDialog.StartDate,dateRangeDialog.EndDate,dateRangeDialog.PeriodName,dateRangeDialog.ForHero,dateRangeDialog.Tables));
                if (g.IsDisposed || g.ShowDialog() != DialogResult.OK)
                {
                    // The handler is detached while the combo is set back to the previous index,
                    // so the revert does not run this handler again.
                    filterCombo.SelectedIndexChanged -= new EventHandler(HandleRangeSelectionChanged);
                    filterCombo.SelectedIndex = previousRangeIndex;
                    filterCombo.SelectedIndexChanged += new EventHandler(HandleRangeSelectionChanged);
                    return;
                }
                customFilter = g.Filter;
            }
            else
                customFilter = null;

            RefreshView();
            // Recorded only after a successful change, so a later cancel returns here.
            previousRangeIndex = filterCombo.SelectedIndex;
            
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshView()
        {
            // Without an applied filter the statistics are just cleared; otherwise the hand filter
            // is re-run.
            if (!filterApplied)
                ClearStatistics();
            else
            {
                ApplyHandFilter();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleViewChecked(object sender, EventArgs e)
        {
            // Continues only when the sender is unchecked; it then clears all view radios and
            // checks the sender itself.
            if ((sender as RadioButton).Checked)
                return;
            // Without a registration, only allPlayersRadio and registeredAllRadio can be picked;
            // any other view opens the registration dialog instead.
            if (!LicenseState.LicenseManager.Registered && !sender.Equals(allPlayersRadio) && !sender.Equals(registeredAllRadio))
            {
                RegistrationDialog r = new RegistrationDialog();
                r.ShowDialog();
            }
            else
            {
                ClearViewRadios();
                (sender as RadioButton).Checked = true;
                ClearStatistics();
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleFilterChecked(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked)
                return;
            // Without a registration, only filterRadioA can be picked.
            if (!LicenseState.LicenseManager.Registered && !sender.Equals(filterRadioA))
            {
                RegistrationDialog r = new RegistrationDialog();
                r.ShowDialog();
            }
            else
            {
                ClearTypeFilters();
                (sender as RadioButton).Checked = true;
                ApplyHandFilter();
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleCustomRangeClick(object sender, EventArgs e)
        {
            if (dateRangeDialog.ShowDialog()==DialogResult.OK)
            {
                // Tag is set to 1 only when the dialog is confirmed.
                rangeLabel.Tag = 1;
                ApplyDateRange();
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ResetDateRange()
        {
            dateRangeDialog.Reset();
            ApplyDateRange();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyDateRange()
        {
            // When UseDateRange is set, the bounds span from a fixed early date to tomorrow, so
            // today's hands fall inside; otherwise the dialog's own start and end dates are used.
            if (dateRangeDialog.UseDateRange)
            {
                rangeStart = new DateTime(1970, 1, 10);
                rangeEnd = DateTime.Today.AddDays(1);
                rangeLabel.Text = dateRangeDialog.RangeText;
                
            }
            else
            {
                rangeStart = dateRangeDialog.StartDate;
                rangeEnd = dateRangeDialog.EndDate;
                rangeLabel.Text = dateRangeDialog.RangeText;
            }
            int l = rangeLabel.Text.Length;
            // The font shrinks with label length: under 30 characters gives 7, under 40 gives 6.5,
            // and longer gives 6; a 35-character label gets 6.5.
            rangeLabel.Font = new Font(rangeLabel.Font.FontFamily, l<30 ? 7 : l<40 ? 6.5f : 6, FontStyle.Bold);
            // The new bounds take effect through the same refresh path used by the range combo.
            RefreshView();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleHelpClick(object sender, EventArgs e)
        {
            // The browser form is shown before the page is loaded into it.
            BrowserForm r = new BrowserForm();
            r.Show();
            r.LoadPage(StringLookup.StringTable.FYqtlkQS2E(406780),StringLookup.StringTable.FYqtlkQS2E(406876),false);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleNoOp(object sender, EventArgs e)
        {
                 
        }
	}
}
