/*
 * Draws six 13×13 starting-hand grids, one per table position, from a count matrix indexed
 * [position, row, column], and fills a bar chart with the hands per position. Each cell is colored
 * by its count relative to the largest count in any grid. ShowGrid must run first, because it
 * stores the matrix that the button-visibility helpers and the click handlers read later. Cells
 * with a count above zero carry a StartingHand tag, a tooltip, and the caller's context menu and
 * right-click handler. The equity and combos buttons open PreflopEquity or PostFlopCombinations
 * windows for a position, and only for positions holding at least one hand.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Visifire.Charts;
using DorviNia.Windows;

namespace DorviNia
{
	/// <summary>
	/// Interaction logic for HandRangeChart.xaml
	/// </summary>
	public partial class HandRangeChart : UserControl
	{
		/// <summary>
		/// Set by ShowGrid and read by the Enable helpers and the ShowCalculator and ShowCombos
		/// handlers; null until ShowGrid has run.
		/// </summary>
		int[,,] _startingHandRangeMatrix;
		/// <summary>
		/// Read only while cell brushes are built, so a change takes effect on the next ShowGrid
		/// call.
		/// </summary>
		private bool useColorBlindPalette;

		public HandRangeChart()
		{
			this.InitializeComponent();
		}

		public string Title
		{
			set { ChartTitle.Text = value; }
			get { return ChartTitle.Text; }
		}

		public string Subtitle
		{
			set { ChartSubtitle.Text = value; }
			get { return ChartSubtitle.Text; }
		}

		public bool UseColorBlindPalette
		{
			set { useColorBlindPalette = value; }
			get { return useColorBlindPalette; }
		}
		
		/// <summary>
		/// Drawing is fixed at positions 0–5 and rows and columns 0–12, so the matrix needs at
		/// least 6×13×13 entries. Each call clears and rebuilds every grid and the chart series, so
		/// repeated calls replace elements rather than stacking them.
		/// </summary>
		public void ShowGrid(
			int[,,] startingHandRangeMatrix,
			ContextMenu contextMenu,
			MouseButtonEventHandler mouseButtonEventHandler)
		{
			// Stored before the Enable calls below because those helpers read the field, not the
			// parameter.
			_startingHandRangeMatrix = startingHandRangeMatrix;		
			this.Visibility = Visibility.Visible;
			// Gap in pixels between cells, and between the label row and column and the cells.
			int padding = 2;	
		
			EnableEquityCalculatorButtons();
			EnablePostFlopCombosButtons();
		
			HandsByPositionChart.Series[0].DataPoints.Clear();
			
			// Draw grids
			int[] TotalHandsInAllGrids = new int[7];
			int TotalHandsInChart = 0;

			for (int position = 0; position < 6; position++)
			{
				// Get total hands in each grid
				TotalHandsInAllGrids[position] = SumMatrix(startingHandRangeMatrix, position);
				TotalHandsInChart += TotalHandsInAllGrids[position];
			}

			for (int position = 0; position < 6; position++)
			{
				// Clear canvas and set visibility to visible
				Canvas grid = (Canvas)this.FindName("CardGrid" + position.ToString());
				grid.Children.Clear();
				grid.Visibility = Visibility.Visible;

				// Calculate box size based on grid size
				double boxwidth = (grid.Width - (14 * padding)) / 15;

				// Find the largest hand count in any cell of any grid
				int maxHandCount = MaxMatrix(startingHandRangeMatrix);

				// Create boxes
				double AverageEquity = 0;
				// Cells are sized from the grid width as (Width − 14 × padding) / 15; e.g. a width
				// of 200 and padding of 2 give (200 − 28) / 15 ≈ 11.47. Row 0 and column 0 of the
				// layout hold the rank labels, so cell (row, col) starts at (row + 1) × (boxwidth
				// + padding).
				for (int row = 0; row <= 12; row++)
				{
					for (int col = 0; col <= 12; col++)
					{
						Rectangle box = new Rectangle();
						box.SetValue(FrameworkElement.WidthProperty, boxwidth);
						box.SetValue(FrameworkElement.HeightProperty, boxwidth);
						box.SetValue(Canvas.TopProperty, (row + 1) * boxwidth + (row + 1) * padding);
						box.SetValue(Canvas.LeftProperty, (col + 1) * boxwidth + (col + 1) * padding);

						// Cells get a fill only when this position has hands; otherwise Fill stays
						// at its default of null. Because this position's total is above zero,
						// maxHandCount is at least 1, and count / maxHandCount lies in 0..1. For
						// example, a count of 45 with a maximum of 100 gives 0.45.
						if (TotalHandsInAllGrids[position] > 0)
						{
							box.Fill = ColorHandEquity((double)startingHandRangeMatrix[position, row, col] / maxHandCount);

							// Adds the share of the 1326 two-card combinations this cell stands
							// for: 6 for a pair on the diagonal, 4 for suited (column above row),
							// 12 for offsuit. Presence counts, not the hand count, so a range of
							// only AA and AKs sums to 10/1326 ≈ 0.75%.
							if (startingHandRangeMatrix[position, row, col] >= 1)
							{
								if ( row==col )
									AverageEquity += (double)6 / 1326;
								else if ( col > row )
									AverageEquity += (double)4 / 1326;
								else
									AverageEquity += (double)12 / 1326;
							}
						}

						box.Stroke = Brushes.Gray;

						// The StartingHand tag lets a right-click handler read which position and
						// cell was clicked.
						if (startingHandRangeMatrix[position,row,col] > 0)
						{
							box.Tag = new StartingHand(position,row,col);
							box.ContextMenu = contextMenu;
							if (mouseButtonEventHandler != null)
								box.MouseRightButtonUp += mouseButtonEventHandler;
							// Pluralizes the tooltip: a count of 1 gives "1 hand", a count of 3
							// gives "3 hands".
							box.ToolTip = startingHandRangeMatrix[position,row,col].ToString() + " hand" + (startingHandRangeMatrix[position,row,col]>1?"s":String.Empty);
						}

						grid.Children.Add(box);
					}
				}

				// Ranks run from ace down to two, the same order as StartingHand.cardChars, so
				// index 0 is the top row and the leftmost column.
				var CardIndexes = new[] { "A", "K", "Q", "J", "T", "9", "8", "7", "6", "5", "4", "3", "2" };

				// Create indexes across top
				for (int row = 0; row < 13; row++)
				{
					TextBlock index = new TextBlock();
					index.Text = CardIndexes[row];
					index.FontSize = 8;
					index.SetValue(Canvas.TopProperty, (double)0.1);
					index.SetValue(Canvas.LeftProperty, (double)((row + 1) * boxwidth + (row + 2) * padding));
					index.Foreground = new SolidColorBrush(Colors.Gray);
					grid.Children.Add(index);

					TextBlock index2 = new TextBlock();
					index2.Text = CardIndexes[row];
					index2.FontSize = 8;
					index2.SetValue(Canvas.TopProperty, (double)((row + 1) * boxwidth + (row + 1) * padding));
					index2.SetValue(Canvas.LeftProperty, (double)2);
					index2.Foreground = new SolidColorBrush(Colors.Gray);
					grid.Children.Add(index2);
				}
						 
				// Subtitle TextBlocks are looked up by name and may be absent. The combination
				// share, shown as a percentage with one decimal, appears only when this position
				// has hands.
				TextBlock Title = (TextBlock)this.FindName("CardGrid" + position.ToString() + "Subtitle");
				if ( Title != null )
				  if ( TotalHandsInAllGrids[position]>0 )
				    Title.Text = String.Format("{0} hands, {1:P1}", TotalHandsInAllGrids[position], AverageEquity);
				  else
				    Title.Text = String.Format("{0} hands", TotalHandsInAllGrids[position]);
			}
		
			// Add grids to bar chart
			DataPoint EarlyPosition = new DataPoint();
			// Bars go in the order EP, MP, CO, BTN, SB, BB, which maps to matrix positions 2, 3,
			// 4, 5, 0, 1.
			EarlyPosition.AxisXLabel = "EP";
			EarlyPosition.YValue = TotalHandsInAllGrids[2];
			EarlyPosition.Color = Common.LegendUnknownColor;
			HandsByPositionChart.Series[0].DataPoints.Add(EarlyPosition);
		
			DataPoint MiddlePosition = new DataPoint();
			MiddlePosition.AxisXLabel = "MP";
			MiddlePosition.YValue = TotalHandsInAllGrids[3];
			MiddlePosition.Color = Common.LegendUnknownColor;
			HandsByPositionChart.Series[0].DataPoints.Add(MiddlePosition);
			
			DataPoint CutoffPosition = new DataPoint();
			CutoffPosition.AxisXLabel = "CO";
			CutoffPosition.YValue = TotalHandsInAllGrids[4];
			CutoffPosition.Color = Common.LegendUnknownColor;
			HandsByPositionChart.Series[0].DataPoints.Add(CutoffPosition);
			
			DataPoint ButtonPosition = new DataPoint();
			ButtonPosition.AxisXLabel = "BTN";
			ButtonPosition.YValue = TotalHandsInAllGrids[5];
			ButtonPosition.Color = Common.LegendUnknownColor;
			HandsByPositionChart.Series[0].DataPoints.Add(ButtonPosition);
			
			DataPoint SmallBlindPosition = new DataPoint();
			SmallBlindPosition.AxisXLabel = "SB";
			SmallBlindPosition.YValue = TotalHandsInAllGrids[0];
			SmallBlindPosition.Color = Common.LegendUnknownColor;
			HandsByPositionChart.Series[0].DataPoints.Add(SmallBlindPosition);
			
			DataPoint BigBlindPosition = new DataPoint();
			BigBlindPosition.AxisXLabel = "BB";
			BigBlindPosition.YValue = TotalHandsInAllGrids[1];
			BigBlindPosition.Color = Common.LegendUnknownColor;
			HandsByPositionChart.Series[0].DataPoints.Add(BigBlindPosition);
		}

		/// <summary>
		/// Shows each position's post-flop combinations button only when that position has at least
		/// one hand in the stored matrix. Positions 0–5 map to SB, BB, EP, MP, Cutoff and Button.
		/// </summary>
		private void EnablePostFlopCombosButtons()
		{
			if (SumMatrix(_startingHandRangeMatrix, 0) > 0)
				PostflopCombosSB.Visibility = Visibility.Visible;
			else
				PostflopCombosSB.Visibility = Visibility.Collapsed;

			if (SumMatrix(_startingHandRangeMatrix, 1) > 0)
				PostflopCombosBB.Visibility = Visibility.Visible;
			else
				PostflopCombosBB.Visibility = Visibility.Collapsed;

			if (SumMatrix(_startingHandRangeMatrix, 2) > 0)
				PostflopCombosEP.Visibility = Visibility.Visible;
			else
				PostflopCombosEP.Visibility = Visibility.Collapsed;

			if (SumMatrix(_startingHandRangeMatrix, 3) > 0)
				PostflopCombosMP.Visibility = Visibility.Visible;
			else
				PostflopCombosMP.Visibility = Visibility.Collapsed;

			if (SumMatrix(_startingHandRangeMatrix, 4) > 0)
				PostflopCombosCutoff.Visibility = Visibility.Visible;
			else
				PostflopCombosCutoff.Visibility = Visibility.Collapsed;

			if (SumMatrix(_startingHandRangeMatrix, 5) > 0)
				PostflopCombosButton.Visibility = Visibility.Visible;
			else
				PostflopCombosButton.Visibility = Visibility.Collapsed;
		}


		/// <summary>
		/// Applies the same per-position rule to the pre-flop equity buttons.
		/// </summary>
		private void EnableEquityCalculatorButtons()
		{
			if (SumMatrix(_startingHandRangeMatrix, 0) > 0)
				PreflopEquityVsSB.Visibility = Visibility.Visible;
			else
				PreflopEquityVsSB.Visibility = Visibility.Collapsed;

			if (SumMatrix(_startingHandRangeMatrix, 1) > 0)
				PreflopEquityVsBB.Visibility = Visibility.Visible;
			else
				PreflopEquityVsBB.Visibility = Visibility.Collapsed;

			if (SumMatrix(_startingHandRangeMatrix, 2) > 0)
				PreflopEquityVsEP.Visibility = Visibility.Visible;
			else
				PreflopEquityVsEP.Visibility = Visibility.Collapsed;

			if (SumMatrix(_startingHandRangeMatrix, 3) > 0)
				PreflopEquityVsMP.Visibility = Visibility.Visible;
			else
				PreflopEquityVsMP.Visibility = Visibility.Collapsed;

			if (SumMatrix(_startingHandRangeMatrix, 4) > 0)
				PreflopEquityVsCutoff.Visibility = Visibility.Visible;
			else
				PreflopEquityVsCutoff.Visibility = Visibility.Collapsed;

			if (SumMatrix(_startingHandRangeMatrix, 5) > 0)
				PreflopEquityVsButton.Visibility = Visibility.Visible;
			else
				PreflopEquityVsButton.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Largest cell count within one position. The result starts at 0, so an all-zero slice
		/// returns 0.
		/// </summary>
		public int MaxMatrix(int[,,] matrix, int position)
		{
			int result = 0;
	
			for (int row=0; row<=matrix.GetUpperBound(1); row++)
			{
				for (int col=0; col<=matrix.GetUpperBound(2); col++)
				{
					if (matrix[position,row,col] > result) 
						result = matrix[position,row,col];
				}
			}

			return result;
		}

		/// <summary>
		/// Largest cell count across positions 0–5. ShowGrid scales every grid by this one value,
		/// so colors can be compared across positions.
		/// </summary>
		public int MaxMatrix(int[,,] matrix)
		{
			int result = 0;

			for (int position = 0; position < 6; position++)
			{
				for (int row = 0; row <= matrix.GetUpperBound(1); row++)
				{
					for (int col = 0; col <= matrix.GetUpperBound(2); col++)
					{
						if (matrix[position, row, col] > result)
							result = matrix[position, row, col];
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Total hand count for one position. ShowGrid, the Enable helpers and both window openers
		/// treat a result of 0 as an empty position.
		/// </summary>
		public int SumMatrix(int[,,] matrix, int position)
		{
			int result = 0;

			for (int row=0; row<=matrix.GetUpperBound(1); row++)
			{
				for (int col=0; col<=matrix.GetUpperBound(2); col++)
				{
					result += matrix[position, row, col];
				}
			}

			return result;
		}

		/// <summary>
		/// Copies one position's row-by-column slice into a new double array sized from the matrix
		/// bounds, the form passed to PostFlopCombinations.ShowCombos.
		/// </summary>
		public double[,] ExtractPosition(int[,,] matrix, int position)
		{
			double[,] result = new double[matrix.GetUpperBound(1) + 1, matrix.GetUpperBound(2) + 1];

			for (int row = 0; row <= matrix.GetUpperBound(1); row++)
			{
				for (int col = 0; col <= matrix.GetUpperBound(2); col++)
				{
					result[row, col] = matrix[position, row, col];
				}
			}

			return result;
		}
		
		/// <summary>
		/// Buckets a 0..1 ratio into tenths. A value of 0 or below gets colors[0], values above 0
		/// and under 0.1 get colors[1], and so on up to 0.9 and above, which gets colors[10]; e.g.
		/// 0.45 gives colors[5]. The palette is chosen by useColorBlindPalette.
		/// </summary>
		private Brush ColorHandEquity(double winPercent)
		{
			string[] normalColors = {
										"#111111",
		                            "#006600",
		                            "#009900",
		                            "#00cf02",
		                            "#99ff33",
		                            "#ffff00",
		                            "#fecb00",
		                            "#ff9900",
		                            "#ff6602",
		                            "#fe0005",
		                            "#cc0001" };
			string[] colorBlindColors = {
											"#111111",
		                                    "#ff0000",
		                                    "#ff3300",
		                                    "#ff6600",
		                                    "#ff9900",
		                                    "#ffcc33",
		                                    "#ffff00",
		                                    "#ffff99",
		                                    "#99ccff",
		                                    "#3399ff",
		                                    "#0000cc" };

			string[] colors;
			if (useColorBlindPalette == false)
				colors = normalColors;
			else
				colors = colorBlindColors;

			if (winPercent >= .9)
				return new SolidColorBrush(ColorFromHex(colors[10]));
			else if (winPercent >= .8 && winPercent < .9)
				return new SolidColorBrush(ColorFromHex(colors[9]));
			else if (winPercent >= .7 && winPercent < .8)
				return new SolidColorBrush(ColorFromHex(colors[8]));
			else if (winPercent >= .6 && winPercent < .7)
				return new SolidColorBrush(ColorFromHex(colors[7]));
			else if (winPercent >= .5 && winPercent < .6)
				return new SolidColorBrush(ColorFromHex(colors[6]));
			else if (winPercent >= .4 && winPercent < .5)
				return new SolidColorBrush(ColorFromHex(colors[5]));
			else if (winPercent >= .3 && winPercent < .4)
				return new SolidColorBrush(ColorFromHex(colors[4]));
			else if (winPercent >= .2 && winPercent < .3)
				return new SolidColorBrush(ColorFromHex(colors[3]));
			else if (winPercent >= .1 && winPercent < .2)
				return new SolidColorBrush(ColorFromHex(colors[2]));
			else if (winPercent > 0d && winPercent < .1)
				return new SolidColorBrush(ColorFromHex(colors[1]));
			else 
				return new SolidColorBrush(ColorFromHex(colors[0]));
		}
		
		/// <summary>
		/// Parses "#RRGGBB" or "#AARRGGBB", reading two hex digits at a time from offset. With six
		/// digits, alpha defaults to 255 (opaque); e.g. "#80FF0000" gives alpha 128 and red 255.
		/// </summary>
		private Color ColorFromHex(string colorString)
		{
			byte offset = 0;
			string tempString = colorString.Replace("#", "");
			byte alphaComponent = Convert.ToByte("FF", 16);

			if (tempString.Length == 8)
			{
				alphaComponent = Convert.ToByte(tempString.Substring(offset, 2), 16);
				offset = 2;
			}
			byte redComponent = Convert.ToByte(tempString.Substring(offset, 2), 16);
			offset = (byte)(offset + 2);

			byte greenComponent = Convert.ToByte(tempString.Substring(offset, 2), 16);
			offset = (byte)(offset + 2);

			byte blueComponent = Convert.ToByte(tempString.Substring(offset, 2), 16);
			offset = (byte)(offset + 2);

			return Color.FromArgb(alphaComponent, redComponent, greenComponent, blueComponent);
		}

		private void PreflopEquityVsEP_Click(object sender, RoutedEventArgs e)
		{
			ShowCalculator(2);
		}

		private void PreflopEquityVsMP_Click(object sender, RoutedEventArgs e)
		{
			ShowCalculator(3);
		}

		private void PreflopEquityVsCutoff_Click(object sender, RoutedEventArgs e)
		{
			ShowCalculator(4);
		}

		private void PreflopEquityVsButton_Click(object sender, RoutedEventArgs e)
		{
			ShowCalculator(5);
		}

		private void PreflopEquityVsSB_Click(object sender, RoutedEventArgs e)
		{
			ShowCalculator(0);
		}

		private void PreflopEquityVsBB_Click(object sender, RoutedEventArgs e)
		{
			ShowCalculator(1);
		}

		/// <summary>
		/// Opens a PreflopEquity window with the full matrix and the chosen position, only if that
		/// position has hands.
		/// </summary>
		private void ShowCalculator(int position)
		{
			if (SumMatrix(_startingHandRangeMatrix, position) > 0)
			{
				DorviNia.Windows.PreflopEquity preflopEquity = new DorviNia.Windows.PreflopEquity();
				preflopEquity.ShowCalculator(_startingHandRangeMatrix, position);
			}
		}

		private void PostflopCombosEP_Click(object sender, RoutedEventArgs e)
		{
			ShowCombos(2);
		}

		private void PostflopCombosMP_Click(object sender, RoutedEventArgs e)
		{
			ShowCombos(3);
		}

		private void PostflopCombosCutoff_Click(object sender, RoutedEventArgs e)
		{
			ShowCombos(4);
		}

		private void PostflopCombosButton_Click(object sender, RoutedEventArgs e)
		{
			ShowCombos(5);
		}

		private void PostflopCombosSB_Click(object sender, RoutedEventArgs e)
		{
			ShowCombos(0);
		}

		private void PostflopCombosBB_Click(object sender, RoutedEventArgs e)
		{
			ShowCombos(1);
		}

		/// <summary>
		/// Passes only the chosen position's slice to a new PostFlopCombinations window, only if
		/// that position has hands.
		/// </summary>
		private void ShowCombos(int position)
		{
			if (SumMatrix(_startingHandRangeMatrix, position) > 0)
			{
				DorviNia.Windows.PostFlopCombinations postFlopCombos = new DorviNia.Windows.PostFlopCombinations();
				postFlopCombos.ShowCombos(ExtractPosition(_startingHandRangeMatrix, position));
			}
		}
	}

	/// <summary>
	/// Describes one grid cell. Row and column are rank indexes where 0 is the ace, and Card1 takes
	/// the smaller index, so the higher rank is named first. A column above the row marks the hand
	/// as suited: row 1, column 3 gives "KJs"; row 3, column 1 gives "KJ"; the diagonal cell 0,0
	/// gives "AA".
	/// </summary>
	public class StartingHand
	{
		static string[] cardChars = new String[13] { "A", "K", "Q", "J", "T", "9", "8", "7", "6", "5", "4", "3", "2" };

		/// <summary>
		/// Indexed by the same position numbers as the first dimension of the matrix.
		/// </summary>
		static string[] positions =	new String[6] { "Small Blind", "Big Blind", "Early", "Middle", "Cutoff", "Button" };
				
		public int Position;
		public int Card1;
		public int Card2;
		public bool IsSuited;

		public StartingHand(int position, int cardRow, int cardCol)
		{
			Position = position;
			Card1 = Math.Min(cardRow, cardCol);
			Card2 = Math.Max(cardRow, cardCol);
			
			if (cardCol > cardRow)
			  IsSuited = true;
		}

		public string StartingHandString()
		{
			return cardChars[Card1] + cardChars[Card2] + (IsSuited ? "s" : String.Empty);
		}

		/// <summary>
		/// Static form for callers that hold rank indexes without an instance; the formatting is
		/// the same.
		/// </summary>
		public static string StartingHandString(int card1, int card2, bool isSuited)
		{
			return cardChars[card1] + cardChars[card2] + (isSuited ? "s" : String.Empty);
		}

		public string PositionString()
		{
			return positions[Position];
		}

		public static string PositionString(int position)
		{
			return positions[position];
		}
	}
}
