using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Localization;
using ZedGraph;

namespace ChartViews
{
    internal partial class ChartForm : Form
    {
        List<string[]> gggdata;
        #region Public Functions
        /// <summary>
        /// Selection sort in place, ascending by columns 3 and 2 (month and day) joined with "|" plus
        /// a suffix. The comparison is ordinal, so both are padded to two digits first, putting "9"
        /// before "10". It returns the same list it was given, and an empty or one-row list comes
        /// back unchanged.
        /// </summary>
        public List<string[]> SortRows(List<string[]> allData)
        {
            for (int i = 0; i < allData.Count - 1; i++)
            {
                int min = i;
                for (int j = i + 1; j < allData.Count; j++)
                {
                    if (string.CompareOrdinal(
                        allData[j][3].PadLeft(2, '0') + "|" + allData[j][2].PadLeft(2, '0') + StringTable.a4hP92QMpn(94058),
                        allData[min][3].PadLeft(2, '0') + "|" + allData[min][2].PadLeft(2, '0') + StringTable.a4hP92QMpn(94072)) < 0)
                    {
                        min = j;
                    }
                }
                // When min equals i this swaps a row with itself, which leaves the list unchanged.
                string[] ss = allData[i];
                allData[i] = allData[min];
                allData[min] = ss;
            }

            return allData;
        }
        #endregion

        #region Constructor
        public ChartForm(List<string[]> allData, bool activity, string period)
        {
            InitializeComponent();

            string title;

            if (activity)
            {
                if (period.Equals("Year"))
                {
                    title = "Graphs of Account changes over the last 365 Days";
                }
                else
                    title = "Graphs of Account changes over the last 90 Days";
            }
            else
            {
                title = "Graphs of Account changes over the last Month - " + period;
            }

            // Points are plotted in list order, so the sort must run before the label and value
            // arrays are built.
            allData = SortRows(allData);

            GraphPane myPane = zedGraphControl1.GraphPane;

            // Set the titles and axis labels
            myPane.Title.Text = title;
            myPane.Title.FontSpec.Size = 13;

            myPane.XAxis.Title.Text = "Amount";
            myPane.XAxis.Title.FontSpec.Size = 12;

            // A text axis places points at positions 1..n and uses the dates as labels, which is
            // why the x values are passed as null.
            myPane.XAxis.Type = AxisType.Text;
            myPane.Legend.Position = LegendPos.BottomFlushLeft;
            myPane.YAxis.Title.Text = "";

            List<string> dates = new List<string>();

            List<double> totalList = new List<double>();
            List<double> midstakesList = new List<double>();

            // Each row needs at least four columns. Columns 0 and 1 must parse as doubles under
            // the current culture, and columns 2 and 3 as integers, or the constructor throws.
            foreach (string[] singleAccountData in allData)
            {
                string total = singleAccountData[0];
                string midstakes = singleAccountData[1];
                string day = singleAccountData[2];
                string month = singleAccountData[3];
                // The rows carry no year, and every period ends today, so a date takes the latest
                // year that does not put it after today.
                int year = int.Parse(month) * 100 + int.Parse(day) > DateTime.Today.Month * 100 + DateTime.Today.Day ? DateTime.Today.Year - 1 : DateTime.Today.Year;
                dates.Add(day + "/" + month + "/" + year);
                totalList.Add(double.Parse(total));
                midstakesList.Add(double.Parse(midstakes));

            }

            myPane.XAxis.MajorTic.IsBetweenLabels = false;
            myPane.XAxis.Scale.FontSpec.Size = 10;
            myPane.YAxis.Scale.FontSpec.Size = 10;

            myPane.XAxis.Scale.TextLabels = dates.ToArray();

            myPane.AddCurve("MTTs",
               null, totalList.ToArray(), Color.Blue);

            myPane.AddCurve("Midstakes",
               null, midstakesList.ToArray(), Color.Red);

            myPane.XAxis.Scale.MinGrace = 2000;

            // This recomputes the axis ranges after the curves are added; without it the scale
            // does not fit the data.
            zedGraphControl1.AxisChange();
        }
        #endregion
    }

}
