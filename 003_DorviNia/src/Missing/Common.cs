// The part's shared helpers (missing from the sources), written from their callers: connection string from
// Settings, the log4net logger, settings-changed notification, chart filling, legend colours, export file name.
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using log4net;
using Visifire.Charts;

namespace DorviNia
{
    public class Common
    {
        static readonly object Sync = new object();
        static Common _instance;

        public static Common Instance()
        {
            lock (Sync) return _instance ?? (_instance = new Common());
        }

        public ILog Logger { get; } = LogManager.GetLogger(typeof(Common));

        /// <summary>Built from the saved database settings each time it is read.</summary>
        public string ConnectionString
        {
            get
            {
                var s = Properties.Settings.Default;
                return String.Format("Server={0};Port={1};User Id={2};Password={3};Database={4};", s.Server, s.Port, s.User, s.Password, s.Database);
            }
        }

        public event SettingsChangedEventHandler SettingsChanged;

        public void OnSettingsChanged()
        {
            if (SettingsChanged != null) SettingsChanged();
        }

        // Hand strength categories as the charts number them: category N is strength N (HandClassificationCategory),
        // 1 nothing .. 6 two pair or better; its data points carry Tag 7 - N.
        public const string HandStrengthCategory1_Name = "Nothing";
        public const string HandStrengthCategory2_Name = "Pair";
        public const string HandStrengthCategory3_Name = "Top pair, weak kicker";
        public const string HandStrengthCategory4_Name = "Top pair, good kicker or better";
        public const string HandStrengthCategory5_Name = "Good draw";
        public const string HandStrengthCategory6_Name = "Two pair or better";

        /// <summary>Name of a data point Tag: 6 = category 1 (nothing) ... 1 = category 6 (two pair or better), 7/8 the unknown hands, 0 all hands.</summary>
        public static string HandStrengthToString(int handStrength)
        {
            switch (handStrength)
            {
                case 6: return HandStrengthCategory1_Name;
                case 5: return HandStrengthCategory2_Name;
                case 4: return HandStrengthCategory3_Name;
                case 3: return HandStrengthCategory4_Name;
                case 2: return HandStrengthCategory5_Name;
                case 1: return HandStrengthCategory6_Name;
                case 7: return "Unknown (Won)";
                case 8: return "Unknown (Folded)";
                default: return "any hand";
            }
        }

        static Brush BrushOf(string hex) { return new SolidColorBrush(ColorFromHex(hex)); }

        public static Brush LegendHandStrengthCategory1Color { get { return BrushOf("#1F6FB5"); } }
        public static Brush LegendHandStrengthCategory2Color { get { return BrushOf("#8B4FC8"); } }
        public static Brush LegendHandStrengthCategory3Color { get { return BrushOf("#2EA043"); } }
        public static Brush LegendHandStrengthCategory4Color { get { return BrushOf("#A7C93A"); } }
        public static Brush LegendHandStrengthCategory5Color { get { return BrushOf("#F0B429"); } }
        public static Brush LegendHandStrengthCategory6Color { get { return BrushOf("#D1453B"); } }
        public static Brush LegendUnknownColor { get { return BrushOf("#808080"); } }
        public static Brush LegendUnknown_WonBrush { get { return BrushOf("#A0A0A0"); } }
        public static Brush LegendUnknown_FoldedBrush { get { return BrushOf("#606060"); } }

        public static Brush ColorForCategory(HandClassificationCategory category)
        {
            return Legend[(int)category - 1];
        }

        static Brush[] Legend
        {
            get { return new[] { LegendHandStrengthCategory1Color, LegendHandStrengthCategory2Color, LegendHandStrengthCategory3Color, LegendHandStrengthCategory4Color, LegendHandStrengthCategory5Color, LegendHandStrengthCategory6Color, LegendUnknown_WonBrush, LegendUnknown_FoldedBrush }; }
        }

        static Uri Icon(string name) { return new Uri("pack://application:,,,/HoldemVision;component/resources/" + name); }
        public static Uri SaveIconUri { get { return Icon("save.png"); } }
        public static Uri ReplayIconUri { get { return Icon("replay.png"); } }
        public static Uri DetailsIconUri { get { return Icon("details.png"); } }
        public static Uri EquityVsRangeIconUri { get { return Icon("equity.png"); } }

        /// <summary>"#RRGGBB" or "#AARRGGBB".</summary>
        public static Color ColorFromHex(string hex)
        {
            string t = hex.TrimStart('#');
            byte a = t.Length == 8 ? Convert.ToByte(t.Substring(0, 2), 16) : (byte)255;
            int i = t.Length == 8 ? 2 : 0;
            return Color.FromArgb(a, Convert.ToByte(t.Substring(i, 2), 16), Convert.ToByte(t.Substring(i + 2, 2), 16), Convert.ToByte(t.Substring(i + 4, 2), 16));
        }

        /// <summary>The [Description] of an enum value, or its name.</summary>
        public static string GetEnumValueDescription(Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            var attribute = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute != null ? attribute.Description : value.ToString();
        }

        /// <summary>Asks where to export hands; null when cancelled.</summary>
        public static string GetExportFilename()
        {
            var dialog = new Microsoft.Win32.SaveFileDialog { FileName = "Hands", DefaultExt = ".txt", Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*" };
            return dialog.ShowDialog() == true ? dialog.FileName : null;
        }

        public static bool AreAllValidNumericChars(string text)
        {
            return text.All(c => char.IsDigit(c) || c == '.');
        }

        public static bool AreAllValidIntegerChars(string text)
        {
            return text.All(char.IsDigit);
        }

        static readonly string[] CategoryColumns = { "strengthcategory1total", "strengthcategory2total", "strengthcategory3total", "strengthcategory4total", "strengthcategory5total", "strengthcategory6total", "unknownwonhandtotal", "unknownfoldedhandtotal" };
        static readonly int[] CategoryTags = { 6, 5, 4, 3, 2, 1, 7, 8 };

        /// <summary>
        /// One column per hand strength category (8 series) for every size bucket row
        /// (sizebucket in 10 % of the pot, strengthcategory1total..6total, unknownwonhandtotal, unknownfoldedhandtotal).
        /// </summary>
        public void PopulateBarChart(DataSet chartData, HistogramAndPieChart chartContainer, ContextMenu menu, MouseButtonEventHandler rightButtonUp)
        {
            chartContainer.ChartData = chartData;
            chartContainer.ClearHistogramData();
            Chart chart = chartContainer.Histogram;
            double totalHands = 0, maxHandCount = 0;
            foreach (DataRow row in chartData.Tables[0].Rows)
            {
                double bucket = Convert.ToDouble(row["sizebucket"]);
                double rowTotal = CategoryColumns.Sum(c => Convert.ToDouble(row[c]));
                totalHands += rowTotal;
                maxHandCount = Math.Max(maxHandCount, rowTotal);
                for (int i = 0; i < CategoryColumns.Length; i++)
                {
                    double value = Convert.ToDouble(row[CategoryColumns[i]]);
                    var dp = new DataPoint
                    {
                        AxisXLabel = String.Format("{0}-{1}%", bucket * 10, (bucket + 1) * 10),
                        XValue = bucket,
                        YValue = value / (chartContainer.ShowYAxisAsPercentage ? rowTotal : 100) * 100,
                        ToolTipText = String.Format("{0} {1:P0} ({2} hands)", HandStrengthToString(CategoryTags[i]), value / rowTotal, value),
                        Color = Legend[i],
                        Tag = CategoryTags[i],
                        ContextMenu = menu
                    };
                    dp.MouseRightButtonUp += rightButtonUp;
                    chart.Series[i].DataPoints.Add(dp);
                }
            }
            chart.AxesY[0].Title = chartContainer.ShowYAxisAsPercentage ? "Percentage" : "Hand Count";
            chart.AxesY[0].AxisMaximum = chartContainer.ShowYAxisAsPercentage ? 100 : (object)maxHandCount;
            chartContainer.Subtitle = String.Format("{0:N0} hands", totalHands);
        }

        /// <summary>The same categories summed over all buckets, as pie slices.</summary>
        public void PopulatePieChart(DataSet chartData, HistogramAndPieChart chartContainer)
        {
            chartContainer.ClearPieChartData();
            DataTable table = chartData.Tables[0];
            double total = table.Rows.Cast<DataRow>().Sum(r => CategoryColumns.Sum(c => Convert.ToDouble(r[c])));
            for (int i = 0; i < CategoryColumns.Length; i++)
            {
                double value = table.Rows.Cast<DataRow>().Sum(r => Convert.ToDouble(r[CategoryColumns[i]]));
                chartContainer.Pie.Series[0].DataPoints.Add(new DataPoint
                {
                    AxisXLabel = HandStrengthToString(CategoryTags[i]),
                    YValue = value,
                    LabelText = String.Format("{0:P0}", total > 0 ? value / total : 0),
                    LabelEnabled = value > 0,
                    ToolTipText = String.Format("{0} {1:P0} ({2} hands)", HandStrengthToString(CategoryTags[i]), total > 0 ? value / total : 0, value),
                    Color = Legend[i],
                    Tag = CategoryTags[i]
                });
            }
        }
    }
}
