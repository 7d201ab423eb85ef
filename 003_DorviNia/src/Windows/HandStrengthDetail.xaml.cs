/*
 * Shows a hand range split into made-hand categories on a pie chart, and, when a slice is clicked,
 * split further into flush-draw and straight-draw pies for that category. Data comes either as a
 * DataSet whose first table has one row per made-hand value or as a dictionary keyed by made-hand
 * value. The constructor stores the source, runs the licence check and then fills the main pie. A
 * slice click records the selected value, explodes that slice and calls FillDrawCharts, which
 * reads the same stored source again for the draw counts. MadeHandValueString gives each value the
 * label and colour used by both the pie and the selection label.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using DorviNia;
using Visifire.Charts;
using Visifire.Commons;

namespace DorviNia.Windows
{
    /// <summary>
    /// Interaction logic for HandStrengthDetail.xaml
    /// </summary>
    public partial class HandStrengthDetail : Window
    {
        /// <summary>
        /// Source set by the DataSet constructor. FillDrawCharts checks it before the dictionary,
        /// so when it is set the dictionary is never read.
        /// </summary>
        private DataSet _chartData;
        /// <summary>
        /// Made-hand value of the last clicked slice, or -1 until a slice is clicked.
        /// </summary>
        private int _selectedMadeHandValue = -1;
        /// <summary>
        /// Source set by the dictionary constructor. As FillCharts and FillDrawCharts read it, each
        /// array holds the combo count at index 0, ten flush-draw counts at 1 to 10 and six
        /// straight-draw counts at 11 to 16.
        /// </summary>
        private Dictionary<int, int[]> _chartDataTable;
        /// <summary>
        /// Result of CheckLicense. The parameterless constructor never sets it, so it stays false
        /// there and Show does nothing.
        /// </summary>
        private bool _isLicensed;
        /// <summary>
        /// Bucket given by the caller. It is stored and exposed through Bucket, but this class's
        /// own chart code never reads it.
        /// </summary>
        private int _bucket = -1;
		 
		/// <summary>
		/// Both events are raised by the button click handlers with this window as sender, so a
		/// handler can read SelectedMadeHandValue and Bucket from it.
		/// </summary>
		public event RoutedEventHandler ExportHands;
        public event RoutedEventHandler ViewHands;

        /// <summary>
        /// Builds an empty window and loads the dark theme dictionary from the application's pack
        /// resources. No licence check runs here.
        /// </summary>
        public HandStrengthDetail()
        {
            InitializeComponent();
            this.Resources.Source = new Uri("pack://application:,,,/HoldemVision;component/resources/ExpressionDark.xaml");
        }

        /// <summary>
        /// Stores the DataSet and bucket before the licence check, so the fields are set even when
        /// the window ends up closed.
        /// </summary>
        public HandStrengthDetail(DataSet chartData, int bucket)
        {
            this.InitializeComponent();
            _chartData = chartData;
            _bucket = bucket;

            if (chartData != null)
            {
                // A table with fewer than ten columns has no draw breakdown. The draw panels are
                // hidden and the window shrinks to fit the main pie alone, and FillDrawCharts
                // returns early for the same tables.
                if (chartData.Tables[0].Columns.Count < 10)
                {
                    this.FlushDrawDetail.Visibility = Visibility.Hidden;
                    this.StraightDrawDetail.Visibility = Visibility.Hidden;
                    this.Width = 510;
                    this.Height = 560;
                }
            }

            // The pie is filled only when licensed. An unlicensed window has already been closed
            // inside CheckLicense.
            if (CheckLicense())
            this.FillCharts(chartData);
        }

        /// <summary>
        /// Unlike the DataSet overload, there is no column check here, so the draw panels keep the
        /// visibility set in XAML.
        /// </summary>
        public HandStrengthDetail(Dictionary<int, int[]> chartDataTable, int bucket)
        {
            this.InitializeComponent();
            _chartDataTable = chartDataTable;
            _bucket = bucket;

            if (CheckLicense())
            this.FillCharts(chartDataTable);
        }

        /// <summary>
        /// Asks the licence manager about the range-details feature and caches the answer for Show.
        /// On failure it shows a warning and closes the window before it was ever shown.
        /// </summary>
        private bool CheckLicense()
        {
            _isLicensed = LicenseManager.IsFeatureLicensed(LicensedFeatures.RangeDetails);
            if (!_isLicensed)
            {
                MessageBox.Show("This feature is only available with Hold'em Vision PRO", "Hold'em Vision", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                this.Close();
            }
            return _isLicensed;
        }

        /// <summary>
        /// Hides Window.Show, so a caller holding this type gets no window when the licence check
        /// failed. A call made through a plain Window reference still reaches the base Show.
        /// </summary>
        public new void Show()
        {
            if (_isLicensed) base.Show();
        }

        /// <summary>
        /// Rebuilds the made-hand pie from the first table. Column 0 holds the made-hand value and
        /// column 1 its combo count, both read as text and converted to int.
        /// </summary>
        public void FillCharts(DataSet chartData)
        {
            MadeHandValuePie.Series[0].DataPoints.Clear();
            
            // The first pass sums every combo count so that each slice's share is known while the
            // slices are built in the second pass.
            long total = 0;
            foreach (DataRow dr in chartData.Tables[0].Rows){
                total += Convert.ToInt32(dr[1].ToString());
            }
            
            foreach (DataRow dr in chartData.Tables[0].Rows)
            {
                String madeHandValue = dr[0].ToString();
                int comboCount = Convert.ToInt32(dr[1].ToString());
                Tuple<String, Brush> t = this.MadeHandValueString(Convert.ToInt32(madeHandValue));
                DataPoint dp = new DataPoint();
                dp.AxisXLabel = t.First;
                dp.YValue = comboCount;
                // The tooltip shows the raw numeric value, while the label uses the category name.
                dp.ToolTip = madeHandValue;

                // Only slices above 1.5% of the total get a label, which uses the #AxisXLabel
                // token for the category name set above. For example, with a total of 300, a slice
                // of 3 combos is 1% and stays unlabelled, while 6 combos is 2% and is labelled.
                if ( (double)comboCount/(double)total * 100 > 1.5)
                {
                  dp.LabelEnabled = true;
                  dp.LabelText = "#AxisXLabel";
                } else {
                  dp.LabelEnabled = false;
                  dp.LabelText = "";
                }

                // dp_MouseLeftButtonUp casts Tag straight to int, so Tag must hold a boxed int for
                // that cast to succeed.
                dp.MouseLeftButtonUp += dp_MouseLeftButtonUp;
                dp.Color = t.Second;
                dp.Tag = Convert.ToInt32(madeHandValue);
                MadeHandValuePie.Series[0].DataPoints.Add(dp);
            }
        }

        /// <summary>
        /// Works like the DataSet overload, but takes the combo count from index 0 of each array.
        /// Entries with zero combos get no slice at all.
        /// </summary>
        public void FillCharts(Dictionary<int, int[]> chartData)
        {
            MadeHandValuePie.Series[0].DataPoints.Clear();

            long total = 0;
            // The loops read only the keys present, in ascending order, so sparse keys such as
            // 10 or 20 are handled.
            foreach (int madehandvalue in chartData.Keys)
                total += chartData[madehandvalue][0];
 
            foreach (int madehandvalue in chartData.Keys.OrderBy(k => k))
            {
                // Skipped zero entries also added nothing to total, so the percentages of the
                // shown slices still add up to 100.
                if (chartData[madehandvalue][0] > 0)
                {
                    String madeHandValue = madehandvalue.ToString();
                    int comboCount = chartData[madehandvalue][0];
                    Tuple<String, Brush> t = this.MadeHandValueString(madehandvalue);
                    DataPoint dp = new DataPoint();
                    dp.AxisXLabel = t.First;
                    dp.YValue = comboCount;
                    dp.ToolTip = madeHandValue;

                    if ((double)comboCount / (double)total * 100 > 1.5)
                    {
                      dp.LabelEnabled = true;
                      dp.LabelText = "#AxisXLabel";
                    } else {
                      dp.LabelEnabled = false;
                      dp.LabelText = "";
                    }

                    dp.MouseLeftButtonUp += dp_MouseLeftButtonUp;
                    dp.Color = t.Second;
                    dp.Tag = Convert.ToInt32(madeHandValue);
                    MadeHandValuePie.Series[0].DataPoints.Add(dp);
                }
            }
        }

        /// <summary>
        /// Rebuilds the flush-draw and straight-draw pies and their legends for one made-hand
        /// value, using whichever source the constructor stored. Label, colour and count arrays
        /// share indices, so fd[i] pairs with flushDraws[i], flushDrawColors[i] and the legend
        /// elements named FDLegend and FDLegendItem with i appended.
        /// </summary>
        public void FillDrawCharts(int madeHandValue)
        {
            String[] flushDraws = { "No flush draw", 
                                    "Two card nut flush draw", 
                                    "Two card high flush draw", 
                                    "Two card low flush draw", 
                                    "One card nut flush draw", 
                                    "One card high flush draw", 
                                    "One card low flush draw", 
                                    "Two card back door nut flush draw", 
                                    "Two card back door flush draw", 
                                    "One card back door nut flush draw"
                                  };
            // The colours pair with flushDraws by index. The straight-draw pie also takes its
            // first six colours from this array.
            String[] flushDrawColors = { "#888888", 
                                         "#4386d8", 
                                         "#ff9a2e", 
                                         "#db443f", 
                                         "#a8d44f",
                                         "#8560b3",
                                         "#3cbfe3",
                                         "#AFD8F8",
                                         "#008E8E",
                                         "#8BBA00"
                                       };
            String[] straightDraws = { "No straight draw",
                                       "Two card open-ended straight draw",
                                       "Two card gut-shut straight draw", 
                                       "One card open-ended straight draw", 
                                       "One card gut-shot straight draw", 
                                       "Two card backdoor straight draw"
            };

            // Stays false when the DataSet has no row for the value. In that case both pies are
            // cleared, but the legends and panels keep their earlier state.
            bool hasMadeHand = false;
            int[] fd = new int[10];
            int[] sd = new int[6];
            if (_chartData != null)
            {
                // Tables without draw columns leave both pies exactly as they were.
                if (_chartData.Tables[0].Columns.Count < 10) return;

                // Every matching row is copied, so if a value appears on several rows, the last
                // one wins.
                foreach (DataRow dr in _chartData.Tables[0].Rows)
                {
                    if (Convert.ToInt32(dr[0].ToString()) == madeHandValue)
                    {
                        hasMadeHand = true;
                        // Columns 2 to 11 hold the ten flush-draw counts and columns 12 to 17 the
                        // six straight-draw counts. They are shifted down so they start at index 0
                        // in fd and sd.
                        for (int i = 2; i < 12; i++)
                        {
                            fd[i-2] = Convert.ToInt32(dr[i].ToString());
                        }
                        for (int i = 12; i < 18; i++)
                        {
                            sd[i-12] = Convert.ToInt32(dr[i].ToString());
                        }
                    }
                }
            } else if (_chartDataTable != null)
            {
                // The key is looked up directly. Slices only exist for keys with a positive count,
                // so a click always passes a key that is present.
                hasMadeHand = true;
                int[] drec = _chartDataTable[madeHandValue];
                // Indices 1 to 10 go to fd[0..9], and indices 11 to 16 go to sd[0..5].
                for (int i = 1; i < 11; i++)
                {
                    fd[i - 1] = drec[i];
                }
                for (int i = 11; i < 17; i++)
                {
                    sd[i - 11] = drec[i];
                }
            }

            // Both pies are cleared before refilling, so repeated clicks do not stack points from
            // earlier selections.
            FlushDrawPie.Series[0].DataPoints.Clear();
            StraightDrawPie.Series[0].DataPoints.Clear();

            if (hasMadeHand) { 
                for (int i = 0; i < 10; i++)
                {
                    // Only non-zero draw types get a slice and a visible legend row. For example,
                    // fd = {5, 0, ...} shows FDLegendItem0 and hides FDLegendItem1. Hidden keeps
                    // the row's layout space, so the legend does not reflow.
                    if (fd[i] > 0)
                    {
                        DataPoint dp = new DataPoint();
                        dp.AxisXLabel = flushDraws[i];
                        dp.YValue = fd[i];
                        dp.ToolTip = flushDraws[i].ToString();
                        // The #Percentage token makes the slice label show its share of this pie
                        // rather than the raw count.
                        dp.LabelText = "#Percentage%";
                        dp.Color = new SolidColorBrush(Common.ColorFromHex(flushDrawColors[i]));
                        FlushDrawPie.Series[0].DataPoints.Add(dp);
                        
                        // Legend elements are looked up by name, so the XAML must define FDLegend0
                        // to FDLegend9 and FDLegendItem0 to FDLegendItem9. If a name is absent,
                        // FindName returns null and the next line throws.
                        Rectangle r = (Rectangle)(this.FindName("FDLegend" + i));
                        r.Fill = dp.Color;

                        StackPanel sp = (StackPanel)(this.FindName("FDLegendItem" + i));
                        sp.Visibility = Visibility.Visible;
                    } else
                    {
                        StackPanel sp = (StackPanel)(this.FindName("FDLegendItem" + i));
                        sp.Visibility = Visibility.Hidden;
                    }
                }
                // Same pattern as the flush loop, over six straight-draw types.
                for (int i = 0; i < 6; i++)
                {
                    if (sd[i] > 0)
                    {
                        DataPoint dp = new DataPoint();
                        dp.AxisXLabel = straightDraws[i];
                        dp.YValue = sd[i];
                        dp.ToolTip = straightDraws[i].ToString();
                        dp.LabelText = "#Percentage%";
                        dp.Color = new SolidColorBrush(Common.ColorFromHex(flushDrawColors[i]));
                        StraightDrawPie.Series[0].DataPoints.Add(dp);

                        // Requires SDLegend0 to SDLegend5 and SDLegendItem0 to SDLegendItem5 in
                        // the XAML.
                        Rectangle r = (Rectangle)(this.FindName("SDLegend" + i));
                        r.Fill = dp.Color;

                        StackPanel sp = (StackPanel)(this.FindName("SDLegendItem" + i));
                        sp.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        StackPanel sp = (StackPanel)(this.FindName("SDLegendItem" + i));
                        sp.Visibility = Visibility.Hidden;
                    }
                }
                // The panels become visible only once a made hand is found. Narrow tables returned
                // earlier, so their panels stay hidden.
                FlushDrawDetail.Visibility = Visibility.Visible;
                StraightDrawDetail.Visibility = Visibility.Visible;
            }
        }

        public int SelectedMadeHandValue
        {
            get { return _selectedMadeHandValue; }
            set { _selectedMadeHandValue = value; }
        }

        public int Bucket
        {
            get { return _bucket; }
            set { _bucket = value; }
        }

        /// <summary>
        /// Handles clicks on every made-hand slice. It hides the help text, explodes the clicked
        /// slice, shows its name in the selection label and then rebuilds the draw pies for its
        /// value.
        /// </summary>
        void dp_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.HelpText.Visibility = Visibility.Collapsed;
            DataPoint dp = (DataPoint)sender;
            int madeHandValue = (int)dp.Tag;
            _selectedMadeHandValue = madeHandValue;
            // Every slice is reset here, so the slice exploded by an earlier click closes and only
            // the current one stays out.
            foreach (DataPoint d in MadeHandValuePie.Series[0].DataPoints)
            {
                if (d != dp) {
                    d.Exploded = false;
                } else {
                    d.Exploded = true;
                }
            }
            this.SelectedHandLabel.Visibility = Visibility.Visible;
            this.SelectedHandLabel.Text = "Selected hand: " + this.MadeHandValueString(madeHandValue).First;
            this.FillDrawCharts(madeHandValue);
        }

        /// <summary>
        /// Raises ViewHands with this window as sender and a new RoutedEventArgs. Nothing happens
        /// when no handler is attached.
        /// </summary>
        private void ViewHands_Click(object sender, RoutedEventArgs e)
        {
            if (ViewHands != null)
            {
                ViewHands(this, new RoutedEventArgs());
            }
        }

        /// <summary>
        /// Does the same forwarding as ViewHands_Click, but for ExportHands.
        /// </summary>
        private void ExportHands_Click(object sender, RoutedEventArgs e)
        {
            if (ExportHands != null)
            {
                ExportHands(this, new RoutedEventArgs());
            }
        }

        /// <summary>
        /// Maps a made-hand value to its display label and slice brush. Values come in blocks of
        /// related hands: the 20s, 40s, 60s and so on up to the 160s. Each colour is one of four
        /// base colours, either unchanged or lightened or darkened by a fraction through HslColor.
        /// For example, 23 uses cat2 unchanged, while 24 lightens cat2 by 0.1.
        /// </summary>
        private Tuple<String, Brush> MadeHandValueString(int madehandvalue)
        {
            // The base colours are parsed on every call, so every call returns new brushes.
            Color basecolor = Common.ColorFromHex("#FF35AACA");
            Color cat1 = Common.ColorFromHex("#FF3368A8");
            Color cat2 = Common.ColorFromHex("#FFCC7B25");
            Color cat3 = Common.ColorFromHex("#FFC93E39");

            switch (madehandvalue)
            {
                case 0:
                    return new Tuple<String, Brush>("No overcards", new SolidColorBrush(HslColor.FromColor(basecolor).Lighten(0.2).ToColor()));
                case 10:
                    return new Tuple<String, Brush>("Two overcards", new SolidColorBrush(basecolor));
                case 11:
                    return new Tuple<String, Brush>("One overcard", new SolidColorBrush(HslColor.FromColor(basecolor).Lighten(0.1).ToColor()));

                case 20:
                    return new Tuple<String, Brush>("Over pair", new SolidColorBrush(HslColor.FromColor(cat2).Darken(0.1).ToColor()));
                case 21:
                    return new Tuple<String, Brush>("Second pocket pair", new SolidColorBrush(HslColor.FromColor(cat1).Lighten(0.1).ToColor()));
                case 22:
                    return new Tuple<String, Brush>("Low pocket pair", new SolidColorBrush(HslColor.FromColor(cat1).Lighten(0.2).ToColor()));
                case 23:
                    return new Tuple<String, Brush>("TPTK", new SolidColorBrush(cat2));
                case 24:
                    return new Tuple<String, Brush>("TPGK", new SolidColorBrush(HslColor.FromColor(cat2).Lighten(0.1).ToColor()));
                case 25:
                    return new Tuple<String, Brush>("TPWK", new SolidColorBrush(HslColor.FromColor(cat1).Darken(0.1).ToColor()));
                case 26:
                    return new Tuple<String, Brush>("Second pair, Ace kicker", new SolidColorBrush(HslColor.FromColor(cat1).Lighten(0.1).ToColor()));
                case 27:
                    return new Tuple<String, Brush>("Second pair, non-Ace kicker", new SolidColorBrush(HslColor.FromColor(cat1).Lighten(0.15).ToColor()));
                case 28:
                    return new Tuple<String, Brush>("Bottom pair, Ace kicker", new SolidColorBrush(HslColor.FromColor(cat1).Lighten(0.2).ToColor()));
                case 29:
                    return new Tuple<String, Brush>("Bottom Pair, non-Ace kicker", new SolidColorBrush(HslColor.FromColor(cat1).Lighten(0.25).ToColor()));

                case 30:
                    return new Tuple<String, Brush>("Paired Board, two overcards", new SolidColorBrush(basecolor));
                case 31:
                    return new Tuple<String, Brush>("Paired board, one overcard", new SolidColorBrush(HslColor.FromColor(basecolor).Lighten(0.1).ToColor()));
                case 32:
                    return new Tuple<String, Brush>("Paired board, no overcards", new SolidColorBrush(HslColor.FromColor(basecolor).Lighten(0.15).ToColor()));

                case 40:
                    return new Tuple<String, Brush>("Top two pair", new SolidColorBrush(HslColor.FromColor(cat3).Lighten(0.2).ToColor()));
                case 41:
                    return new Tuple<String, Brush>("Top pair plus pair", new SolidColorBrush(HslColor.FromColor(cat3).Lighten(0.2).ToColor()));
                case 42:
                    return new Tuple<String, Brush>("Non top two pair", new SolidColorBrush(HslColor.FromColor(cat3).Lighten(0.25).ToColor()));
                case 43:
                    return new Tuple<String, Brush>("Top pair + paired board", new SolidColorBrush(HslColor.FromColor(cat2).Lighten(0.1).ToColor()));
                case 44:
                    return new Tuple<String, Brush>("Second pair + paired board", new SolidColorBrush(HslColor.FromColor(cat1).Lighten(0.15).ToColor()));
                case 45:
                    return new Tuple<String, Brush>("Low pair + paired board", new SolidColorBrush(HslColor.FromColor(cat1).Lighten(0.2).ToColor()));
                case 46:
                    return new Tuple<String, Brush>("Pocket overpair + lower paired board", new SolidColorBrush(HslColor.FromColor(cat2).Darken(0.2).ToColor()));
                case 47:
                    return new Tuple<String, Brush>("Pocket pair + higher paired board", new SolidColorBrush(HslColor.FromColor(cat1).Lighten(0.15).ToColor()));
                case 48:
                    return new Tuple<String, Brush>("Pocket pair + lower paired board", new SolidColorBrush(HslColor.FromColor(cat1).Lighten(0.2).ToColor()));
                case 49:
                    return new Tuple<String, Brush>("Two pairs on board", new SolidColorBrush(HslColor.FromColor(basecolor).Darken(0.2).ToColor()));

                case 60:
                    return new Tuple<String, Brush>("High set", new SolidColorBrush(HslColor.FromColor(cat3).Lighten(0.1).ToColor()));
                case 61:
                    return new Tuple<String, Brush>("Second set", new SolidColorBrush(HslColor.FromColor(cat3).Lighten(0.1).ToColor()));
                case 62:
                    return new Tuple<String, Brush>("Low set", new SolidColorBrush(HslColor.FromColor(cat3).Lighten(0.15).ToColor()));
                case 63:
                    return new Tuple<String, Brush>("High trips, high kicker", new SolidColorBrush(HslColor.FromColor(cat3).Lighten(0.1).ToColor()));
                case 64:
                    return new Tuple<String, Brush>("High trips, low kicker", new SolidColorBrush(HslColor.FromColor(cat3).Lighten(0.15).ToColor()));
                case 65:
                    return new Tuple<String, Brush>("Second trips, high kicker", new SolidColorBrush(HslColor.FromColor(cat3).Lighten(0.15).ToColor()));
                case 66:
                    return new Tuple<String, Brush>("Second trips, low kicker", new SolidColorBrush(HslColor.FromColor(cat3).Lighten(0.15).ToColor()));
                case 67:
                    return new Tuple<String, Brush>("Low trips, high kicker", new SolidColorBrush(HslColor.FromColor(cat3).Lighten(0.15).ToColor()));
                case 68:
                    return new Tuple<String, Brush>("Low trips, low kicker", new SolidColorBrush(HslColor.FromColor(cat3).Lighten(0.15).ToColor()));
                case 69:
                    return new Tuple<String, Brush>("Trips on board", new SolidColorBrush(HslColor.FromColor(basecolor).Darken(0.3).ToColor()));

                case 80:
                    return new Tuple<String, Brush>("Two card nut straight", new SolidColorBrush(cat3));
                case 81:
                    return new Tuple<String, Brush>("One card nut straight", new SolidColorBrush(cat3));
                case 82:
                    return new Tuple<String, Brush>("Two card straight", new SolidColorBrush(HslColor.FromColor(cat3).Darken(0.05).ToColor()));
                case 83:
                    return new Tuple<String, Brush>("One card straight", new SolidColorBrush(HslColor.FromColor(cat3).Darken(0.05).ToColor()));
                case 84:
                    return new Tuple<String, Brush>("Straight on board", new SolidColorBrush(HslColor.FromColor(cat3).Darken(0.05).ToColor()));

                case 100:
                    return new Tuple<String, Brush>("Three flush board, nut flush", new SolidColorBrush(HslColor.FromColor(cat3).Darken(0.1).ToColor()));
                case 101:
                    return new Tuple<String, Brush>("Three flush board, high flush", new SolidColorBrush(HslColor.FromColor(cat3).Darken(0.1).ToColor()));
                case 102:
                    return new Tuple<String, Brush>("Three flush board, low flush", new SolidColorBrush(HslColor.FromColor(cat3).Darken(0.05).ToColor()));
                case 103:
                    return new Tuple<String, Brush>("Four flush board, nut flush", new SolidColorBrush(HslColor.FromColor(cat3).Darken(0.1).ToColor()));
                case 104:
                    return new Tuple<String, Brush>("Four flush board, high flush", new SolidColorBrush(HslColor.FromColor(cat3).Darken(0.1).ToColor()));
                case 105:
                    return new Tuple<String, Brush>("Four flush board, low flush", new SolidColorBrush(HslColor.FromColor(cat3).Darken(0.05).ToColor()));
                case 106:
                    return new Tuple<String, Brush>("Flush board, nut flush", new SolidColorBrush(HslColor.FromColor(cat3).Darken(0.1).ToColor()));
                case 107:
                    return new Tuple<String, Brush>("Flush board, high flush", new SolidColorBrush(HslColor.FromColor(cat3).Darken(0.1).ToColor()));
                case 108:
                    return new Tuple<String, Brush>("Flush board, low flush", new SolidColorBrush(HslColor.FromColor(cat3).Darken(0.05).ToColor()));

                case 120:
                    return new Tuple<String, Brush>("Full house with PP, no trips on board", new SolidColorBrush(HslColor.FromColor(cat3).Darken(0.15).ToColor()));
                case 121:
                    return new Tuple<String, Brush>("Full house with PP, trips on board", new SolidColorBrush(HslColor.FromColor(cat3).Darken(0.15).ToColor()));
                case 122:
                    return new Tuple<String, Brush>("Two card Full house without PP", new SolidColorBrush(HslColor.FromColor(cat3).Darken(0.15).ToColor()));
                case 123:
                    return new Tuple<String, Brush>("One card Full house, trips on board", new SolidColorBrush(HslColor.FromColor(cat3).Darken(0.15).ToColor()));
                case 124:
                    return new Tuple<String, Brush>("One card Full house, top pair", new SolidColorBrush(HslColor.FromColor(cat3).Darken(0.15).ToColor()));
                case 125:
                    return new Tuple<String, Brush>("One card Full house, bottom pair", new SolidColorBrush(HslColor.FromColor(cat3).Darken(0.15).ToColor()));
                case 126:
                    return new Tuple<String, Brush>("Full house on board", new SolidColorBrush(HslColor.FromColor(cat3).Darken(0.15).ToColor()));

                case 140:
                    return new Tuple<String, Brush>("Four of a kind with PP", new SolidColorBrush(HslColor.FromColor(cat3).Darken(0.2).ToColor()));
                case 141:
                    return new Tuple<String, Brush>("Four of a kind without PP", new SolidColorBrush(HslColor.FromColor(cat3).Darken(0.2).ToColor()));
                case 142:
                    return new Tuple<String, Brush>("Four of a kind on board", new SolidColorBrush(HslColor.FromColor(cat3).Darken(0.2).ToColor()));

                case 160:
                    return new Tuple<String, Brush>("Two card straight flush", new SolidColorBrush(HslColor.FromColor(cat3).Darken(0.25).ToColor()));
                case 161:
                    return new Tuple<String, Brush>("One card straight flush", new SolidColorBrush(HslColor.FromColor(cat3).Darken(0.25).ToColor()));
                case 162:
                    return new Tuple<String, Brush>("Straight flush on board", new SolidColorBrush(HslColor.FromColor(cat3).Darken(0.25).ToColor()));
            }

            // A value with no case, such as 50, gets the label Unknown and a gray brush instead of
            // an exception.
            return new Tuple<String, Brush>("Unknown", Brushes.Gray);
        }
    }
}
