/*
 * Wraps a Visifire chart with editable title and subtitle text; FillChart holds a delegate that
 * callers can assign to fill the chart.
 */
using System.Windows;
using System.Windows.Controls;

namespace DorviNia
{
    public partial class ScatterChart : UserControl
    {
        public FillScatterChartDelegate FillChart;
        
        public ScatterChart()
        {
            InitializeComponent();
        }

        public Visifire.Charts.Chart Chart
        {
            get { return PlayerProfileScatterChart; }
        }

        public string Title
        {
            get { return ChartTitle.Text; }
            set { ChartTitle.Text = value; }
        }

        public string Subtitle
        {
            get { return ChartSubtitle.Text; }
            set { ChartSubtitle.Text = value; }
        }
    }
}
