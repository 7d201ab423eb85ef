/*
 * Groups three line charts, labelled flop, turn and river, under one title and subtitle. Callers
 * reach each chart through its property to add points, and ClearAllCharts empties them before
 * refilling. The title and subtitle properties read and write the text blocks directly, with no
 * stored copy.
 */
using System.Windows.Controls;

namespace DorviNia
{
    // Summary:
    //     Represents a user control that performs flop, turn and river elements.
    public partial class LineCharts : UserControl
    {
        #region Construction
        public LineCharts()
        {
            this.InitializeComponent();
        }
        #endregion

        #region Properties
        public string Title
        {
            get
            {
                return ChartTitle.Text;
            }

            set
            {
                ChartTitle.Text = value;
            }
        }

        public string Subtitle
        {
            get
            {
                return ChartSubtitle.Text;
            }

            set
            {
                ChartSubtitle.Text = value;
            }
        }

        public Visifire.Charts.Chart FlopChart
        {
            get
            {
                return FlopActionChart;
            }
        }

        public Visifire.Charts.Chart TurnChart
        {
            get
            {
                return TurnActionChart;
            }
        }

        public Visifire.Charts.Chart RiverChart
        {
            get
            {
                return RiverActionChart;
            }
        }
        #endregion 

        /// <summary>
        /// Clears only series 0 of each chart, so each chart is expected to have at least one
        /// series; any further series keep their points.
        /// </summary>
        public void ClearAllCharts()
        {
            this.FlopChart.Series[0].DataPoints.Clear();
            this.TurnChart.Series[0].DataPoints.Clear();
            this.RiverChart.Series[0].DataPoints.Clear();
        }
    }
}
