/*
 * Builds a fixed-size window that plots two line curves from rows of string arrays. The
 * constructor picks a title from TrendOrYear and _year, sorts the rows by their columns 2 and 3
 * with SortRows, then reads columns 0 and 1 as numbers and turns columns 2 and 3 into x-axis
 * labels. Both curves share one text x axis, so points are placed by row position rather than by a
 * numeric x value. SessionTracker.Start runs before the form is built and Stop runs after the axes
 * are recalculated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;
using System.Linq;
using System.ComponentModel;

namespace ChartViewing
{
    //class to build trend graph 
    internal class ChartForm : System.Windows.Forms.Form
    {
        // the component container 
        private System.ComponentModel.IContainer components;
        //the graph itself 
        private ZedGraphControl zedGraphControl1;
        //the data 
        private List<string[]> data;

        //dispose of form 
        protected override void Dispose(bool disposing)
        {
            // components can be null here because the constructor sets it to null before
            // InitializeComponent creates the container.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        //build the form itself 
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChartForm));
            this.zedGraphControl1 = new ZedGraph.ZedGraphControl();
            this.SuspendLayout();
            // 
            // zedGraphControl1 
            // 
            this.zedGraphControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zedGraphControl1.Location = new System.Drawing.Point(0, 0);
            this.zedGraphControl1.Name = Localization.StringTable.Get(545488);
            this.zedGraphControl1.ScrollGrace = 0;
            this.zedGraphControl1.ScrollMaxX = 0;
            this.zedGraphControl1.ScrollMaxY = 0;
            this.zedGraphControl1.ScrollMaxY2 = 0;
            this.zedGraphControl1.ScrollMinX = 0;
            this.zedGraphControl1.ScrollMinY = 0;
            this.zedGraphControl1.ScrollMinY2 = 0;
            this.zedGraphControl1.Size = new System.Drawing.Size(978, 599);
            this.zedGraphControl1.TabIndex = 0;
            // 
            // Form1 
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(978, 599);
            this.Controls.Add(this.zedGraphControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(Localization.StringTable.Get(545498))));
            this.Name = Localization.StringTable.Get(545522);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = Localization.StringTable.Get(545558);
            this.ResumeLayout(false);

        }

        //sort the data by date 
        public List<string[]> SortRows(List<string[]> allData)
        {
            // This is a selection sort: each pass finds the row with the smallest key among
            // positions i onward and swaps it into position i, so n rows take about n²/2
            // comparisons.
            for (int i = 0; i < allData.Count - 1; i++)
            {
                int minIndex = i;
                for (int j = i + 1; j < allData.Count; j++)
                {
                    // The key joins columns 2 and 3 with table text and compares ordinally, so
                    // every row needs at least four columns or indexing throws.
                    if (string.CompareOrdinal(allData[j][2] + Localization.StringTable.Get(545598) + allData[j][3] + Localization.StringTable.Get(545606), allData[minIndex][2] + Localization.StringTable.Get(545612) + allData[minIndex][3] + Localization.StringTable.Get(545620)) < 0)
                        minIndex = j;
                }
                // The swap also runs when minIndex equals i, which leaves the row in place.
                var tmp = allData[i];
                allData[i] = allData[minIndex];
                allData[minIndex] = tmp;
            }
            // The list is reordered in place, so the caller's list is changed and the returned
            // reference is that same list.
            return allData;
        }

        //constructor of the class 
        public ChartForm(List<string[]> allData, bool TrendOrYear, string _year)
        {
            components = null;
            Sessions.SessionTracker.Start();
            this.InitializeComponent();
            string title;
            if (TrendOrYear == true)
            {
                // This branch calls Equals on _year, so a null _year throws here, while the else
                // branch only concatenates it.
                if (_year.Equals(Localization.StringTable.Get(545626)))
                {
                    title = Localization.StringTable.Get(545638);
                }
                else
                    title = Localization.StringTable.Get(545690);
            }
            else
                title = Localization.StringTable.Get(545750) + _year;

            // Sorting before the read loop keeps the labels and both value lists in the same row
            // order.
            allData = SortRows(allData);

            // maintitle of the plot 
            GraphPane myPane = this.zedGraphControl1.GraphPane;
            myPane.Title.Text = title;
            myPane.Title.FontSpec.Size = 13f;


            // title of x axis 
            myPane.XAxis.Title.Text = Localization.StringTable.Get(545784);
            myPane.XAxis.Title.FontSpec.Size = 12f;

            // use text instead of number on xaxis 
            myPane.XAxis.Type = ZedGraph.AxisType.Text;

            // legend position 
            myPane.Legend.Position = ZedGraph.LegendPos.BottomFlushLeft;

            //no title on y axis 
            myPane.YAxis.Title.Text = "";

            //labels on x axis 
            List<string> lablearray = new List<string>();
            // bb/100 
            List<double> bb = new List<double>();
            // abl 
            List<double> abl = new List<double>();

            //read data 
            foreach (string[] row in allData)
            {
                string ablValue = row[0];
                string bbValue = row[1];
                string year = row[2];
                string month = row[3];

                // Labels and both value lists are filled in one loop, so label k always belongs to
                // point k of each curve.
                lablearray.Add(year + Localization.StringTable.Get(545812) + month + Localization.StringTable.Get(545820));
                // double.Parse uses the current culture and throws on text that is not a number,
                // which stops the constructor before the curves are added.
                abl.Add(double.Parse(ablValue));
                bb.Add(double.Parse(bbValue));
            }

            myPane.XAxis.MajorTic.IsBetweenLabels = false;
            myPane.XAxis.Scale.FontSpec.Size = 10f;
            myPane.YAxis.Scale.FontSpec.Size = 10f;
            myPane.XAxis.Scale.TextLabels = lablearray.ToArray();

            // X values are passed as null, so on the text axis each point takes its position from
            // its index in the array.
            myPane.AddCurve(Localization.StringTable.Get(545826), null, abl.ToArray(), System.Drawing.Color.Blue);
            myPane.AddCurve(Localization.StringTable.Get(545842), null, bb.ToArray(), System.Drawing.Color.Red);

            myPane.XAxis.Scale.MinGrace = 2000;

            //draw graph 
            this.zedGraphControl1.AxisChange();

            // Stop comes after AxisChange, so the tracked span covers building the form, sorting,
            // parsing and scaling.
            Sessions.SessionTracker.Stop();

        }

    }
}
