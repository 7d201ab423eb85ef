/*
 * Builds the leak list for a report filter and shows it as stacked group controls inside a
 * scrolling panel. LoadLeaks pulls records from several scanners, FilterAndSortLeaks keeps only
 * those with a negative error and orders them, and ShowGroups buckets them by group category and
 * places one group control per category, each HEIGHT_BETWEEN_GROUPS pixels below the previous. The
 * groups list mirrors the panel's children so repaintControl can restack them when a group raises
 * its expand event, and clearLeakGroup empties both before each rebuild.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using HandExport;
using Poker.Analysis;

namespace CalleDor._5.Step_1.Simple
{
    public partial class UCStep1SimpleView : UserControl
    {
        /// <summary>
        /// Holds the same group controls, in the same order, as were added to panelEx1;
        /// repaintControl relies on this order to restack them.
        /// </summary>
        List<UCStep1SimpleLeaksGroup> groups;
        int HEIGHT_BETWEEN_GROUPS = 10;

        public UCStep1SimpleView()
        {
            InitializeComponent();

            groups = new List<UCStep1SimpleLeaksGroup>();
        }

        #region getLeaks

        /// <summary>
        /// Trims the leak type of every record in place, including records that are then dropped,
        /// and keeps only records whose error is below zero, sorted ascending so the most negative
        /// comes first: errors 3, -5, -1 give -5, -1.
        /// </summary>
        internal List<LeakRecord> FilterAndSortLeaks(List<LeakRecord> allLeaks)
        {
            List<LeakRecord> leaksWithErr = new List<LeakRecord>();
            foreach (LeakRecord leak in allLeaks)
            {
                leak.setLeakType(leak.getLeakType().Trim());
                if (leak.getErr() < 0)
                    leaksWithErr.Add(leak);
            }
            return leaksWithErr.OrderBy(e => e.getErr()).ToList();
        }

        #endregion

        #region create leaks

        private void clearLeakGroup()
        {
            // Removes children one at a time and disposes each, since removing a control alone
            // would leave it and its handle alive.
            while (this.panelEx1.Controls.Count > 0)
            {
                var control = this.panelEx1.Controls[0];
                this.panelEx1.Controls.Remove(control);
                control.Dispose();
            }

            this.groups = new List<UCStep1SimpleLeaksGroup>();
        }

        internal void ShowGroups(List<LeakRecord> allLeaks, Boolean showAllIfNoLeak)
        {
            this.clearLeakGroup();//remove old group leak

            // Visibility is judged on the full list before Close_Tags records are skipped, so a
            // list holding only Close_Tags records shows neither the empty text nor any groups.
            this.emptyText.Visible = allLeaks.Count == 0;

            Dictionary<LeakRecord.LeakCategory, List<LeakRecord>> leaksGroup = new Dictionary<LeakRecord.LeakCategory, List<LeakRecord>>();

            foreach (LeakRecord leak in allLeaks)
            {
                leak.showAllIfNoLeak = showAllIfNoLeak;

                LeakRecord.LeakCategory leakType = leak.getLeakGroupType();
                if (leakType == LeakRecord.LeakCategory.Close_Tags)
                    continue;
                if (!leaksGroup.ContainsKey(leakType))
                    leaksGroup.Add(leakType, new List<LeakRecord> { leak });
                else
                    leaksGroup[leakType].Add(leak);
            }

            int startIndex = 1;
            int height = 0;
            foreach (LeakRecord.LeakCategory leakType in leaksGroup.Keys)
            {
                LeakRecord.LeakCategory type = leakType;
                UCStep1SimpleLeaksGroup groupControl = new UCStep1SimpleLeaksGroup();
                groupControl.onExpand += new EventHandler(repaintControl);
                // startIndex is passed by reference, so whatever value this group leaves in it
                // becomes the start for the next group.
                groupControl.setLeaks(ref startIndex, type, leaksGroup[type]);
                groupControl.Location = new Point(10, height);
                // Groups with heights 100 and 50 land at y 0 and y 110.
                height += groupControl.Height + HEIGHT_BETWEEN_GROUPS;

                this.panelEx1.Controls.Add(groupControl);
                this.groups.Add(groupControl);
            }

            CalleDor._.Mainf.Instance.ScaleFontsForDpi();

        }

        private void repaintControl(object sender, EventArgs e)
        {
            int height = 0;
            foreach (UCStep1SimpleLeaksGroup group in this.groups)
            {
                // Child locations in an auto-scrolling panel are in displayed coordinates, so the
                // current scroll offset is subtracted to keep the stack aligned while the panel is
                // scrolled.
                group.Location = new Point(10, height-panelEx1.VerticalScroll.Value);
                height += group.Height + HEIGHT_BETWEEN_GROUPS;
            }
        }

        internal void LoadLeaks(Boolean showAllIfNoLeak,ReportFilter site)
        {
            List<LeakRecord> allLeaks = new List<LeakRecord>();

            allLeaks.AddRange(ProcessLeakScanner.getLeaks(true,showAllIfNoLeak,site));
            allLeaks.AddRange(ProcessLeakScanner.getLeaks(false,showAllIfNoLeak,site));

            allLeaks.AddRange(FileLeakScanner.getLeaks(showAllIfNoLeak,site));
            allLeaks.AddRange(Poker.Analysis.StepInfo.LoadStageDetails(showAllIfNoLeak,site));
            allLeaks.AddRange(NetworkLeakScanner.getLeaks(showAllIfNoLeak,site));
            allLeaks.AddRange(MemoryLeakScanner.getLeaks(showAllIfNoLeak,site));
            allLeaks.AddRange(FilterExporter.BuildLeaks(showAllIfNoLeak,site));

            // Filtering runs before checkAllLeakActive, so only negative-error records are checked
            // and shown.
            allLeaks = this.FilterAndSortLeaks(allLeaks);
            LeakRecord.checkAllLeakActive(allLeaks,showAllIfNoLeak,site);


            this.ShowGroups(allLeaks, showAllIfNoLeak);

        }

        #endregion

    }
}
